/*
 * Marker interfaces that refer to entities during editing. For most kinds there is a base
 * interface with two variants: an existing one, identified by Guid and optional version, and a new
 * one, identified by session and action numbers. Code that takes the base interface accepts either
 * variant.
 */
using System;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    /// <summary>
    /// Заглушка сущности, уже находящейся в движке.
    /// </summary>
    public interface IExistingEntityStub
    {
        Guid Id { get; }
        /// <summary>
        /// Nullable, so an existing-entity reference may carry no version.
        /// </summary>
        int? Version { get; }
    }

    /// <summary>
    /// Заглушка сущности, создаваемой в текущей сессии редактирования.
    /// </summary>
    public interface INewEntityStub
    {
        /// <summary>
        /// Together with ActionNumber, names the edit session and action that created the entity,
        /// because it has no Guid yet.
        /// </summary>
        int SessionNumber { get; }
        int ActionNumber { get; }
    }

    public interface IOrderStub { }
    public interface IExistingOrderStub : IExistingEntityStub, IOrderStub { }
    public interface INewOrderStub : INewEntityStub, IOrderStub { }

    public interface IDeliveryOrderStub : IOrderStub { }
    /// <summary>
    /// Inherits both IExistingOrderStub and IDeliveryOrderStub, so it passes wherever an existing
    /// order stub, a delivery order stub or any order stub is expected.
    /// </summary>
    public interface IExistingDeliveryOrderStub : IExistingOrderStub, IDeliveryOrderStub { }
    public interface INewDeliveryOrderStub : INewOrderStub, IDeliveryOrderStub { }

    /// <summary>
    /// Guest, product, modifier and payment items have only new variants here, with no existing
    /// form.
    /// </summary>
    public interface IOrderItemGuestStub { }
    public interface INewOrderItemGuestStub : INewEntityStub, IOrderItemGuestStub { }

    public interface IOrderItemProductStub { }
    public interface INewOrderItemProductStub : INewEntityStub, IOrderItemProductStub { }

    public interface IOrderItemModifierStub { }
    public interface INewOrderItemModifierStub : INewEntityStub, IOrderItemModifierStub { }

    public interface IPaymentItemStub { }
    public interface INewPaymentItemStub : INewEntityStub, IPaymentItemStub { }

    public interface IDeliveryStub { }
    public interface IExistingDeliveryStub : IExistingEntityStub, IDeliveryStub { }
    public interface INewDeliveryStub : INewEntityStub, IDeliveryStub { }

    public interface IReserveStub { }
    public interface IExistingReserveStub : IExistingEntityStub, IReserveStub { }
    public interface INewReserveStub : INewEntityStub, IReserveStub { }

    public interface IStreetStub { }
    public interface IExistingStreetStub : IExistingEntityStub, IStreetStub { }
    public interface INewStreetStub : INewEntityStub, IStreetStub { }

    public interface IClientStub { }
    public interface IExistingClientStub : IExistingEntityStub, IClientStub { }
    public interface INewClientStub : INewEntityStub, IClientStub { }
}
