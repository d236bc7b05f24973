using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Organization;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Заказ.
	/// </summary>
	public interface IOrder : ISerializable, IEntity, IVersionedEntity
	{
		#region Свойства

		/// <summary>
		/// Полная сумма без учета скидок.
		/// </summary>
		decimal FullSum { get; }
		
		/// <summary>
		/// Сумма с учетом скидок.
		/// </summary>
		decimal ResultSum { get; }

		/// <summary>
		/// Скидки на заказ.
		/// </summary>
		List<IDiscountItem> Discounts { get; }

		/// <summary>
		/// Клиенты.
		/// </summary>
		List<IClient> Customers { get; }

		/// <summary>
		/// Статус
		/// </summary>
		OrderStatus Status { get; }

		/// <summary>
		/// Дата/время открытия
		/// </summary>
		DateTime OpenTime { get; }

		/// <summary>
		/// Дата/время печати счета
		/// </summary>
		DateTime? BillTime { get; }

		/// <summary>
		/// Дата/время закрытия
		/// </summary>
		DateTime? CloseTime { get; }

		/// <summary>
		/// Номер фискального чека.
		/// </summary>
		int? FiscalChequeNumber { get; }

		/// <summary>
		/// Внутренний номер заказа.
		/// </summary>
		int Number { get; }

		/// <summary>
		/// Столы заказа.
		/// </summary>
		List<ITable> Tables { get; }

		/// <summary>
		/// Официант.
		/// </summary>
		IUser Waiter { get; }

		/// <summary>
		/// Кассир.
		/// </summary>
		IUser Cashier { get; }

		/// <summary>
		/// Признак банкетного заказа.
		/// </summary>
		bool IsBanquetOrder { get; }

		/// <summary>
		/// Сумма проведенных платежей.
		/// </summary>
		decimal ProcessedPaymentsSum { get; }

		/// <summary>
		/// Предполагаемое количество гостей.
		/// </summary>
		int EstimatedGuestsCount { get; }

		/// <summary>
		/// Тип заказа.
		/// </summary>
		IOrderType Type { get; }

		/// <summary>
		/// Название источника заказа
		/// </summary>
		string OriginName { get; }

		#endregion
	}
}
