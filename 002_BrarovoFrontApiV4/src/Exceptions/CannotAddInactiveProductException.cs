using System;
using System.Runtime.Serialization;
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

        /// <summary>
        /// After deserialization the product field stays null, so Product returns null.
        /// </summary>
        private CannotAddInactiveProductException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Неактивный продукт
        /// </summary>
        public IProduct Product { get { return product; } }
    }
}
