using System;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Информация о доставках.
	/// </summary>
	public interface IDelivery : ISerializable, IEntity, IVersionedEntity
	{
		/// <summary>
		/// Идентификатор в RMS, в который заливается доставка.
		/// </summary>
		Guid? SourceId { get; }

		/// <summary>
		/// Заказ.
		/// </summary>
		IDeliveryOrder Order { get; }

		/// <summary>
		/// Клиент.
		/// </summary>
		IClient Client { get; }

		/// <summary>
		/// Номер доставки.
		/// </summary>
		int Number { get; }

		/// <summary>
		/// Курьер.
		/// </summary>
		IUser Courier { get; }

		/// <summary>
		/// Оператор доставки.
		/// </summary>
		IUser DeliveryOperator { get; }

		/// <summary>
		/// Признак ручного выбора курьера.
		/// </summary>
		bool IsCourierSelectedManually { get; }

		/// <summary>
		/// Статус доставки.
		/// </summary>
		DeliveryStatus Status { get; }

		/// <summary>
		/// Причина отмены.
		/// </summary>
		IDeliveryCancelCause CancelCause { get; }

		/// <summary>
		/// Дата/время отмены.
		/// </summary>
		DateTime? CancelTime { get; }

		/// <summary>
		/// Телефон.
		/// </summary>
		string Phone { get; }

		/// <summary>
		/// Email.
		/// </summary>
		string Email { get; }

		/// <summary>
		/// Комментарий.
		/// </summary>
		string Comment { get; }

		/// <summary>
		/// Адрес.
		/// </summary>
		IAddress Address { get; }

		/// <summary>
		/// Дата/время создания.
		/// </summary>
		DateTime CreateTime { get; }

		/// <summary>
		/// Планируемое время доставки.
		/// Для текущих доставок, оформленных в системе - дата и время внутри ресторана.
		/// Для предварительных доставок, пришедших с сайта, - дата и время СТАРТА ДОСТАВКИ В ГОРОДЕ ДОСТАВКИ.
		/// </summary>
		DateTime ExpectedDeliverTime { get; }

		/// <summary>
		/// Дата/время подтверждения.
		/// </summary>
		DateTime? ConfirmTime { get; }

		/// <summary>
		/// Дата/время печати пречека.
		/// </summary>
		DateTime? BillTime { get; }

		/// <summary>
		/// Дата/время печати стикера.
		/// </summary>
		DateTime? PrintTime { get; }

		/// <summary>
		/// Дата/время отправки.
		/// </summary>
		DateTime? SendTime { get; }

		/// <summary>
		/// Дата/время закрытия (доставки).
		/// </summary>
		DateTime? ActualDeliverTime { get; }

		/// <summary>
		/// Дата/время фискализации доставки/информация о закрытии.
		/// </summary>
		DateTime? CloseTime { get; }

		/// <summary>
		/// Прогнозируемое время готовности всех блюд.
		/// </summary>
		DateTime? PredictedCookingCompleteTime { get; }

		/// <summary>
		/// Прогнозируемое время доставки.
		/// </summary>
		DateTime? PredictedDeliveryTime { get; }

		/// <summary>
		/// Признак, указывающей является ли печать чека актуальной.
		/// </summary>
		bool IsPrintedBillActual { get; }

		/// <summary>
		/// Длительность доставки.
		/// </summary>
		TimeSpan? Duration { get; }

		/// <summary>
		/// Признак наличия проблем.
		/// </summary>
		bool HasProblem { get; }

		/// <summary>
		/// Комментарий о проблеме.
		/// </summary>
		string ProblemComment { get; }

		/// <summary>
		/// Ключ-идентификатор в системе-источнике.
		/// </summary>
		string SourceKey { get; }

		/// <summary>
		/// Признак того, что заказ на доставку содержит много оснований.
		/// В случае создания нескольких счетов чеки по каждому основанию доставки будут печататься отдельно,
		/// оплачиваться этими основаниями тоже будет раздельно.
		/// </summary>
		/// <remarks>
		/// Параметр имеет смысл только для доставок с сайта.
		/// По умолчанию имеет значение false.
		/// </remarks>
		bool SplitBetweenPersons { get; }

		/// <summary>
		/// Количество персон в заказе.
		/// </summary>
		/// <remarks>
		/// Параметр имеет смысл только для доставок с сайта.
		/// По умолчанию имеет значение 1.
		/// </remarks>
		int PersonsCount { get; }

		/// <summary>
		/// Маркетинговый источник.
		/// </summary>
		IMarketingSource MarketingSource { get; }

		/// <summary>
		/// Широта.
		/// </summary>
		double? Latitude { get; }

		/// <summary>
		/// Долгота.
		/// </summary>
		double? Longitude { get; }

		/// <summary>
		/// Позиция доставки в маршруте курьера.
		/// </summary>
		int? IndexInCourierRoute { get; }

		/// <summary>
		/// Клиент, оформивший доставку с сайта, авторизован в облачном сервисе.
		/// </summary>
		bool IsCustomerAuthorizedInBraratroNet { get; }

		/// <summary>
		/// Клиент, оформивший доставку с сайта, авторизован в системе лояльности.
		/// </summary>
		bool IsCustomerAuthorizedInBraratroBiz { get; }
	}
}
