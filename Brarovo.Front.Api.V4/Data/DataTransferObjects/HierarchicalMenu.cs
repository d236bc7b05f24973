/*
 * Holds a menu as two flat lists, one of products and one of product groups, and serializes both
 * by name through ISerializable. Both setters reject null with ArgumentNullException. The default
 * constructor assigns nothing, though, so both getters return null until a list is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Extensions;

namespace Brarovo.Front.Api.V4.Data.DataTransferObjects
{
    /// <summary>
    /// Hierarchical menu.
    /// </summary>
    [Serializable]
    public class HierarchicalMenu : ISerializable
    {
        private List<IProduct> products;
        private List<IProductGroup> productGroups;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public HierarchicalMenu()
        {
        }

        /// <summary>
        /// Products.
        /// </summary>
        public List<IProduct> Products
        {
            get { return products; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                products = value;
            }
        }

        /// <summary>
        /// Product groups.
        /// </summary>
        public List<IProductGroup> ProductGroups
        {
            get { return productGroups; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                productGroups = value;
            }
        }

        #region Serialization

        /// <summary>
        /// Values are assigned through the setters, so a null list stored under either key makes
        /// deserialization throw ArgumentNullException. If Products fails this way, ProductGroups
        /// is never read.
        /// </summary>
        protected HierarchicalMenu(SerializationInfo info, StreamingContext context)
        {
            if (info == null) throw new ArgumentNullException("info");

            Products = (List<IProduct>)info.GetValue("Products", typeof(List<IProduct>));
            ProductGroups = (List<IProductGroup>)info.GetValue("ProductGroups", typeof(List<IProductGroup>));
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The lists are added as objects, so the formatter must be able to serialize every
            // IProduct and IProductGroup they hold.
            info.AddValue("Products", Products);
            info.AddValue("ProductGroups", ProductGroups);
        }

        #endregion
    }
}
