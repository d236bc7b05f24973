/*
 * Wraps engine entities of ten kinds (order item guests, products and modifiers, orders, delivery
 * orders, deliveries, reserves, streets, clients and payment items) in matching "existing" stub
 * objects. For each kind there is a single-entity overload that builds one stub, and a sequence
 * overload that runs every element through that single overload and collects the results. The
 * compiler picks the overload from the static type of the argument, so a caller only ever writes
 * ToEntityStub(). No state is shared between the methods.
 */
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Payments;
using Brarovo.Front.Api.V4.Editors.Stubs;

namespace Brarovo.Front.Api.V4.Editors
{
    /// <summary>
    /// Each region follows the same pattern, so a new entity kind needs both overloads added
    /// together to keep single and list conversion available.
    /// </summary>
    public static class IEntityExtensions
    {
        #region OrderItemGuest
        /// <summary>
        /// Builds a new stub on each call; two calls for the same entity give two separate stub
        /// objects.
        /// </summary>
        public static IExistingOrderItemGuestStub ToEntityStub(this IOrderItemGuest entity)
        {
            return new ExistingOrderItemGuestStub(entity);
        }

        /// <summary>
        /// The explicit type argument to ToList widens each element to the general stub interface,
        /// so the returned list can also take other implementations of that interface.
        /// </summary>
        public static List<IOrderItemGuestStub> ToEntityStub(this IEnumerable<IOrderItemGuest> entities)
        {
            // ToList forces the lazy Select at once, so every stub is made during this call, and a
            // null sequence throws ArgumentNullException from Select; an empty sequence gives an
            // empty list.
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IOrderItemGuestStub>();
        }
        #endregion

        #region OrderItemProduct
        public static IExistingOrderItemProductStub ToEntityStub(this IOrderItemProduct entity)
        {
            return new ExistingOrderItemProductStub(entity);
        }

        public static List<IOrderItemProductStub> ToEntityStub(this IEnumerable<IOrderItemProduct> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IOrderItemProductStub>();
        }
        #endregion

        #region OrderItemModifier
        public static IExistingOrderItemModifierStub ToEntityStub(this IOrderItemModifier entity)
        {
            return new ExistingOrderItemModifierStub(entity);
        }

        public static List<IOrderItemModifierStub> ToEntityStub(this IEnumerable<IOrderItemModifier> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IOrderItemModifierStub>();
        }
        #endregion

        #region Order
        public static IExistingOrderStub ToEntityStub(this IOrder entity)
        {
            return new ExistingOrderStub(entity);
        }

        /// <summary>
        /// An IOrder sequence binds here only when its static element type is IOrder; a list typed
        /// by a more derived interface is matched by that interface's own overload.
        /// </summary>
        public static List<IOrderStub> ToEntityStub(this IEnumerable<IOrder> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IOrderStub>();
        }
        #endregion

        #region DeliveryOrder
        public static IExistingDeliveryOrderStub ToEntityStub(this IDeliveryOrder entity)
        {
            return new ExistingDeliveryOrderStub(entity);
        }

        public static List<IDeliveryOrderStub> ToEntityStub(this IEnumerable<IDeliveryOrder> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IDeliveryOrderStub>();
        }
        #endregion

        #region Delivery
        public static IExistingDeliveryStub ToEntityStub(this IDelivery entity)
        {
            return new ExistingDeliveryStub(entity);
        }

        public static List<IDeliveryStub> ToEntityStub(this IEnumerable<IDelivery> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IDeliveryStub>();
        }
        #endregion

        #region Reserve
        public static IExistingReserveStub ToEntityStub(this IReserve entity)
        {
            return new ExistingReserveStub(entity);
        }

        public static List<IReserveStub> ToEntityStub(this IEnumerable<IReserve> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IReserveStub>();
        }
        #endregion

        #region Street
        public static IExistingStreetStub ToEntityStub(this IStreet entity)
        {
            return new ExistingStreetStub(entity);
        }

        public static List<IStreetStub> ToEntityStub(this IEnumerable<IStreet> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IStreetStub>();
        }
        #endregion

        #region Client
        public static IExistingClientStub ToEntityStub(this IClient entity)
        {
            return new ExistingClientStub(entity);
        }

        public static List<IClientStub> ToEntityStub(this IEnumerable<IClient> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IClientStub>();
        }
        #endregion

        #region PaymentItem
        public static IExistingPaymentItemStub ToEntityStub(this IPaymentItem entity)
        {
            return new ExistingPaymentItemStub(entity);
        }

        /// <summary>
        /// Last of the sequence overloads; the returned list is new on each call and is not linked
        /// to the source sequence afterwards.
        /// </summary>
        public static List<IPaymentItemStub> ToEntityStub(this IEnumerable<IPaymentItem> entities)
        {
            return entities
                .Select(e => e.ToEntityStub())
                .ToList<IPaymentItemStub>();
        }
        #endregion
    }
}
