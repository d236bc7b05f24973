using System.Collections.Generic;
using Brarovo.Front.Api.V4.Editors.Stubs;
using Brarovo.Front.Api.V4.Data.Organization;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Payments;
using Brarovo.Front.Api.V4.Data.Security;
using System;
using Brarovo.Front.Api.V4.Data.DataTransferObjects;
using Brarovo.Front.Api.V4.Data.Brd;

namespace Brarovo.Front.Api.V4.Editors
{
    /// <summary>
    /// Представляет контекст редактирования. Позволяет создавать и редактировать объекты. 
    /// Изменения, вносимые в объекты созданные/редактируемые этим редактором, будут фиксировать сразу по факту.
    /// </summary>
    public interface IEditSession
    {
        /// <summary>
        /// Создает объект заказа в рамках этого контекста редактирования.
        /// </summary>
        /// <param name="tables"></param>
        /// <returns>Stub для созданного заказа</returns>
        INewOrderStub CreateOrder( List<ITable> tables );

        /// <summary>
        /// Создает объект доставочного заказа в рамках этого контекста редактирования.
        /// </summary>
        /// <param name="type"></param>
        /// <returns>Stub для созданного доставочного заказа</returns>
        INewDeliveryOrderStub CreateDeliveryOrder( IOrderType type );

        /// <summary>
        /// Создает объект доставочного заказа в рамках этого контекста редактирования.
        /// </summary>
        /// <param name="id">Идентификатор, предварительно присваиваемый созданному заказу</param>
        /// <param name="type"></param>
        /// <returns>Stub для созданного доставочного заказа</returns>
        INewDeliveryOrderStub CreateDeliveryOrder( Guid id, IOrderType type );

        #region Orders (and part of Delivery Orders)

        /// <summary>
        /// Устанавливает заказу заданный тип.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="order"></param>
        void SetOrderType( IOrderType type, IOrderStub order );

        /// <summary>
        /// Добавляет гостя к заказу.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="order"></param>
        /// <returns>Stub для добавленного гостя</returns>
        INewOrderItemGuestStub AddOrderGuest( string name, IOrderStub order );

        /// <summary>
        /// Добавляет гостя к заказу.
        /// </summary>
        /// <param name="id">Идентификатор, предварительно присваиваемый созданному гостю</param>
        /// <param name="name"></param>
        /// <param name="order"></param>
        /// <returns>Stub для добавленного гостя</returns>
        INewOrderItemGuestStub AddOrderGuest( Guid id, string name, IOrderStub order );

        /// <summary>
        /// Устанавливает ожидаемое количество гостей в заказе.
        /// </summary>
        /// <param name="estimatedGuestsCount">ожидаемое количество гостей</param>
        /// <param name="order">заказ</param>
        void ChangeEstimatedOrderGuestsCount(int estimatedGuestsCount, IOrderStub order);

        /// <summary>
        /// Добавляет доставочное блюдо к гостю
        /// </summary>
        /// <param name="amount">Количество блюд</param>
        /// <param name="product">Блюдо</param>
        /// <param name="order">Заказ</param>
        /// <param name="guest">Гость</param>
        /// <returns>Stub для добавленного "блюда"</returns>
        INewOrderItemProductStub AddOrderItemProduct(decimal amount, IProduct product, IOrderStub order, IOrderItemGuestStub guest);

        /// <summary>
        /// Добавляет доставочное блюдо к гостю
        /// </summary>
        /// <param name="id">Идентификатор, предварительно присваиваемый созданному блюду</param>
        /// <param name="amount">Количество блюд</param>
        /// <param name="product">Блюдо</param>
        /// <param name="order">Заказ</param>
        /// <param name="guest">Гость</param>
        /// <returns>Stub для добавленного "блюда"</returns>
        INewOrderItemProductStub AddOrderItemProduct(Guid id, decimal amount, IProduct product, IOrderStub order, IOrderItemGuestStub guest);

        /// <summary>
        /// Добавляет доставочное блюдо к гостю
        /// </summary>
        /// <param name="id">Идентификатор, предварительно присваиваемый созданному блюду</param>
        /// <param name="amount">Количество блюд</param>
        /// <param name="course">Продуктовая категория блюда</param>
        /// <param name="product">Блюдо</param>
        /// <param name="order">Заказ</param>
        /// <param name="guest">Гость</param>
        /// <returns>Stub для добавленного "блюда"</returns>
        INewOrderItemProductStub AddOrderItemProduct(Guid id, decimal amount, OrderItemCourse course, IProduct product, IOrderStub order, IOrderItemGuestStub guest);

