/*
 * Extension methods for walking a product group tree: up to the parent group, down to the child
 * products and down to the child groups. Each method forwards the group to the corresponding
 * IOperationService call and returns its result as is, so the tree is read through the service on
 * every call and nothing is cached here. Each Get and TryGet pair maps one to one onto separately
 * named service methods.
 */
using System.Collections.Generic;

namespace Brarovo.Front.Api.V4.Data.Assortment
{
    public static class ProductGroupExtensions
    {
        public static IProductGroup GetParent(this IProductGroup productGroup, IOperationService operationService)
        {
            return operationService.GetParentByProductGroup(productGroup);
        }

        public static IProductGroup TryGetParent(this IProductGroup productGroup, IOperationService operationService)
        {
            return operationService.TryGetParentByProductGroup(productGroup);
        }

        public static List<IProduct> GetChildProducts(this IProductGroup productGroup, IOperationService operationService)
        {
            return operationService.GetChildProductsByProductGroup(productGroup);
        }

        public static List<IProduct> TryGetChildProducts(this IProductGroup productGroup, IOperationService operationService)
        {
            return operationService.TryGetChildProductsByProductGroup(productGroup);
        }

        public static List<IProductGroup> GetChildGroups(this IProductGroup productGroup, IOperationService operationService)
        {
            return operationService.GetChildGroupsByProductGroup(productGroup);
        }

        public static List<IProductGroup> TryGetChildGroups(this IProductGroup productGroup, IOperationService operationService)
        {
            return operationService.TryGetChildGroupsByProductGroup(productGroup);
        }
    }
}
