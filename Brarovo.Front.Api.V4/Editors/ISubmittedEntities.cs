using System;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Editors.Stubs;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Payments;

namespace Brarovo.Front.Api.V4.Editors
{
    /// <summary>
    /// Представляет контейнер, содержащий созданные и/или отредактированные объекты.
    /// </summary>
    public interface ISubmittedEntities
    {
        /// <summary>
        /// Позволяет получить номер финальной редакции объекта с идентификатором, переданным в параметре.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        int GetRevision<T>( Guid id ) where T : IEntity;

        #region Orders

        /// <summary>
        /// Позволяет получить созданного гостя по его stub'у от IEditSession.AddOrderGuest(string, IOrderStub).
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IOrderItemGuest Get( INewOrderItemGuestStub entityStub );

        /// <summary>
        /// Позволяет получить созданное блюдо по его stub'у от IEditSession.AddOrderItemProduct(decimal, IProduct, IOrderStub, IOrderItemGuestStub)
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IOrderItemProduct Get( INewOrderItemProductStub entityStub );

        /// <summary>
        /// Позволяет получить созданный модификатор по его stub'у от IEditSession.AddOrderItemModifier(int, IProduct, IProductGroup, IOrderStub, IOrderItemProductStub)
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IOrderItemModifier Get( INewOrderItemModifierStub entityStub );

        /// <summary>
        /// Позволяет получить созданный заказ по его stub'у от IEditSession.CreateOrder
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IOrder Get( INewOrderStub entityStub );

        /// <summary>
        /// Позволяет получить созданный доставочный заказ по его stub'у от IEditSession.CreateDeliveryOrder
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IDeliveryOrder Get( INewDeliveryOrderStub entityStub );
        
        #endregion

        #region Карта доставки

        /// <summary>
        /// Позволяет получить созданную доставку по её stub'у от IEditSession.CreateDelivery
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IDelivery Get( INewDeliveryStub entityStub );

        #endregion

        #region Резерв

        /// <summary>
        /// Позволяет получить созданный резерв по его stub'у от IEditSession.CreateReserve
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IReserve Get(INewReserveStub entityStub);

        #endregion

        #region Address dictionary

        /// <summary>
        /// Позволяет получить созданную улицу по её stub'у от IEditSession.CreateStreet
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IStreet Get(INewStreetStub entityStub);

        #endregion

        #region Клиенты

        /// <summary>
        /// Позволяет получить созданного клиента по его stub'у от IEditSession.CreateClient
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IClient Get(INewClientStub entityStub);

        #endregion

        #region Расчеты

        /// <summary>
        /// Позволяет получить созданный платеж по его stub'у от IEditSession.AddPaymentItem
        /// </summary>
        /// <param name="entityStub"></param>
        /// <returns></returns>
        IPaymentItem Get( INewPaymentItemStub entityStub );

        #endregion

    }
}