        /// <summary>
        /// Добавляет доставочное блюдо к гостю
        /// </summary>
        /// <param name="amount">Количество блюд</param>
        /// <param name="course">Продуктовая категория блюда</param>
        /// <param name="product">Блюдо</param>
        /// <param name="order">Заказ</param>
        /// <param name="guest">Гость</param>
        /// <returns>Stub для добавленного "блюда"</returns>
        INewOrderItemProductStub AddOrderItemProduct(decimal amount, OrderItemCourse course, IProduct product, IOrderStub order, IOrderItemGuestStub guest);

        /// <summary>
        /// Добавляет модификатор к блюду
        /// </summary>
        /// <param name="amount">Количество модификаторов</param>
        /// <param name="modifier">Модификатор</param>
        /// <param name="parentGroup">Группа-владелец</param>
        /// <param name="order">Заказ</param>
        /// <param name="orderItemProduct">Блюдо заказа</param>
        /// <returns>Stub для добавленного "модификатора"</returns>
        INewOrderItemModifierStub AddOrderItemModifier(int amount,IProduct modifier, IProductGroup parentGroup, IOrderStub order, IOrderItemProductStub orderItemProduct);
        
        /// <summary>
        /// Добавляет модификатор к блюду
        /// </summary>
        /// <param name="id">Идентификатор, предварительно присваиваемый созданному модификатору</param>
        /// <param name="amount">Количество модификаторов</param>
        /// <param name="modifier">Модификатор</param>
        /// <param name="parentGroup">Группа-владелец</param>
        /// <param name="order">Заказ</param>
        /// <param name="orderItemProduct">Блюдо заказа</param>
        /// <returns>Stub для добавленного "модификатора"</returns>
        INewOrderItemModifierStub AddOrderItemModifier( Guid id, int amount, IProduct modifier, IProductGroup parentGroup, IOrderStub order, IOrderItemProductStub orderItemProduct );

        /// <summary>
        /// Устанавливает новое количество у существующего доставочного блюда
        /// </summary>
        /// <param name="amount">Новое количество блюд</param>
        /// <param name="orderItemProduct">Блюдо</param>
        INewOrderItemProductStub ChangeOrderItemProductAmount(decimal amount, IExistingOrderItemProductStub orderItemProduct);

        /// <summary>
        /// Устанавливает продуктовую категорию доставочного блюда
        /// </summary>
        /// <param name="course">Продуктовая категория</param>
        /// <param name="orderItemProduct">Блюдо</param>
        void ChangeOrderItemProductCourse(OrderItemCourse course, IExistingOrderItemProductStub orderItemProduct);

        /// <summary>
        /// Перемещает доставочное блюдо к другому гостю
        /// </summary>
        /// <param name="product">Блюдо</param>
        /// <param name="destinationGuest">Гость</param>
        void MoveOrderItemProduct(IExistingOrderItemProductStub product, IOrderItemGuestStub destinationGuest);

        /// <summary>
        /// Устанавливает новое количество у существующего модификатора
        /// </summary>
        /// <param name="amount">Новое количество модификаторов</param>
        /// <param name="order"></param>
        /// <param name="orderItemProduct">Блюдо</param>
        /// <param name="orderItemModifier">Модификатор</param>
        INewOrderItemModifierStub ChangeOrderItemModifierAmount(int amount, IOrderStub order, IOrderItemProductStub orderItemProduct, IOrderItemModifierStub orderItemModifier);

        /// <summary>
        /// Помечает доставочное блюдо как поданое
        /// </summary>
        /// <param name="orderItemProduct">Блюдо</param>
        /// <param name="order"></param>
        void ServeOrderItemProduct(IOrderItemProductStub orderItemProduct, IOrderStub order);

        /// <summary>
        /// Помечает доставочное блюдо как неподанное
        /// </summary>
        /// <param name="orderItemProduct">Блюдо</param>
        /// <param name="order"></param>
        void UnserveOrderItemProduct(IOrderItemProductStub orderItemProduct, IOrderStub order);

