using System;
using System.Security.Permissions;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Cheques;
using Brarovo.Front.Api.V4.Data.Kitchen;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Organization;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.PreliminaryOrders;
using Brarovo.Front.Api.V4.Data.ProductStocks;
using Brarovo.Front.Api.V4.Data.Screens;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.RemotingHelpers;
using Brarovo.Front.Api.V4.UI;

namespace Brarovo.Front.Api.V4
{
    /// <summary>
    /// Предоставляет методы для связи с приложением.
    /// </summary>
    public interface INotificationService
    {
        /// <summary>
        /// Подписывает метод на событие открытия кафе.
        /// </summary>
        IDisposable SubscribeOnCafeSessionOpening(RemotableAction<IReceiptPrinter, IProgressBar> callback);

        /// <summary>
        /// Подписывает метод на событие закрытия кафе.
        /// </summary>
        IDisposable SubscribeOnCafeSessionClosing(RemotableAction<IReceiptPrinter, IProgressBar> callback);

        /// <summary>
        /// Подписывает метод на событие переключения из фронта в экран оплаты
        /// </summary>
        IDisposable SubscribeOnNavigatingToPaymentScreen(RemotableAction<IOrder, IOperationService, IProgressBar> callback);

        /// <summary>
        /// Подписывает метод на событие печати пречека.
        /// </summary>
        IDisposable SubscribeOnBillChequePrinting(RemotableFunc<Guid, BillCheque> callback);

        /// <summary>
        /// Подписывает метод на событие печати чека.
        /// </summary>
        IDisposable SubscribeOnCashChequePrinting(RemotableFunc<Guid, CashCheque> callback);

        /// <summary>
        /// Подписывает метод на событие сторнирования заказа
        /// </summary>
        IDisposable SubscribeOnOrderStorning(RemotableAction<IOrder> callback);

        /// <summary>
        /// Подписывает метод на событие разделения заказа по кассам
        /// </summary>
        IDisposable SubscribeOnOrderSplitByCashRegisters(RemotableAction<Guid, Guid[]> callback);

        /// <summary>
        /// Событие изменения стола.
        /// </summary>
        IObservable<ITable> TableChanged { get; }
        /// <summary>
        /// Событие изменения концепции.
        /// </summary>
        IObservable<IConception> ConceptionChanged { get; }
        /// <summary>
        /// Событие изменения группы продукта.
        /// </summary>
        IObservable<IProductGroup> ProductGroupChanged { get; }
        /// <summary>
        /// Событие изменения категории продуктов.
        /// </summary>
        IObservable<IProductCategory> ProductCategoryChanged { get; }
        /// <summary>
        /// Событие изменения типа удаления.
        /// </summary>
        IObservable<IRemovalType> RemovalTypeChanged { get; }
        /// <summary>
        /// Событие изменения заказа-доставки.
        /// </summary>
        IObservable<IDeliveryOrder> DeliveryOrderChanged { get; }
        /// <summary>
        /// Событие изменения ценовой категории.
        /// </summary>
        IObservable<IPriceCategory> PriceCategoryChanged { get; }
        /// <summary>
        /// Событие изменения типа скидки/наценки.
        /// </summary>
        IObservable<IDiscountType> DiscountTypeChanged { get; }
        /// <summary>
        /// Событие изменения карты скидок.
        /// </summary>
        IObservable<IDiscountCard> DiscountCardChanged { get; }
        /// <summary>
        /// Событие изменения кухонного заказа.
        /// </summary>
        IObservable<IKitchenOrder> KitchenOrderChanged { get; }
        /// <summary>
        /// Событие изменения предварительного заказа.
        /// </summary>
        IObservable<IPreliminaryOrder> PreliminaryOrderChanged { get; }
        /// <summary>
        /// Событие изменения списка остатка продуктов.
        /// </summary>
        IObservable<IProductStocksList> ProductStocksListChanged { get; }
        /// <summary>
        /// Событие изменения причины отмены доставки.
        /// </summary>
        IObservable<IDeliveryCancelCause> DeliveryCancelCauseChanged { get; }
        /// <summary>
        /// Событие изменения брони.
        /// </summary>
        IObservable<IReserve> ReserveChanged { get; }
        /// <summary>
        /// Событие изменения региона.
        /// </summary>
        IObservable<IRegion> RegionChanged { get; }
        /// <summary>
        /// Событие изменения города.
        /// </summary>
        IObservable<ICity> CityChanged { get; }
        /// <summary>
        /// Событие изменения улицы.
        /// </summary>
        IObservable<IStreet> StreetChanged { get; }
        /// <summary>
        /// Событие изменения клиента.
        /// </summary>
        IObservable<IClient> ClientChanged { get; }
        /// <summary>
        /// Событие изменения маркетингового информационного ресурса.
        /// </summary>
        IObservable<Data.Brd.IMarketingSource> MarketingSourceChanged { get; }
        /// <summary>
        /// Событие изменения типа оплаты.
        /// </summary>
        IObservable<Data.Payments.IPaymentType> PaymentTypeChanged { get; }
        /// <summary>
        /// Событие изменения суммы сдачи.
        /// </summary>
        IObservable<decimal> ChangeSumChanged { get; }
        /// <summary>
        /// Событие изменения экрана.
        /// </summary>
        IObservable<IScreen> ScreenChanged { get; }
        /// <summary>
        /// Событие отмены пречека заказа.
        /// </summary>
        IObservable<IOrder> OrderBillCancelled { get; }
        /// <summary>
        /// Событие изменения остаточного количества продукта.
        /// </summary>
        IObservable<VoidValue> ProductsRemainingAmountsChanged { get; }
        /// <summary>
        /// Событие изменения заказа.
        /// </summary>
        IObservable<IOrder> OrderChanged { get; }
        /// <summary>
        /// Событие изменения настроек доставки.
        /// </summary>
        IObservable<IDeliverySettings> DeliverySettingsChanged { get; }
        /// <summary>
        /// Событие изменения ресторана.
        /// </summary>
        IObservable<IRestaurant> RestaurantChanged { get; }
        /// <summary>
        /// Событие изменения быстрого меню.
        /// </summary>
        IObservable<VoidValue> QuickMenuUpdated { get; }
        /// <summary>
        /// Событие изменения доставки.
        /// </summary>
        IObservable<IDelivery> DeliveryChanged { get; }
        /// <summary>
        /// Событие изменения продукта.
        /// </summary>
        IObservable<IProduct> ProductChanged { get; }
        /// <summary>
        /// Событие изменения пользователя.
        /// </summary>
        IObservable<IUser> UserChanged { get; }
    }
}
