/*
 * Describes a modifier line before it is placed in an order: a dish, a whole-number amount and a
 * flag, all serialized by name through ISerializable. Only the Dish setter checks its input,
 * rejecting null. The default constructor leaves the dish null, the amount at 0 and the flag
 * false.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// Preliminary modifier object.
    /// </summary>
    [Serializable]
    public class PreliminaryOrderItemModifier : ISerializable
    {
        private IProduct dish;
        private int amount;
        private bool isChildModifier;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public PreliminaryOrderItemModifier()
        {
        }

        /// <summary>
        /// Dish.
        /// </summary>
        public IProduct Dish
        {
            get { return dish; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                dish = value;
            }
        }

        /// <summary>
        /// Dish amount.
        /// </summary>
        public int Amount
        {
            // There is no range check, so zero or negative amounts are kept as given.
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// Is the modifier of the dish disposable.
        /// </summary>
        public bool IsChildModifier
        {
            get { return isChildModifier; }
            set { isChildModifier = value; }
        }

        #region Serialization

        protected PreliminaryOrderItemModifier(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            // Because this goes through the Dish setter, a stored null dish throws
            // ArgumentNullException here, before Amount and IsChildModifier are read.
            Dish = (IProduct)info.GetValue("Dish", typeof(IProduct));
            Amount = (int)info.GetValue("Amount", typeof(int));
            IsChildModifier = (bool)info.GetValue("IsChildModifier", typeof(bool));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The dish is added as an object, so its concrete type must be serializable by the
            // formatter in use.
            info.AddValue("Dish", Dish);
            info.AddValue("Amount", Amount);
            info.AddValue("IsChildModifier", IsChildModifier);
        }

        #endregion
    }
}
