using System;

namespace Brarovo.Front.Api.V4
{
	/// <summary>
	/// Интерфейс сервиса для выполнения действий.
	/// Методы предназначены для манипулирования данными и получения необходимой информации
	/// </summary>
	public interface IOperationService
	{
		/// <summary>
		/// Авторизация пользователя по ПИН-коду
		/// </summary>
		/// <param name="pin">Пин-код пользователя</param>
		Data.Security.ICredentials AuthenticateByPin(
			/// <summary>
			/// Пин-код
			/// </summary>
			string pin);
		/// <summary>
		/// Возвращает пользователя, соответствующего данным для авторизации.
		/// </summary>
		Data.Security.IUser GetUser(
			/// <summary>
			/// Данные для авторизации
			/// </summary>
			Data.Security.ICredentials credentials);
		/// <summary>
		/// Возвращает список обновленных доставок по синхронизации заказа
		///Параметры
		///*orderSyncRevisionFrom -  ревизия синхронизации заказа,
		/// после которой произошло изменение доставок
		/// </summary>
		System.Collections.Generic.List<Brarovo.Front.Api.V4.Data.Brd.IDelivery> GetUpdatedDeliveriesByOrder(
			int orderSyncRevisionFrom);
		/// <summary>
		/// Возвращает список обновленных доставок по синхронизации доставки
		///Параметры
		///*deliverySyncRevisionFrom -  ревизия синхронизации доставки,
		/// после которой произошло изменение доставок
		/// </summary>
		System.Collections.Generic.List<Brarovo.Front.Api.V4.Data.Brd.IDelivery> GetUpdatedDeliveries(
			int deliverySyncRevisionFrom);
		/// <summary>
		/// Возвращает признак того, что тип скидки применим к доставкам
		/// </summary>
		/// <returns>true, если скидка активна; false, если скидка неактивна</returns>
		bool IsActiveForDeliveries(
			/// <summary>Тип скидки</summary>
			Data.Orders.IDiscountType discountType);
		/// <summary>
		/// Вычисляет загруженность службы доставки на текущий момент.
		/// </summary>
		Data.Orders.IDeliveryTerminalWorkload CalculateDeliveryTerminalWorkload();
		/// <summary>
		/// Возвращает секцию ресторана, отвечающую за доставку.
		/// </summary>
		Data.Organization.Sections.IRestaurantSection GetDeliverySection();
		/// <summary>
		/// Попытка найти доставку, соответствующую заказу.
		///Если доставка была соответствующая заказу не найдена - вернется null.
		/// </summary>
		/// <param name="orderId">Идентификатор заказа</param>
		Data.Brd.IDelivery TryGetDeliveryByOrderId(
			System.Guid orderId);
		/// <summary>
		/// Функция возвращает флаг активности опций плагина "Доставка" в настройках.
		/// </summary>
		/// <returns>true - активна, false - неактивна</returns>
		bool IsDeliveryActive();
		/// <summary>
		/// Функция возвращает, надо ли подтверждать доставку у диспетчера
		/// </summary>
		/// <returns>true - подтверждается, false - не подтверждается ("визируется")</returns>
		bool IsDeliveryConfirmationActive();
		/// <summary>
		/// Метод для отмены новой доставки. При этом, доставка удаляется вместе с заказом.
		/// </summary>
		/// <param name="credentials">Данные для авторизации</param>
		/// <param name="delivery">Отменяемая доставка</param>
		/// <param name="cancelCause">Причина отмены</param>
		void CancelNewDelivery(
			/// <summary>
			/// Данные для авторизации
			/// </summary>
			Data.Security.ICredentials credentials,
			/// <summary>
			/// Доставка
			/// </summary>
			Data.Brd.IDelivery delivery,
			/// <summary>
			/// Причина отмены
			/// </summary>
			Data.Brd.IDeliveryCancelCause cancelCause);
		/// <summary>
		/// Позволяет заполнить информацию об оценке доставки
		/// </summary>
		/// <param name="DeliveryId">Идентификатор доставки</param>
		/// <param name="OpinionComment">Текст комментария клиента</param>
		/// <param name="Marks">Оценка</param>
		void ChangeDeliveryOpinion(
			/// <summary>
			/// Идентификатор доставки
			/// </summary>
			System.Guid DeliveryId,
			/// <summary>
			/// Текст комментария клиента
			/// </summary>
			string OpinionComment,
			/// <summary>
			/// Оценка
			/// </summary>
			System.Collections.Generic.IDictionary<System.Guid, int> Marks);
		/// <summary>
		/// Метод для получения группы рабочих станций
		/// </summary>
		/// <returns>Группу рабочих станций</returns>
		Data.Organization.ITerminalsGroup GetHostTerminalsGroup();
		/// <summary>
		/// Метод для получения рабочей станции запущенного хоста
		/// </summary>
		/// <returns>Рабочую станцию</returns>
		Data.Organization.IHostTerminal GetHostTerminal();
		/// <summary>
		/// Метод для получения кассовых точек рабочей станции запущенного хоста
		/// </summary>
		/// <returns>Список кассовых точек</returns>
		System.Collections.Generic.List<Data.Organization.IPointOfSale> GetHostTerminalPointsOfSale();
		/// <summary>
		/// Метод для получения культуры <see cref="System.Globalization.CultureInfo"/> рабочей станции запущенного хоста
		/// </summary>
		/// <returns>Культура рабочей станции</returns>
		System.Globalization.CultureInfo GetHostTerminalCultureInfo();
		/// <summary>
		/// Метод для получения заведения
		/// </summary>
		/// <returns>Заведение</returns>
		Data.Organization.IRestaurant GetHostRestaurant();
		/// <summary>
		/// Метод для получения настроек доставки
		/// </summary>
		/// <returns>Настройки доставки</returns>
		Data.Organization.IDeliverySettings GetHostDeliverySettings();
		/// <summary>
		/// Метод получения всех заказов
		/// </summary>
		/// <returns>Список всех заказов</returns>
		System.Collections.Generic.List<Data.Orders.IOrder> GetOrders();
		/// <summary>
		/// Метод для получения заказа по идентификатору
		/// </summary>
		/// <param name="id">идентификатор</param>
		/// <returns>заказ</returns>
		Data.Orders.IOrder GetOrderById(
			System.Guid id);
		/// <summary>
		/// Метод для получения заказа по идентификатору
		/// </summary>
		/// <param name="id">идентификатор</param>
		Data.Orders.IOrder TryGetOrderById(
			System.Guid id);
		/// <summary>
		/// Метод для получения списка причин удаления
		/// </summary>
		/// <returns>Список активных причин удаления</returns>
		System.Collections.Generic.List<Data.Orders.IRemovalType> GetActiveRemovalTypes();
		/// <summary>
		/// Метод получения всех товаров. Метод устарел, используйте <see cref="GetActiveProducts"/> для получения активных товаров или <see cref="GetAllProducts"/> для получения всех (и активных, и неактивных) товаров.
		/// </summary>
		/// <returns>Список всех товаров</returns>
		[Obsolete("Use GetActiveProducts instead to get active products or GetAllProducts to get all (both active and inactive) products.")]
		System.Collections.Generic.List<Data.Assortment.IProduct> GetProducts();
		/// <summary>
		/// Метод получения всех активных товаров.
		/// </summary>
		/// <returns>Список всех активных товаров.</returns>
		System.Collections.Generic.List<Data.Assortment.IProduct> GetActiveProducts();
		/// <summary>
		/// Метод получения всех неактивных товаров. Метод устарел, используйте <see cref="GetAllProducts"/> для получения всех активных и неактивных товаров.
		/// </summary>
		/// <returns>Список всех неактивных товаров.</returns>
		[Obsolete("Use GetAllProducts instead to get all active and inactive products.")]
		System.Collections.Generic.List<Data.Assortment.IProduct> GetInactiveProducts();
		/// <summary>
		/// Метод получения всех товаров. Возвращает как активные, так и неактивные товары.
		/// </summary>
		/// <returns>Список всех товаров.</returns>
		System.Collections.Generic.List<Data.Assortment.IProduct> GetAllProducts();
		/// <summary>
		/// Метод для получения текущего иерархического меню.
		/// </summary>
		Data.DataTransferObjects.HierarchicalMenu GetHierarchicalMenu();
		/// <summary>
		/// Метод для получения быстрого меню
		/// </summary>
		/// <param name="restaurantSection">Отделение ресторана</param>
		/// <param name="dayOfWeek">День недели</param>
		/// <returns>Быстрое меню</returns>
		System.Collections.Generic.List<Data.Assortment.IQuickMenuPage> GetQuickMenu(
			Data.Organization.Sections.IRestaurantSection restaurantSection,
			System.DayOfWeek dayOfWeek);
		/// <summary>
		/// Метод для получения обобщенного списка товаров и их остатков
		/// </summary>
		/// <returns>Словарь остатков товаров</returns>
		System.Collections.Generic.Dictionary<Data.Assortment.IProduct, decimal> GetProductsRemainingAmounts();
		/// <summary>
		/// Метод для проверки ограничения на продаваемого товара
		/// </summary>
		/// <param name="product">Товар</param>
		/// <returns>true/false</returns>
		bool IsProductSellingRestricted(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Метод для получения ценового предложения ценовой категории <paramref name="clientPriceCategoryId"/> товара
		/// </summary>
		/// <param name="productId">Идентификатор товара</param>
		/// <param name="clientPriceCategoryId">Идентификатор ценовой категории</param>
		/// <returns>Сумма</returns>
		System.Nullable<decimal> TryGetPriceForCategory(
			System.Guid productId,
			System.Nullable<System.Guid> clientPriceCategoryId);
		/// <summary>
		/// Метод для получения всех улиц
		/// </summary>
		/// <returns>Список улиц</returns>
		System.Collections.Generic.List<Data.Brd.IStreet> GetAllStreets();
		/// <summary>
		/// Метод для получения всех активных улиц
		/// </summary>
		/// <returns>Список улиц</returns>
		System.Collections.Generic.List<Data.Brd.IStreet> GetActiveStreets();
		/// <summary>
		/// Метод для получения списка клиентов
		/// </summary>
		/// <returns>Список клиентов</returns>
		System.Collections.Generic.List<Data.Brd.IClient> GetClients();
		/// <summary>
		/// Метод для получения списка разделяемых доставок
		/// </summary>
		/// <param name="delivery">Доставка</param>
		/// <returns>Список доставок</returns>
		System.Collections.Generic.List<Data.Brd.IDelivery> GetSplitDeliveries(
			Data.Brd.IDelivery delivery);
		/// <summary>
		/// Метод для получения списка доставок
		/// </summary>
		/// <returns>Список доставок</returns>
		System.Collections.Generic.List<Data.Brd.IDelivery> GetDeliveries();
		/// <summary>
		/// Метод для получения доставки по идентификатору
		/// </summary>
		/// <param name="id">Идентификатор</param>
		Data.Brd.IDelivery TryGetDeliveryById(
			System.Guid id);
		/// <summary>
		/// Метод для получения доставки
		/// </summary>
		/// <param name="id">Идентификатор</param>
		/// <returns>Доставка.</returns>
		Data.Brd.IDelivery GetDeliveryById(
			System.Guid id);
		/// <summary>
		/// Метод для получения списка отделений ресторана
		/// </summary>
		System.Collections.Generic.List<Data.Organization.Sections.IRestaurantSection> GetRestaurantSections();
		/// <summary>
		/// Метод для сохранения изменений
		/// </summary>
		/// <param name="credentials">Данные для авторизации</param>
		/// <param name="editSession">Сессия редактирования</param>
		/// <returns>возвращает <see cref="Editors.ISubmittedEntities"/> сохраненные истории заказов и доставок</returns>
		Editors.ISubmittedEntities SubmitChanges(
			/// <summary>
			/// Данные для авторизации
			/// </summary>
			Data.Security.ICredentials credentials,
			/// <summary>
			/// Сессия редактирования
			/// </summary>
			Editors.IEditSession editSession);
		/// <summary>
		/// Метод для создания сессии редактирования для сохранения сущностей
		/// </summary>
		/// <returns>Интерфейс сессии редактирования</returns>
		Editors.IEditSession CreateEditSession();
		/// <summary>
		/// Добавляет сообщение об ошибке.
		/// </summary>
		/// <param name="message">Текст сообщения.</param>
		/// <param name="sender">Отправитель</param>
		/// <remarks>Сообщение будет отображаться в течение периода, указанного в настройках
		/// бэк-офиса.</remarks>
		void AddErrorMessage(
			string message,
			string sender);
		/// <summary>
		/// Добавляет сообщение об ошибке.
		/// </summary>
		void AddErrorMessage(
			string message,
			string sender,
			System.Nullable<System.TimeSpan> timeout);
		/// <summary>
		/// Добавляет сообщение с информацией для пользователя.
		/// </summary>
		/// <param name="message">Текст сообщения.</param>
		/// <param name="sender">Отправитель.</param>
		/// <remarks>Отображается в течение времени, указанного в настройках бэк-офиса.</remarks>
		void AddWarningMessage(
			string message,
			string sender);
		/// <summary>
		/// Добавляет сообщение с информацией для пользователя.
		/// </summary>
		void AddWarningMessage(
			string message,
			string sender,
			TimeSpan? timeout);
		/// <summary>
		/// Добавляет уведомление.
		/// </summary>
		/// <param name="message">Текст уведомления.</param>
		/// <param name="sender">Отправитель.</param>
		/// <remarks>Отображается в течение времени, указанного в настройках бэк-офиса.</remarks>
		void AddNotificationMessage(
			string message,
			string sender);
		/// <summary>
		/// Добавляет уведомление.
		/// </summary>
		void AddNotificationMessage(
			string message,
			string sender,
			System.Nullable<System.TimeSpan> timeout);
		/// <summary>
		/// Выполнение операции печати кухонного чека из заказа
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		void PrintOrderItemProducts(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			System.Collections.Generic.List<Data.Orders.IOrderItemProduct> products);
		/// <summary>
		/// Печать пречека из заказа.
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		void PrintBillCheque(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order);
		/// <summary>
		/// Печать пречека из заказа в строку.
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// tapeWidth:ширина ленты кассового аппарата
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		/// <param name="tapeWidth">ширина ленты кассового аппарата</param>
		string BillOrder(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			int tapeWidth);
		/// <summary>
		/// Запуск блюд курса на приготовление
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// course:курс блюд
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		/// <param name="course">курс блюд</param>
		void StartCourseCooking(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			Data.Orders.OrderItemCourse course);
		/// <summary>
		/// Запуск блюд на приготовление
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// products:блюда
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		/// <param name="products">блюда</param>
		void StartProductsCooking(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			System.Collections.Generic.List<Data.Orders.IOrderItemProduct> products);
		/// <summary>
		/// Печать банкета.
		/// Параметры:
		/// credentials:данные для авторизации
		/// banquet:банкет
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="banquet">банкет</param>
		void PrintBanquet(
			Data.Security.ICredentials credentials,
			Data.Brd.IReserve banquet);
		/// <summary>
		/// Печать предварительного чека.
		/// Параметры:
		/// credentials:данные для авторизации
		/// reserve:бронь
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="reserve">бронь</param>
		void PrintTableReservedCheque(
			Data.Security.ICredentials credentials,
			Data.Brd.IReserve reserve);
		/// <summary>
		/// Оплата заказа сцепленного с пользователем
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// paymentType:Тип оплаты
		/// sum:Сумма
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		/// <param name="paymentType">тип оплаты</param>
		/// <param name="sum">сумма</param>
		void PayOrderAndPayOutOnUser(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			Data.Payments.IPaymentType paymentType,
			decimal sum);
		/// <summary>
		/// Оплата заказа
		/// Параметры:
		/// credentials:данные для авторизации
		/// order:заказ
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		void PayOrder(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order);
		/// <summary>
		/// Разделение заказа на несколько заказов (по одному на каждую кассу)
		/// Данный метод не подходит для предварительного чекирования
		/// </summary>
		/// <param name="credentials">данные для авторизации</param>
		/// <param name="order">заказ</param>
		System.Collections.Generic.List<Data.Orders.IOrder> SplitOrderBetweenCashRegisters(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order);
		/// <summary>
		/// Проверка необходимости разделения заказа перед его оплатой
		/// Параметры:
		/// order:заказ
		/// </summary>
		/// <param name="order">заказ</param>
		Data.Orders.CheckSplitRequiredResult NeedToSplitOrderBeforePayment(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение типов оплаты для которых разрешен безналичный расчет.
		/// </summary>
		/// <returns>Список типов оплаты.</returns>
		System.Collections.Generic.List<Data.Payments.IPaymentType> GetPaymentTypesToPayOutOnUser();
		/// <summary>
		/// CheckCanEditOrder
		/// </summary>
		bool CheckCanEditOrder(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order);
		/// <summary>
		/// CheckProductsSellingRestrictions
		/// </summary>
		Data.Orders.ProductsSellingRestrictions CheckProductsSellingRestrictions(
			Data.Security.ICredentials credentials,
			System.Collections.Generic.Dictionary<Data.Assortment.IProduct, decimal> productsAndAmount);
		/// <summary>
		/// Регистрация платежной системы
		/// </summary>
		/// <param name="paymentProcessor">Платежный обработчик для регистрации платежной системы</param>
		/// <returns>Возвращает интерфейс. Для удаления платежной системы можно вызвать метод IDisposable.Dispose</returns>
		IDisposable RegisterPaymentSystem(
			IExternalPaymentProcessor paymentProcessor);
		/// <summary>
		/// Проверяет может ли блюдо быть оплачено выбраным типом оплаты.
		/// </summary>
		/// <param name="product">Блюдо для оплаты.</param>
		/// <param name="paymentType">Тип оплаты.</param>
		/// <returns>true если блюдо допустимо оплачивать выбранным типом оплаты в контексте редактируемого интерфейсом
		/// чека, иначе false.</returns>
		bool CanProductBePaidWithPaymentType(
			Data.Assortment.IProduct product,
			Data.Payments.IPaymentType paymentType);
		/// <summary>
		/// Метод для удаления заказа из подсистемы заказов
		/// </summary>
		/// <param name="credentials">Данные для авторизации</param>
		/// <param name="order">Удаляемый заказ</param>
		void DeleteOrder(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order);
		/// <summary>
		/// Метод для отмены брони
		/// </summary>
		/// <param name="credentials">Данные для авторизации</param>
		/// <param name="reserve">Бронь</param>
		/// <param name="reason">Причина</param>
		void CancelReserve(
			Data.Security.ICredentials credentials,
			Data.Brd.IReserve reserve,
			Data.Brd.ReserveCancelReason reason);
		/// <summary>
		///  Метод для получения значения, показывающего все ли рабочие станции с кассовыми точками запущены
		/// </summary>
		/// <returns>true/false</returns>
		bool IsAllCafeSessionsOpen();
		/// <summary>
		///  Метод для получения значения, показывающего, установлена ли на нескольких рабочих станций касса
		/// </summary>
		/// <returns>true/false</returns>
		bool IsMultiCashRegisterConfiguration();
		/// <summary>
		///  Метод для получения продуктов, распределенных в группы по принтерам и терминалам
		/// </summary>
		/// <returns>Список групп элементов заказа</returns>
		System.Collections.Generic.List<System.Collections.Generic.List<Data.Orders.IOrderItemProduct>> GetOrderItemProductGroups(
			Data.Orders.IOrder order);
		/// <summary>
		/// Метод для получения предварительных заказов
		/// </summary>
		/// <returns>Все предварительные заказы. Если нет таких заказов - пустой список заказов</returns>
		System.Collections.Generic.List<Data.PreliminaryOrders.IPreliminaryOrder> GetPreliminaryOrders();
		/// <summary>
		/// Метод для получения предварительного заказа
		/// </summary>
		/// <param name="id">Идентификатор заказа</param>
		/// <returns>Предварительный заказ с идентификатором.</returns>
		Data.PreliminaryOrders.IPreliminaryOrder GetPreliminaryOrderById(
			System.Guid id);
		/// <summary>
		/// Метод для получения предварительного заказа
		/// </summary>
		/// <param name="id">Идентификатор заказа</param>
		/// <returns>Предварительный заказ с идентификатором, если такого нет - то возвращается null</returns>
		Data.PreliminaryOrders.IPreliminaryOrder TryGetPreliminaryOrderById(
			System.Guid id);
		/// <summary>
		/// Метод для создания нового предварительного заказа
		/// </summary>
		/// <param name="number">Номер заказа</param>
		/// <param name="originName">Идентификатор колонки</param>
		/// <param name="products">Продукты для заказа</param>
		/// <returns>Новый созданный заказ</returns>
		Data.PreliminaryOrders.IPreliminaryOrder CreatePreliminaryOrder(
			string number,
			string originName,
			System.Collections.Generic.List<Data.DataTransferObjects.PreliminaryOrderItemProduct> products);
		/// <summary>
		/// Метод для удаления предварительного заказа
		/// </summary>
		/// <param name="order">Заказ</param>
		void DeletePreliminaryOrder(
			Data.PreliminaryOrders.IPreliminaryOrder order);
		/// <summary>
		/// Метод для изменения предварительного заказа.
		/// 1) для всех параметров кроме order параметры могут быть со значением null значит в эту переменную не будет внесено никаких изменений, а будет равно тому, что было.
		///  2) Для параметра NewProducts со значением null заказ будет пересоздан (как бы удален и создан новый с имеющимся идентификатором), может быть очень большая задержка при пересоздании, так что рекомендуется пересоздавать со значениями.
		/// </summary>
		/// <param name="order">Заказ для изменения</param>
		/// <param name="newNumber">Новый номер заказа</param>
		/// <param name="newOriginName">Имя идентификатора колонки</param>
		/// <param name="newProducts">Список новых продуктов</param>
		void ChangePreliminaryOrder(
			Data.PreliminaryOrders.IPreliminaryOrder order,
			string newNumber,
			string newOriginName,
			System.Collections.Generic.List<Data.DataTransferObjects.PreliminaryOrderItemProduct> newProducts);
		/// <summary>
		/// Метод для открытия вкладки "Предварительные заказы"
		/// </summary>
		void EnablePreliminaryOrdersScreen();
		/// <summary>
		/// Метод для создания дисконтные карты.
		/// </summary>
		/// <param name="cardNumber">Номер карты</param>
		/// <param name="ownerName">Имя</param>
		/// <param name="priceCategory">Ценовой категории карты</param>
		/// <param name="cardDiscountType">Тип скидки</param>
		/// <returns>Дисконтная карта, если создалась</returns>
		Data.Orders.IDiscountCard CreateOrUpdateDiscountCard(
			string cardNumber,
			string ownerName,
			Data.Orders.IPriceCategory priceCategory,
			Data.Orders.IDiscountType cardDiscountType);
		/// <summary>
		/// Добавление клиента в список связанных клиентов с заказом
		/// credentials:Данные авторизации
		/// order:Заказ
		/// client:Добавляемый клиент
		/// </summary>
		bool AddClientToOrder(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			Data.Brd.IClient client);
		/// <summary>
		/// Удаление клиента из списка связанных клиентов с заказом
		/// credentials:Данные авторизации
		/// order:Заказ
		/// client:Удаляемый клиент
		/// </summary>
		bool RemoveOrderClient(
			Data.Security.ICredentials credentials,
			Data.Orders.IOrder order,
			Data.Brd.IClient client);
		/// <summary>
		/// Получить список активных типов оплаты, которые совместимы с данным процессором.
		/// </summary>
		System.Collections.Generic.List<Data.Payments.IPaymentType> GetActivePaymentTypes(
			IExternalPaymentProcessor processor);
		/// <summary>
		/// Получение настроек селективной скидки (элемента скидки) для заказа.
		/// </summary>
		Data.Orders.ISelectiveDiscountItemSettings GetSelectiveDiscountItemSettings(
			Data.Orders.IOrder Order,
			Data.Orders.IDiscountItem DiscountItem);
		/// <summary>
		/// Получение списка пользователей.
		/// </summary>
		System.Collections.Generic.List<Data.Security.IUser> GetUsers();
		/// <summary>
		/// Получение списка столиков.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.Sections.ITable> GetTables();
		/// <summary>
		/// Получение списка схем расположения.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.Sections.ISectionSchema> GetSectionSchemas();
		/// <summary>
		/// Получение списка концепций.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.IConception> GetConceptions();
		/// <summary>
		/// Получение списка типов заказов.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.IOrderType> GetOrderTypes();
		/// <summary>
		/// Получение списка удаленных типов заказов.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.IOrderType> GetDeletedOrderTypes();
		/// <summary>
		/// Загрузить список групп товаров.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IProductGroup> GetProductGroups();
		/// <summary>
		/// Загрузить список категорий товаров.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IProductCategory> GetProductCategories();
		/// <summary>
		/// Загрузить список заказов доставки.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IDeliveryOrder> GetDeliveryOrders();
		/// <summary>
		/// Загрузить список ценовых категорий.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IPriceCategory> GetPriceCategories();
		/// <summary>
		/// Загрузить список типов скидок.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IDiscountType> GetDiscountTypes();
		/// <summary>
		/// Загрузить список дисконтных карт.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IDiscountCard> GetDiscountCards();
		/// <summary>
		/// Загрузить список кухонных заказов.
		/// </summary>
		System.Collections.Generic.List<Data.Kitchen.IKitchenOrder> GetKitchenOrders();
		/// <summary>
		/// Загрузить список списков остатков.
		/// </summary>
		System.Collections.Generic.List<Data.ProductStocks.IProductStocksList> GetProductStocksLists();
		/// <summary>
		/// Загрузить список причин отмены доставки.
		/// </summary>
		System.Collections.Generic.List<Data.Brd.IDeliveryCancelCause> GetDeliveryCancelCauses();
		/// <summary>
		/// Загрузить список бронирований.
		/// </summary>
		System.Collections.Generic.List<Data.Brd.IReserve> GetReserves();
		/// <summary>
		/// Загрузить список регионов
		/// </summary>
		System.Collections.Generic.List<Data.Brd.IRegion> GetRegions();
		/// <summary>
		/// Загрузить список источников маркетинга.
		/// </summary>
		System.Collections.Generic.List<Data.Brd.IMarketingSource> GetMarketingSources();
		/// <summary>
		/// Загрузить список выбираемых в опросах элементов.
		/// </summary>
		System.Collections.Generic.List<Data.Brd.ISurveyItem> GetSurveyItems();
		/// <summary>
		/// Загрузить список типов оплат.
		/// </summary>
		System.Collections.Generic.List<Data.Payments.IPaymentType> GetPaymentTypes();
		/// <summary>
		/// Загружает пользователя по Id.
		/// </summary>
		Data.Security.IUser TryGetUserById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetUserById with the same argument. Only the Try form's description
		/// here says it loads by Id; what this form does when no user matches is not stated in this
		/// contract. Callers that may pass an id with no matching user should prefer the Try form
		/// and check its result.
		/// </summary>
		Data.Security.IUser GetUserById(
			System.Guid id);
		/// <summary>
		/// Загружает столик по Id.
		/// </summary>
		Data.Organization.Sections.ITable TryGetTableById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetTableById. Keep the two signatures in step: both take a single Guid
		/// and return ITable, so callers can switch between them without other changes.
		/// </summary>
		Data.Organization.Sections.ITable GetTableById(
			System.Guid id);
		/// <summary>
		/// Загружает схему расположения по Id.
		/// </summary>
		Data.Organization.Sections.ISectionSchema TryGetSectionSchemaById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetSectionSchemaById. A schema can also be reached from a restaurant
		/// section through GetSectionSchemaByRestaurantSection, so code that already holds a
		/// section does not need the schema id.
		/// </summary>
		Data.Organization.Sections.ISectionSchema GetSectionSchemaById(
			System.Guid id);
		/// <summary>
		/// Загружает концепцию по Id.
		/// </summary>
		Data.Organization.IConception TryGetConceptionById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetConceptionById. Ids are the Guid identifiers of the conceptions
		/// returned by GetConceptions.
		/// </summary>
		Data.Organization.IConception GetConceptionById(
			System.Guid id);
		/// <summary>
		/// Загружает тип заказа по Id.
		/// </summary>
		Data.Organization.IOrderType TryGetOrderTypeById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetOrderTypeById. GetOrderTypes and GetDeletedOrderTypes are separate
		/// lists, so an id taken from an older order may belong to a deleted type. Whether this
		/// lookup covers deleted types is not stated in this contract.
		/// </summary>
		Data.Organization.IOrderType GetOrderTypeById(
			System.Guid id);
		/// <summary>
		/// Загружает товар по Id.
		/// </summary>
		Data.Assortment.IProduct TryGetProductById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetProductById. The product lists are split by activity:
		/// GetActiveProducts returns only active products, and GetAllProducts returns active and
		/// inactive ones. An id stored earlier may therefore point to a product that is now
		/// inactive, so check IsActive on the result before offering it for sale.
		/// </summary>
		Data.Assortment.IProduct GetProductById(
			System.Guid id);
		/// <summary>
		/// Загружает группу товаров по Id.
		/// </summary>
		Data.Assortment.IProductGroup TryGetProductGroupById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetProductGroupById. Groups form a tree that is walked with
		/// GetParentByProductGroup, GetChildGroupsByProductGroup and
		/// GetChildProductsByProductGroup.
		/// </summary>
		Data.Assortment.IProductGroup GetProductGroupById(
			System.Guid id);
		/// <summary>
		/// Загружает категорию товара по Id.
		/// </summary>
		Data.Assortment.IProductCategory TryGetProductCategoryById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetProductCategoryById. The same category object is also reachable
		/// from IProduct.Category.
		/// </summary>
		Data.Assortment.IProductCategory GetProductCategoryById(
			System.Guid id);
		/// <summary>
		/// Загружает причину удаления по Id.
		/// </summary>
		Data.Orders.IRemovalType TryGetRemovalTypeById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetRemovalTypeById. GetActiveRemovalTypes returns only the active
		/// removal types, so an id recorded earlier may not appear in that list any more.
		/// </summary>
		Data.Orders.IRemovalType GetRemovalTypeById(
			System.Guid id);
		/// <summary>
		/// Загружает заказ доставки по Id.
		/// </summary>
		Data.Orders.IDeliveryOrder TryGetDeliveryOrderById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetDeliveryOrderById. This looks up a delivery order, IDeliveryOrder.
		/// A delivery, IDelivery, is found with GetDeliveryById or TryGetDeliveryByOrderId, which
		/// are different lookups.
		/// </summary>
		Data.Orders.IDeliveryOrder GetDeliveryOrderById(
			System.Guid id);
		/// <summary>
		/// Загружает ценовую категорию по Id.
		/// </summary>
		Data.Orders.IPriceCategory TryGetPriceCategoryById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetPriceCategoryById. To get a product price for a category, use
		/// TryGetPriceForCategory, which takes the category id directly.
		/// </summary>
		Data.Orders.IPriceCategory GetPriceCategoryById(
			System.Guid id);
		/// <summary>
		/// Загружает тип скидки по Id.
		/// </summary>
		Data.Orders.IDiscountType TryGetDiscountTypeById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetDiscountTypeById. Whether a type applies to deliveries is checked
		/// separately with IsActiveForDeliveries.
		/// </summary>
		Data.Orders.IDiscountType GetDiscountTypeById(
			System.Guid id);
		/// <summary>
		/// Загружает дисконтную карту по Id.
		/// </summary>
		Data.Orders.IDiscountCard TryGetDiscountCardById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetDiscountCardById. Cards are created or updated by card number
		/// through CreateOrUpdateDiscountCard, not by id.
		/// </summary>
		Data.Orders.IDiscountCard GetDiscountCardById(
			System.Guid id);
		/// <summary>
		/// Загружает кухонный заказ по Id.
		/// </summary>
		Data.Kitchen.IKitchenOrder TryGetKitchenOrderById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetKitchenOrderById. Kitchen orders have their own ids and are listed
		/// by GetKitchenOrders. They are not found through GetOrderById.
		/// </summary>
		Data.Kitchen.IKitchenOrder GetKitchenOrderById(
			System.Guid id);
		/// <summary>
		/// Загружает список остатков по Id.
		/// </summary>
		Data.ProductStocks.IProductStocksList TryGetProductStocksListById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetProductStocksListById. For per-product remaining amounts without a
		/// list id, use GetProductsRemainingAmounts.
		/// </summary>
		Data.ProductStocks.IProductStocksList GetProductStocksListById(
			System.Guid id);
		/// <summary>
		/// Загружает причину отмены доставки по Id.
		/// </summary>
		Data.Brd.IDeliveryCancelCause TryGetDeliveryCancelCauseById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetDeliveryCancelCauseById. The result is the type that
		/// CancelNewDelivery expects as its cancelCause argument.
		/// </summary>
		Data.Brd.IDeliveryCancelCause GetDeliveryCancelCauseById(
			System.Guid id);
		/// <summary>
		/// Загружает бронирование по Id.
		/// </summary>
		Data.Brd.IReserve TryGetReserveById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetReserveById. The result can be passed to CancelReserve,
		/// PrintBanquet or PrintTableReservedCheque.
		/// </summary>
		Data.Brd.IReserve GetReserveById(
			System.Guid id);
		/// <summary>
		/// Загружает регион по Id.
		/// </summary>
		Data.Brd.IRegion TryGetRegionById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetRegionById. This is the same type as IAddress.Region.
		/// </summary>
		Data.Brd.IRegion GetRegionById(
			System.Guid id);
		/// <summary>
		/// Загружает город по Id.
		/// </summary>
		Data.Brd.ICity TryGetCityById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetCityById. Check ICity.IsActive on the result, because an id may
		/// refer to a city that is no longer active.
		/// </summary>
		Data.Brd.ICity GetCityById(
			System.Guid id);
		/// <summary>
		/// Загружает улицу по Id.
		/// </summary>
		Data.Brd.IStreet TryGetStreetById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetStreetById. GetActiveStreets and GetAllStreets differ by activity,
		/// so a street found by id may be one that GetActiveStreets leaves out.
		/// </summary>
		Data.Brd.IStreet GetStreetById(
			System.Guid id);
		/// <summary>
		/// Загружает клиента по Id.
		/// </summary>
		Data.Brd.IClient TryGetClientById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetClientById. A client is attached to or detached from an order with
		/// AddClientToOrder and RemoveOrderClient.
		/// </summary>
		Data.Brd.IClient GetClientById(
			System.Guid id);
		/// <summary>
		/// Загружает источник маркетинга по Id.
		/// </summary>
		Data.Brd.IMarketingSource TryGetMarketingSourceById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetMarketingSourceById.
		/// </summary>
		Data.Brd.IMarketingSource GetMarketingSourceById(
			System.Guid id);
		/// <summary>
		/// Загружает выбираемый в опросах элемент по Id.
		/// </summary>
		Data.Brd.ISurveyItem TryGetSurveyItemById(
			System.Guid id);
		/// <summary>
		/// Загружает выбираемый в опросах элемент по Id.
		/// </summary>
		Data.Brd.ISurveyItem GetSurveyItemById(
			System.Guid id);
		/// <summary>
		/// Загружает тип оплаты по Id.
		/// </summary>
		Data.Payments.IPaymentType TryGetPaymentTypeById(
			System.Guid id);
		/// <summary>
		/// Counterpart of TryGetPaymentTypeById. GetActivePaymentTypes narrows the types to those
		/// compatible with a given processor, while a lookup by id applies no such filter.
		/// </summary>
		Data.Payments.IPaymentType GetPaymentTypeById(
			System.Guid id);
		/// <summary>
		/// Загружает схему расположения по отделению ресторана.
		/// </summary>
		Data.Organization.Sections.ISectionSchema GetSectionSchemaByRestaurantSection(
			Data.Organization.Sections.IRestaurantSection restaurantSection);
		/// <summary>
		/// Загружает схему расположения по отделению ресторана.
		/// </summary>
		Data.Organization.Sections.ISectionSchema TryGetSectionSchemaByRestaurantSection(
			Data.Organization.Sections.IRestaurantSection restaurantSection);
		/// <summary>
		/// Загружает родительскую группу товаров по товару.
		/// </summary>
		Data.Assortment.IProductGroup GetParentByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает родительскую группу товаров по товару.
		/// </summary>
		Data.Assortment.IProductGroup TryGetParentByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает список простых модификаторов по товару.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.ISimpleModifier> GetSimpleModifiersByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает список простых модификаторов по товару.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.ISimpleModifier> TryGetSimpleModifiersByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает список групповых модификаторов по товару.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IGroupModifier> GetGroupModifiersByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает список групповых модификаторов по товару.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IGroupModifier> TryGetGroupModifiersByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает список отделений ресторана, в меню которых включен товар.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.Sections.IRestaurantSection> GetIncludedInMenuSectionsByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает список отделений ресторана, в меню которых включен товар.
		/// </summary>
		System.Collections.Generic.List<Data.Organization.Sections.IRestaurantSection> TryGetIncludedInMenuSectionsByProduct(
			Data.Assortment.IProduct product);
		/// <summary>
		/// Загружает родительскую группу товаров по группе товаров.
		/// </summary>
		Data.Assortment.IProductGroup GetParentByProductGroup(
			Data.Assortment.IProductGroup productGroup);
		/// <summary>
		/// Загружает родительскую группу товаров по группе товаров.
		/// </summary>
		Data.Assortment.IProductGroup TryGetParentByProductGroup(
			Data.Assortment.IProductGroup productGroup);
		/// <summary>
		/// Получение списка товаров входящих в группу по группе товаров.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IProduct> GetChildProductsByProductGroup(
			Data.Assortment.IProductGroup productGroup);
		/// <summary>
		/// Получение списка товаров входящих в группу по группе товаров.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IProduct> TryGetChildProductsByProductGroup(
			Data.Assortment.IProductGroup productGroup);
		/// <summary>
		/// Получение списка групп входящих в группу по группе товаров.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IProductGroup> GetChildGroupsByProductGroup(
			Data.Assortment.IProductGroup productGroup);
		/// <summary>
		/// Получение списка групп входящих в группу по группе товаров.
		/// </summary>
		System.Collections.Generic.List<Data.Assortment.IProductGroup> TryGetChildGroupsByProductGroup(
			Data.Assortment.IProductGroup productGroup);
		/// <summary>
		/// Получение списка гостей по заказу.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IOrderItemGuest> GetGuestsByOrder(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение списка гостей по заказу.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IOrderItemGuest> TryGetGuestsByOrder(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение гостя по Id из заказа.
		/// </summary>
		Data.Orders.IOrderItemGuest GetGuestByOrder(
			Data.Orders.IOrder order,
			System.Guid id);
		/// <summary>
		/// Получение гостя по Id из заказа.
		/// </summary>
		Data.Orders.IOrderItemGuest TryGetGuestByOrder(
			Data.Orders.IOrder order,
			System.Guid id);
		/// <summary>
		/// Получение списка блюд из заказа.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IOrderItemProduct> GetProductsByOrder(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение списка блюд из заказа.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IOrderItemProduct> TryGetProductsByOrder(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение блюда по Id из заказа.
		/// </summary>
		Data.Orders.IOrderItemProduct GetProductByOrder(
			Data.Orders.IOrder order,
			System.Guid id);
		/// <summary>
		/// Получение блюда по Id из заказа.
		/// </summary>
		Data.Orders.IOrderItemProduct TryGetProductByOrder(
			Data.Orders.IOrder order,
			System.Guid id);
		/// <summary>
		/// Получение списка привязанных модификаторов для блюда заказа.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IOrderItemModifier> GetAssignedModifiersByOrderItemProduct(
			Data.Orders.IOrderItemProduct orderItemProduct);
		/// <summary>
		/// Получение списка привязанных модификаторов для блюда заказа.
		/// </summary>
		System.Collections.Generic.List<Data.Orders.IOrderItemModifier> TryGetAssignedModifiersByOrderItemProduct(
			Data.Orders.IOrderItemProduct orderItemProduct);
		/// <summary>
		/// Получение привязанного модификатора по Id для блюда заказа.
		/// </summary>
		Data.Orders.IOrderItemModifier GetAssignedModifierByOrderItemProduct(
			Data.Orders.IOrderItemProduct orderItemProduct,
			System.Guid id);
		/// <summary>
		/// Получение привязанного модификатора по Id для блюда заказа.
		/// </summary>
		Data.Orders.IOrderItemModifier TryGetAssignedModifierByOrderItemProduct(
			Data.Orders.IOrderItemProduct orderItemProduct,
			System.Guid id);
		/// <summary>
		/// Получение списка платежей из заказа.
		/// </summary>
		System.Collections.Generic.List<Data.Payments.IPaymentItem> GetPaymentsByOrder(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение списка платежей из заказа.
		/// </summary>
		System.Collections.Generic.List<Data.Payments.IPaymentItem> TryGetPaymentsByOrder(
			Data.Orders.IOrder order);
		/// <summary>
		/// Получение платежа по Id из заказа.
		/// </summary>
		Data.Payments.IPaymentItem GetPaymentByOrder(
			Data.Orders.IOrder order,
			System.Guid id);
		/// <summary>
		/// Получение платежа по Id из заказа.
		/// </summary>
		Data.Payments.IPaymentItem TryGetPaymentByOrder(
			Data.Orders.IOrder order,
			System.Guid id);
	}
}