        /// <summary>
        /// Объединяет заданные доставочные блюда в "блюдо из блюд"
        /// </summary>
        /// <param name="orderItemProducts">Блюда</param>
        /// <param name="order"></param>
        void GroupOrderItemProducts(List<IOrderItemProductStub> orderItemProducts, IOrderStub order);

        /// <summary>
        /// Разгруппирует заданное "блюдо из блюд" на отдельные блюда
        /// </summary>
        /// <param name="orderItemProducts">Блюдо "из блюд"</param>
        /// <param name="order"></param>
        void UngroupOrderItemProducts(List<IOrderItemProductStub> orderItemProducts, IOrderStub order);

        /// <summary>
        /// Удаляет заданного гостя
        /// </summary>
        /// <param name="order"></param>
        /// <param name="guest">Гость</param>
        void DeleteOrderGuest( IOrderStub order, IOrderItemGuestStub guest );
        
        /// <summary>
        /// Переименовывает гостя
        /// </summary>
        /// <param name="id">Идентификатор гостя</param>
        /// <param name="newName">Новое имя</param>
        /// <param name="order">Заказ, которому принадлежит гость</param>
        void RenameOrderGuest( Guid id, string newName, IOrderStub order );

        /// <summary>
        /// Удаляет блюдо заказа
        /// </summary>
        /// <param name="order"></param>
        /// <param name="orderItemProduct">блюдо заказа</param>
        void DeleteOrderItemProduct(IOrderStub order, IOrderItemProductStub orderItemProduct);

        /// <summary>
        /// Удаляет модификатор блюда заказа
        /// </summary>
        /// <param name="order"></param>
        /// <param name="orderItemProduct"></param>
        /// <param name="orderItemModifier">модификатор блюда заказа</param>
        void DeleteOrderItemModifier(IOrderStub order, IOrderItemProductStub orderItemProduct, IOrderItemModifierStub orderItemModifier);

        /// <summary>
        /// Удаляет с "печатью" блюдо заказа
        /// </summary>
        /// <param name="comment">Комментарий</param>
        /// <param name="writeoffOptions"></param>
        /// <param name="order"></param>
        /// <param name="orderItemProduct">Блюдо заказа</param>
        void DeletePrintedOrderItemProduct( string comment, WriteoffOptions writeoffOptions, IOrderStub order, IOrderItemProductStub orderItemProduct );

        /// <summary>
        /// Удаляет с "печатью" модификатор блюда заказа
        /// </summary>
        /// <param name="comment">Комментарий</param>
        /// <param name="writeoffOptions"></param>
        /// <param name="order"></param>
        /// <param name="orderItemProduct"></param>
        /// <param name="orderItemModifier">модификатор блюда</param>
        void DeletePrintedOrderItemModifier( string comment, WriteoffOptions writeoffOptions, IOrderStub order, IOrderItemProductStub orderItemProduct, IOrderItemModifierStub orderItemModifier );

        /// <summary>
        /// Устанавливает комментарий позиции заказа
        /// </summary>
        /// <param name="comment"></param>
        /// <param name="order"></param>
        /// <param name="orderItemProduct">Блюдо заказа</param>
        void ChangeOrderItemComment(string comment, IOrderStub order, IOrderItemProductStub orderItemProduct);
        
        /// <summary>
        /// Удаляет комментарий позиции заказа
        /// </summary>
        /// <param name="order"></param>
        /// <param name="orderItemProduct">Блюдо заказа</param>
        void DeleteOrderItemComment(IOrderStub order, IOrderItemProductStub orderItemProduct);
        
        /// <summary>
        /// Устанавливает официанта позиции заказа
        /// </summary>
        /// <param name="waiter"></param>
        /// <param name="order"></param>
        /// <param name="orderItemProduct">Блюдо заказа</param>
        void ChangeOrderItemWaiter(IUser waiter, IOrderStub order, IOrderItemProductStub orderItemProduct);

        #region скидки

        /// <summary>
        /// Добавляет к заказу полную скидку, без указания карты
        /// </summary>
        /// <param name="discount"></param>
        /// <param name="order"></param>
        void AddDiscount(IDiscountType discount, IOrderStub order);

