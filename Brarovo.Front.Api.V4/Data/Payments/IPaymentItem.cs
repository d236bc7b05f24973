using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Data.Payments
{
	/// <summary>
	/// Элемент заказа, являющийся оплатой за счёт.
	/// </summary>
	public interface IPaymentItem : ISerializable, IEntity
	{
		/// <summary>
		/// Заказ.
		/// </summary>
		IOrder Order { get; }

		/// <summary>
		/// Сумма.
		/// </summary>
		decimal Sum { get; }

		/// <summary>
		/// Мин. сумма.
		/// </summary>
		decimal? MinSum { get; }

		/// <summary>
		/// Макс. сумма
		/// </summary>
		decimal? MaxSum { get; }

		/// <summary>
		/// Статус.
		/// </summary>
		PaymentStatus Status { get; }

		/// <summary>
		/// Дополнительные параметры операции
		/// Параметры могут отличаться для разных типов оплаты.
		/// </summary>
		object AdditionalData { get; }

		/// <summary>
		/// Тип.
		/// </summary>
		IPaymentType Type { get; }

		/// <summary>
		/// Признак внесения предварительного платежа.
		/// </summary>
		bool IsPreliminary { get; }

		/// <summary>
		/// Признак внешнего способа оплаты.
		/// </summary>
		bool IsExternal { get; }

		/// <summary>
		/// Признак того, что оплата была проведена во внешней системе.
		/// </summary>
		bool IsProcessedExternally { get; }

		/// <summary>
		/// Признак предоплаты.
		/// </summary>
		bool IsPrepay { get; }
	}
}
