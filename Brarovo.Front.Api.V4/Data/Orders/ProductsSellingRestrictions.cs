/*
 * Serializable pair that holds the result of a selling-possibility check and a dictionary mapping
 * products to decimal amounts, for the products that exceed remaining stock.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.Orders
{
    /// <summary>
    /// Запреты на продажу продуктов.
    /// </summary>
    [Serializable]
    public sealed class ProductsSellingRestrictions
    {
        private readonly ProductsSellingPossibility checkResult;
        /// <summary>
        /// Holds the caller's dictionary by reference. Readonly fixes only the reference, so
        /// entries added or removed through the getter or by the caller remain visible, and null is
        /// accepted.
        /// </summary>
        private readonly Dictionary<IProduct, decimal> productsExceedRemainingAmounts;

        public ProductsSellingRestrictions(ProductsSellingPossibility checkResult, Dictionary<IProduct, decimal> productsExceedRemainingAmounts)
        {
            this.productsExceedRemainingAmounts = productsExceedRemainingAmounts;
            this.checkResult = checkResult;
        }

        /// <summary>
        /// Результат проверки.
        /// </summary>
        public ProductsSellingPossibility CheckResult
        {
            get { return checkResult; }
        }

        /// <summary>
        /// Продукты, которые превышают остатки.
        /// </summary>
        public Dictionary<IProduct, decimal> ProductsExceedRemainingAmounts
        {
            get { return productsExceedRemainingAmounts; }
        }
    }
}