        /// <summary>
        /// Добавляет к заказу скидку, рассчитанную по данной сумме, без указания карты
        /// </summary>
        /// <param name="sum"></param>
        /// <param name="discount"></param>
        /// <param name="order"></param>
        void AddFlexibleSumDiscount(decimal sum, IDiscountType discount, IOrderStub order);

        /// <summary>
        /// Добавляет к заказу полную скидку, с указанием карты
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <param name="order"></param>
        /// <param name="discountCard"></param>
        void AddDiscountByCardNumber(string cardNumber, IOrderStub order, IDiscountCard discountCard);

        /// <summary>
        /// Добавляет к заказу скидку, рассчитанную по данной сумме, с указанием карты
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <param name="sum"></param>
        /// <param name="order"></param>
        /// <param name="discountCard"></param>
        void AddFlexibleSumDiscountByCardNumber(string cardNumber, decimal sum, IOrderStub order, IDiscountCard discountCard);

        /// <summary>
        /// Меняет модификатор скидки на заказ: расчитывать только по заданным блюдам или только по заданным модификаторам или по всему заказу целиком
        /// </summary>
        /// <param name="order"></param>
        /// <param name="discountType"></param>
        /// <param name="products"></param>
        /// <param name="modifiers"></param>
        void ChangeSelectiveDiscount(IOrderStub order, IDiscountType discountType, List<IOrderItemProductStub> products, List<IOrderItemModifierStub> modifiers);

        /// <summary>
        /// Удаляет скидку
        /// </summary>
        /// <param name="discountItem"></param>
        /// <param name="order"></param>
        void DeleteDiscount(IDiscountItem discountItem, IOrderStub order);
        
        #endregion

        #region расчеты

        /// <summary>
        /// Добавление внутренней оплаты к заказу
        /// </summary>
        /// <param name="paymentSum"></param>
        /// <param name="additionalData"></param>
        /// <param name="paymentType"></param>
        /// <param name="order"></param>
        /// <returns>Stub для добавленного платежа</returns>
        INewPaymentItemStub AddPaymentItem(decimal paymentSum, object additionalData, IPaymentType paymentType, IOrderStub order);

        /// <summary>
        /// Добавление внутренней предварительной оплаты к заказу
        /// </summary>
        /// <param name="paymentSum"></param>
        /// <param name="additionalData"></param>
        /// <param name="paymentType"></param>
        /// <param name="order"></param>
        /// <returns>Stub для добавленного платежа</returns>
        INewPaymentItemStub AddPreliminaryPaymentItem(decimal paymentSum, object additionalData, IPaymentType paymentType, IOrderStub order);

        /// <summary>
        /// Добавление внешней оплаты к заказу
        /// </summary>
        /// <param name="paymentSum"></param>
        /// <param name="isProcessed"></param>
        /// <param name="additionalData"></param>
        /// <param name="paymentType"></param>
        /// <param name="order"></param>
        /// <returns>Stub для добавленного платежа</returns>
        INewPaymentItemStub AddExternalPaymentItem(decimal paymentSum, bool isProcessed, object additionalData, IPaymentType paymentType, IOrderStub order);

        /// <summary>
        /// Устанавливает новую, испрвленную сумму платежа по заказу. (для внешних оплат) Несмотря на имя метода, различия в обработке внешних платежей есть.
        /// </summary>
        /// <param name="paymentSum"></param>
        /// <param name="minPaymentSum"></param>
        /// <param name="maxPaymentSum"></param>
        /// <param name="paymentItem"></param>
        /// <param name="order"></param>
        void ChangePaymentItemSum(decimal paymentSum, decimal? minPaymentSum, decimal? maxPaymentSum, IPaymentItemStub paymentItem, IOrderStub order);

        /// <summary>
        /// Устанавливает новую, исправленную сумму платежа по заказу.
        /// </summary>
        /// <param name="paymentSum"></param>
        /// <param name="paymentItem"></param>
        /// <param name="order"></param>
        void ChangePreliminaryPaymentItemSum(decimal paymentSum, IPaymentItemStub paymentItem, IOrderStub order);

        /// <summary>
        /// Удаляет внутренний платеж по заказу
        /// </summary>
        /// <param name="paymentItem"></param>
        /// <param name="order"></param>
        void DeletePaymentItem(IPaymentItemStub paymentItem, IOrderStub order);
        
