using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Exceptions
{
    /// <summary>
    /// Ошибка, которая возникает при попытке добавить в заказ неактивный продукт
    /// </summary>
    [Serializable]
    public sealed class CannotAddInactiveProductException : ConstraintViolationException
    {
        /// <summary>
        /// Неактивный продукт
        /// </summary>
        private readonly IProduct product;

        /// <summary>
        /// Создает новое исключение, возникающее при попытке добавить в заказ неактивный продукт
        /// </summary>
        /// <param name="product">Неактивный продукт</param>
        public CannotAddInactiveProductException(IProduct product) : base("Product “{0}” ({1}) is inactive. Only active products can be added to order.", product.Name, product.Id)
        {
            this.product = product;
        }

        private CannotAddInactiveProductException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            product = (IProduct)info.GetValue("Product", typeof(IProduct));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("Product", product);
        }

        /// <summary>
        /// Неактивный продукт
        /// </summary>
        public IProduct Product { get { return product; } }
    }
}
