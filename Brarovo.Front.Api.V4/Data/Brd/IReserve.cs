using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Organization.Sections;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Table reservation, with its order, client, tables, guest count and planned duration.
	/// </summary>
	public interface IReserve : ISerializable, IEntity
	{
		/// <summary>
		/// Заказ
		/// </summary>
		IOrder Order { get; }

		/// <summary>
		/// Клиент
		/// </summary>
		IClient Client { get; }

		/// <summary>
		/// Время прихода гостей
		/// </summary>
		DateTime? GuestsComingTime { get; }

		/// <summary>
		/// Время оформления резерва
		/// </summary>
		DateTime EstimatedStartTime { get; }

		/// <summary>
		/// Комментарий к резерву
		/// </summary>
		string Comment { get; }

		/// <summary>
		/// Статус резерва
		/// </summary>
		ReserveStatus Status { get; }

		/// <summary>
		/// Столики
		/// </summary>
		List<ITable> Tables { get; }

		/// <summary>
		/// Количество гостей
		/// </summary>
		int GuestsCount { get; }

		/// <summary>
		/// Длительность
		/// </summary>
		TimeSpan Duration { get; }
		
		/// <summary>
		/// Признак, что нужно напомнить о резерве
		/// </summary>
		bool ShouldRemind { get; }
	}

	/// <summary>
	/// Reservation status; values are stored as numbers, so keep the existing ones unchanged.
	/// </summary>
	public enum ReserveStatus
	{
		/// <summary>
		/// Reservation created, guests not yet seated.
		/// </summary>
		New = 0,
		/// <summary>
		/// Reservation started.
		/// </summary>
		Started = 1,
		/// <summary>
		/// Reservation closed.
		/// </summary>
		Closed = 2
	}

	/// <summary>
	/// Why a reservation was cancelled; its numeric values are part of the serialized contract.
	/// </summary>
	public enum ReserveCancelReason
	{
		/// <summary>
		/// Client did not come.
		/// </summary>
		ClientNotAppeared = 0,
		/// <summary>
		/// Client cancelled the reservation.
		/// </summary>
		ClientRefused = 1,
		/// <summary>
		/// Any other reason.
		/// </summary>
		Other = 2
	}
}