        /// <summary>
        /// Удаляет внутренний предварительный платеж по заказу
        /// </summary>
        /// <param name="paymentItem"></param>
        /// <param name="order"></param>
        void DeletePreliminaryPaymentItem(IPaymentItemStub paymentItem, IOrderStub order);

        /// <summary>
        /// Удаляет внешний платеж по заказу
        /// </summary>
        /// <param name="paymentItem"></param>
        /// <param name="order"></param>
        void DeleteExternalPaymentItem(IPaymentItemStub paymentItem, IOrderStub order);

        #endregion

        #endregion

        #region Adress dictionary

        /// <summary>
        /// Создает новую улицу в заданном городе.
        /// </summary>
        /// <param name="id">Guid</param>
        /// <param name="name">Название улицы</param>
        /// <param name="city">Город</param>
        /// <returns></returns>
        INewStreetStub CreateStreet( Guid id, string name, ICity city );

        /// <summary>
        /// Создает новую улицу.
        /// </summary>
        /// <param name="name">Название улицы</param>
        /// <returns></returns>
        INewStreetStub CreateStreet( string name );

        /// <summary>
        /// Изменяет название улицы.
        /// </summary>
        /// <param name="name">Название улицы</param>
        /// <param name="street">Улица</param>
        void ChangeStreetName( string name, IStreetStub street );

        /// <summary>
        /// Удаляет заданную улицу
        /// </summary>
        /// <param name="delete">Пометить/снять пометку на удаление</param>
        /// <param name="street">Удаляемая улица</param>
        void DeleteOrRestoreStreet( bool delete, IStreetStub street);

        #endregion

        #region Клиенты

        /// <summary>
        /// Создает клиента
        /// </summary>
        /// <param name="id">Identifier</param>
        /// <param name="name">Имя</param>
        /// <param name="phones">Телефоны</param>
        /// <param name="cardNumber">Номер карты лояльности</param>
        /// <param name="dateCreated">Дата создания</param>
        /// <param name="priceCategory">Ценовая категория</param>
        /// <param name="cardDiscountType">Тип дисконтной карты клиента</param>
        INewClientStub CreateClient( Guid id, string name, List<PhoneDto> phones, string cardNumber, DateTime? dateCreated, IPriceCategory priceCategory, IDiscountType cardDiscountType );
 
        /// <summary>
        /// Привязывает контрагента к клиенту
        /// </summary>
        /// <param name="client"></param>
        /// <param name="linkedCounteragent"></param>
        void ChangeClientLinkedCounteragent(IClientStub client, IUser linkedCounteragent);
        
        /// <summary>
        /// Изменяет имя клиента
        /// </summary>
        /// <param name="name"></param>
        /// <param name="client"></param>
        void ChangeClientName( string name, IClientStub client );
        
        /// <summary>
        /// Изменяет фамилию клиента
        /// </summary>
        /// <param name="surname"></param>
        /// <param name="client"></param>
        void ChangeClientSurname(string surname, IClientStub client);

        /// <summary>
        /// Изменяет ник клиента
        /// </summary>
        /// <param name="nick"></param>
        /// <param name="client"></param>
        void ChangeClientNick(string nick, IClientStub client);

        /// <summary>
        /// Изменяет номер дисконтной карты клиента
        /// </summary>
        /// <param name="cardNumber"></param>
        /// <param name="client"></param>
        void ChangeClientCardNumber(string cardNumber, IClientStub client);

        /// <summary>
        /// Изменяет комментарий клиента
        /// </summary>
        /// <param name="comment"></param>
        /// <param name="client"></param>
        void ChangeClientComment(string comment, IClientStub client);

        /// <summary>
        /// Изменяет телефоны клиента
        /// </summary>
        /// <param name="phones"></param>
        /// <param name="client"></param>
        void ChangeClientPhones(List<PhoneDto> phones, IClientStub client);

        /// <summary>
        /// Изменяет e-mail адреса клиента
        /// </summary>
        /// <param name="emails">Адреса</param>
        /// <param name="client"></param>
        void ChangeClientEmails(List<EmailDto> emails, IClientStub client);

        /// <summary>
        /// Изменяет адреса клиента
        /// </summary>
        /// <param name="addresses"></param>
        /// <param name="mainAddressIndex"></param>
        /// <param name="client"></param>
        void ChangeClientAddresses(List<AddressDto> addresses, int? mainAddressIndex, IClientStub client);

