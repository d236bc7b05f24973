/*
 * Serializable line of a preliminary order holding a product, a decimal quantity and a list of
 * modifiers. Custom serialization writes the three values under the keys Dish, Amount and
 * Modifiers, and the protected constructor reads them back by the same keys, so renaming a key on
 * one side breaks the round trip.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// Предварительный заказ. Материал из номенклатуры по количеству
    /// </summary>
    [Serializable()]
    public class PreliminaryOrderItemProduct:ISerializable
    {
        private IProduct dish;
        private decimal amount;
        private List<PreliminaryOrderItemModifier> modifiers;

        /// <summary>
        /// Конструктор по умолчанию.
        /// </summary>
        public PreliminaryOrderItemProduct()
        {
        }

        /// <summary>
        /// Блюдо.
        /// </summary>
        public IProduct Dish { get{return dish;} set { if (value == null) { throw new ArgumentNullException("value"); } dish = value; } }

        /// <summary>
        /// Количество.
        /// </summary>
        public decimal Amount { get { return amount; } set { amount = value; } }

        /// <summary>
        /// Список модификаторов.
        /// </summary>
        public List<PreliminaryOrderItemModifier> Modifiers { get { return modifiers; } set { if (value == null) { throw new ArgumentNullException("value"); } modifiers = value; } }

        /// <summary>
        /// Values are assigned through the public properties, so a stored null Dish or Modifiers
        /// makes deserialization throw ArgumentNullException. Amount accepts any decimal, including
        /// zero or a negative value.
        /// </summary>
        protected PreliminaryOrderItemProduct(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new System.ArgumentNullException("info");
            Dish = (IProduct) info.GetValue("Dish", typeof(IProduct));
            Amount = (decimal) info.GetValue("Amount", typeof(decimal));
            Modifiers = (List<PreliminaryOrderItemModifier>) info.GetValue("Modifiers", typeof(List<PreliminaryOrderItemModifier>));
        }

        /// <summary>
        /// An instance built with the default constructor still has null Dish and Modifiers, and
        /// those nulls are written as they are.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Dish", Dish);
            info.AddValue("Amount", Amount);
            info.AddValue("Modifiers", Modifiers);
        }
    }
}
