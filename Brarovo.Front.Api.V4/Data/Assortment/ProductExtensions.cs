/*
 * Extension methods that let a product be asked for its parent group, its simple and group
 * modifiers and the menu sections it is included in. Every method passes the product straight to
 * the matching IOperationService call and returns that call's result unchanged, so each one needs
 * a service instance supplied by the caller. Methods come in Get and TryGet pairs, and any
 * difference in how missing data is reported lies in the service, not here.
 */
using System.Collections.Generic;
using Brarovo.Front.Api.V4.Data.Organization.Sections;

namespace Brarovo.Front.Api.V4.Data.Assortment
{
    public static class ProductExtensions
    {
        /// <summary>
        /// The operationService argument is used without a null check, so passing null fails here
        /// with a NullReferenceException before any service code runs.
        /// </summary>
        public static IProductGroup GetParent(this IProduct product, IOperationService operationService)
        {
            return operationService.GetParentByProduct(product);
        }

        public static IProductGroup TryGetParent(this IProduct product, IOperationService operationService)
        {
            return operationService.TryGetParentByProduct(product);
        }

        public static List<ISimpleModifier> GetSimpleModifiers(this IProduct product, IOperationService operationService)
        {
            return operationService.GetSimpleModifiersByProduct(product);
        }

        public static List<ISimpleModifier> TryGetSimpleModifiers(this IProduct product, IOperationService operationService)
        {
            return operationService.TryGetSimpleModifiersByProduct(product);
        }

        public static List<IGroupModifier> GetGroupModifiers(this IProduct product, IOperationService operationService)
        {
            return operationService.GetGroupModifiersByProduct(product);
        }

        public static List<IGroupModifier> TryGetGroupModifiers(this IProduct product, IOperationService operationService)
        {
            return operationService.TryGetGroupModifiersByProduct(product);
        }

        public static List<IRestaurantSection> GetIncludedInMenuSections(this IProduct product, IOperationService operationService)
        {
            return operationService.GetIncludedInMenuSectionsByProduct(product);
        }

        public static List<IRestaurantSection> TryGetIncludedInMenuSections(this IProduct product, IOperationService operationService)
        {
            return operationService.TryGetIncludedInMenuSectionsByProduct(product);
        }
    }
}