        /// <summary>
        /// Изменяет основной адрес клиента
        /// </summary>
        /// <param name="mainAddressIndex"></param>
        /// <param name="client"></param>
        void ChangeClientMainAddressIndex(int mainAddressIndex, IClientStub client);

        /// <summary>
        /// Добавляет клиента в черный список или исключает из него
        /// </summary>
        /// <param name="isInBlacklist"></param>
        /// <param name="reason"></param>
        /// <param name="client"></param>
        void ChangeClientBlacklistInfo(bool isInBlacklist, string reason, IClientStub client);

        /// <summary>
        /// Устанавливает braratroNet.Id для клиента
        /// </summary>
        /// <param name="braratroNetId"></param>
        /// <param name="client"></param>
        void ChangeClientBraratroNetId(Guid braratroNetId, IClientStub client);

        /// <summary>
        /// Устанавливает braratroBiz.Id для клиента
        /// </summary>
        /// <param name="braratroBizId"></param>
        /// <param name="client"></param>
        void ChangeClientBraratroBizId(Guid braratroBizId, IClientStub client);

        #endregion

        #region Карта доставки

        /// <summary>
        /// Создает доставку
        /// </summary>
        /// <param name="id">Идентификатор, предварительно присваиваемый созданной доставке</param>
        /// <param name="number">Номер доставки</param>
        /// <param name="creationTime">Дата/время создания доставки</param>
        /// <param name="phone"></param>
        /// <param name="address">Адрес</param>
        /// <param name="sourceKey">Корпоративный код источника заказа (не обязательно ключ источника, т.е. может быть оставлен null, или может вообще совпадать с кодом)</param>
        /// <param name="duration">Длительность доставки</param>
        /// <param name="expectedDeliverTime">Ожидаемое время доставки</param>
        /// <param name="deliveryOrder">Доставочный заказ</param>
        /// <param name="client">Клиент</param>
        /// <param name="deliveryOperator">Оператор доставки</param>
        INewDeliveryStub CreateDelivery( Guid id, int? number, DateTime creationTime, string phone, AddressDto address, string sourceKey, TimeSpan duration, DateTime expectedDeliverTime, IDeliveryOrderStub deliveryOrder, IClientStub client, IUser deliveryOperator);

        /// <summary>
        /// Выставляет статус "Проблемная доставка".
        /// </summary>
        /// <param name="hasProblem"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryProblemStatus(bool hasProblem, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает заданный комментарий проблемной доставки.
        /// </summary>
        /// <param name="comment"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryProblemComment(string comment, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает телефон доставки.
        /// </summary>
        /// <param name="phone"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryPhone(string phone, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает e-mail доставки.
        /// </summary>
        /// <param name="email"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryEmail(string email, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает комментарий доставки.
        /// </summary>
        /// <param name="comment"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryComment(string comment, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает новое ожидаемое время доставки (ожидается, что клиенту можно пообещать доставку именно к этому времени).
        /// </summary>
        /// <param name="expectedDeliverTime"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryExpectedDeliverTime(DateTime expectedDeliverTime, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает новое предполагаемое время готовности доставочного заказа.
        /// Ожидается, что при изменении даты/время готовности доставочного заказа вызывающий код будет считать этот заказ измененным, как и сам объект доставки при этом.
        /// </summary>
        /// <param name="predictedCookingCompleteTime"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryOrderPredictedCookingCompleteTime(DateTime? predictedCookingCompleteTime, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает новое время прогнозируемой доставки заказа (для курьера).
        /// </summary>
        /// <param name="predictedDeliveryTime"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryPredictedDeliveryTime(DateTime? predictedDeliveryTime, IDeliveryStub delivery);

        /// <summary>
        /// Изменяет адрес доставки.
        /// </summary>
        /// <param name="address"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryAddress(AddressDto address, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает курьера доставки вручную или убирает этот режим.
        /// </summary>
        /// <param name="isCourierSelectedManually">true, если выбор курьера осуществлен вручную. false, если ручной выбор сбрасывается (не важно, каким курьером был инициирован этот сброс).</param>
        /// <param name="delivery"></param>
        /// <param name="courier">Курьер, ставящий флаг.</param>
        void ChangeDeliveryCourier(bool isCourierSelectedManually, IDeliveryStub delivery, IUser courier);

