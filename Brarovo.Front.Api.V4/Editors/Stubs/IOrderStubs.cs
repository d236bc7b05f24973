using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Editors.Stubs
{
    /// <summary>
    /// Представляет гостя заказа
    /// </summary>
    public interface IExistingOrderItemGuestStub : IExistingEntityStub, IOrderItemGuestStub
    {
        /// <summary>
        /// Соответствующий заказ
        /// </summary>
        IExistingOrderStub Order { get; }
    }

    /// <summary>
    /// Представляет блюдо заказа
    /// </summary>
    public interface IExistingOrderItemProductStub : IExistingEntityStub, IOrderItemProductStub
    {
        /// <summary>
        /// Соответствующий заказ
        /// </summary>
        IExistingOrderStub Order { get; }
    }

    /// <summary>
    /// Представляет модификатор блюда заказа
    /// </summary>
    public interface IExistingOrderItemModifierStub : IExistingEntityStub, IOrderItemModifierStub
    {
        /// <summary>
        /// Соответствующее блюдо заказа
        /// </summary>
        IExistingOrderItemProductStub OrderItemProduct{ get; }
    }

    /// <summary>
    /// Представляет платеж по заказу
    /// </summary>
    public interface IExistingPaymentItemStub : IExistingEntityStub, IPaymentItemStub
    {
        /// <summary>
        /// Соответствующий заказ
        /// </summary>
        IExistingOrderStub Order { get; }
    }

}
