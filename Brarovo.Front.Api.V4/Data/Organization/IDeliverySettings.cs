using System;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.DataTransferObjects;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Настройки доставки.
	/// </summary>
	public interface IDeliverySettings : ISerializable
	{
		/// <summary>
		/// Параметры смс-уведомлений.
		/// </summary>
		DeliverySmsNotificationSettings SmsNotificationSettings { get; }

		/// <summary>
		/// Значение по умолчанию для длительности доставки с самовывозом.
		/// </summary>
		TimeSpan DefaultSelfServiceDeliveryDuration { get; }

		/// <summary>
		/// Тип службы доставки.
		/// </summary>
		DeliverySettingsServiceType ServiceType { get; }

		/// <summary>
		/// Оповещать сигналом о добавлении в очередь новых доставок.
		/// </summary>
		bool BeepOnDeliveriesUpdate { get; }

		/// <summary>
		/// Требуется ли указывать маркетинг-источник при оформлении доставки.
		/// </summary>
		bool MarketingSourceRequired { get; }
	}
}