        /// <summary>
        /// Выставляет статус "Подтверждено" для доставки.
        /// </summary>
        /// <param name="delivery"></param>
        void SetDeliveryConfirmed(IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает время подтверждения доставки.
        /// </summary>
        /// <param name="confirmTime"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryConfirmTime(DateTime? confirmTime, IDeliveryStub delivery);

        /// <summary>
        /// Выставляет статус "Не подтверждено" для доставки.
        /// </summary>
        /// <param name="delivery"></param>
        void SetDeliveryUnconfirmed(IDeliveryStub delivery);

        /// <summary>
        /// Выставляет статус "Не доставлено" для доставки.
        /// </summary>
        /// <param name="delivery"></param>
        void SetDeliveryUndelivered(IDeliveryStub delivery);

        /// <summary>
        /// Выставляет статус "Доставлено" для доставки
        /// </summary>
        /// <param name="delivery"></param>
        void SetDeliveryDelivered(IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает актуальное время доставки.
        /// </summary>
        /// <param name="actualDeliverTime"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryActualDeliverTime(DateTime? actualDeliverTime, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает новую длительность доставки.
        /// </summary>
        /// <param name="duration">Новое предполагаемое время доставки или null, если оно неактуально.</param>
        /// <param name="delivery"></param>
        void ChangeDeliveryDuration(TimeSpan? duration, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает оператора/официанта доставки.
        /// </summary>
        /// <param name="delivery"></param>
        /// <param name="deliveryOperator"></param>
        void ChangeDeliveryOperator(IDeliveryStub delivery, IUser deliveryOperator);

        /// <summary>
        /// Устанавливает признак: доставлять нескольким клиентам или нет.
        /// </summary>
        /// <param name="splitBetweenPersons"></param>
        /// <param name="delivery"></param>
        void ChangeDeliverySplitBetweenPersons(bool splitBetweenPersons, IDeliveryStub delivery);

        /// <summary>
        /// Выставляет признак того, что авторизован клиент braratroNet.
        /// </summary>
        /// <param name="delivery"></param>
        void SetDeliveryCustomerAuthorizedInBraratroNet(IDeliveryStub delivery);

        /// <summary>
        /// Выставляет признак того, что авторизован клиент braratroBiz.
        /// </summary>
        /// <param name="delivery"></param>
        void SetDeliveryCustomerAuthorizedInBraratroBiz(IDeliveryStub delivery);

        /// <summary>
        /// Изменяет количество персон по заказу.
        /// </summary>
        /// <param name="personsCount"></param>
        /// <param name="delivery"></param>
        void ChangeDeliveryPersonsCount(int personsCount, IDeliveryStub delivery);

        /// <summary>
        /// Устанавливает источник заказа
        /// </summary>
        /// <param name="delivery"></param>
        /// <param name="marketingSource"></param>
        void ChangeDeliveryMarketingSource(IDeliveryStub delivery, IMarketingSource marketingSource);

        /// <summary>
        /// Устанавливает географические координаты доставки.
        /// </summary>
        /// <param name="latitude">"Широта" или Y</param>
        /// <param name="longitude">"Долгота" или X</param>
        /// <param name="delivery"></param>
        void ChangeDeliveryLocation( double? latitude, double? longitude, IDeliveryStub delivery );
        
        #endregion

        #region Резерв

        /// <summary>
        /// Создает резерв
        /// </summary>
        /// <param name="estimatedStartTime">Предполагаемое время прихода гостя</param>
        /// <param name="client">Клиент</param>
        /// <param name="tables">Список столиков резерва</param>
        INewReserveStub CreateReserve(DateTime estimatedStartTime, IClientStub client, List<ITable> tables);

        /// <summary>
        /// Создает банкет
        /// </summary>
        /// <param name="estimatedStartTime">Предполагаемое время прихода гостя</param>
        /// <param name="client">Клиент</param>
        /// <param name="tables">Список столиков (банкетки)</param>
        INewReserveStub CreateBanquet( DateTime estimatedStartTime, IClientStub client, List<ITable> tables );

        /// <summary>
        /// Создает банкет с заказом
        /// </summary>
        /// <param name="estimatedStartTime">Предполагаемое время прихода гостя</param>
        /// <param name="client">Клиент</param>
        /// <param name="order">Привязанный к банкету заказ</param>
        INewReserveStub CreateBanquet( DateTime estimatedStartTime, IClientStub client, IOrderStub order );

        /// <summary>
        /// Устанавливает комментарий резерва
        /// </summary>
        /// <param name="comment">Комментарий</param>
        /// <param name="reserve">Резерв/банкет</param>
        void ChangeReserveComment(string comment, IReserveStub reserve);

        /// <summary>
        /// Устанавливает продолжительность резерва
        /// </summary>
        /// <param name="duration">Продолжительность</param>
        /// <param name="reserve">Резерв/банкет</param>
        void ChangeReserveDuration(TimeSpan duration, IReserveStub reserve);

        /// <summary>
        /// Устанавливает предполагаемое время прихода гостя резерва/банкета
        /// </summary>
        /// <param name="estimatedStartTime">Время</param>
        /// <param name="reserve">Резерв/банкет</param>
        void ChangeReserveEstimatedStartTime(DateTime estimatedStartTime, IReserveStub reserve);

        /// <summary>
        /// Устанавливает количество гостей резерва/банкета
        /// </summary>
        /// <param name="guestsCount">Количество</param>
        /// <param name="reserve">Резерв/банкет</param>
        void ChangeReserveGuestsCount(int guestsCount, IReserveStub reserve);

        /// <summary>
        /// Устанавливает столы/банкетки резерва/банкета
        /// </summary>
        /// <param name="tables">Столы</param>
        /// <param name="reserve">Резерв/банкет</param>
        void ChangeReserveTables(List<ITable> tables, IReserveStub reserve);

        /// <summary>
        /// Устанавливает необходимость в напоминании для резерва
        /// </summary>
        /// <param name="shouldRemind">Необходимость напоминания</param>
        /// <param name="reserve">Резерв/банкет</param>
        void ChangeReserveReminder(bool shouldRemind, IReserveStub reserve);

        /// <summary>
        /// Привязывает заказ к резерву/банкету
        /// </summary>
        /// <param name="reserve">Резерв/банкет</param>
        /// <param name="order">Заказ</param>
        void BindReserveToOrder(IReserveStub reserve, IOrderStub order);

        /// <summary>
        /// Открывает резерв (переводит его в статус "Ожидает")
        /// </summary>
        /// <param name="reserve">Резерв</param>
        /// <returns>Созданный ордер</returns>
        INewOrderStub ActivateReserve(IReserveStub reserve);

        /// <summary>
        /// Переоткрывает резерв (переводит его в статус "Активный")
        /// </summary>
        /// <param name="reserve">Резерв</param>
        void ReopenReserve(IReserveStub reserve);

        /// <summary>
        /// Восстанавливает резерв с потерянным заказом
        /// </summary>
        /// <param name="reserve">Резерв</param>
        /// <returns>Созданный ордер</returns>
        INewOrderStub RecoverCorruptedReserve(IReserveStub reserve);

        /// <summary>
        /// Открывает банкет
        /// </summary>
        /// <param name="reserve">Банкет</param>
        /// <param name="waiter">Официант</param>
        void StartBanquet(IExistingReserveStub reserve, IUser waiter);

        #endregion

        /// <summary>
        /// Устанавливает имя для источника заказа
        /// </summary>
        /// <param name="originName">Имя</param>
        /// <param name="order">Редактируемый заказ</param>
        void ChangeOrderOriginName(string originName, IOrderStub order);

        /// <summary>
        /// Перемещает доставочное блюдо в другой заказ
        /// </summary>
        /// <param name="product">Блюдо</param>
        /// <param name="destinationGuest">Гость</param>
        /// <param name="destinationOrder">Целевой заказ</param>
        void MoveOrderItemProductToAnotherOrder(IExistingOrderItemProductStub product, IOrderItemGuestStub destinationGuest, IOrderStub destinationOrder);

        /// <summary>
        /// Сбрасывает признак актуальности распечатанного счета на доставку.
        /// </summary>
        /// <param name="delivery"></param>
        void ResetIsPrintedDeliveryBillActual(IDeliveryStub delivery);
    }
}
