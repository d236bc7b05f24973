using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Продукт заказа.
	/// </summary>
	public interface IOrderItemProduct : ISerializable, IEntity
	{
		/// <summary>
		/// Заказ.
		/// </summary>
		IOrder Order { get; }

		/// <summary>
		/// Продукт.
		/// </summary>
		IProduct Product { get; }

		/// <summary>
		/// Количество.
		/// </summary>
		decimal Amount { get; }

		/// <summary>
		/// Цена.
		/// </summary>
		decimal Price { get; }

		/// <summary>
		/// Себестоимость.
		/// </summary>
		decimal Cost { get; }

		/// <summary>
		/// Сумма с учётом количества.
		/// </summary>
		decimal ResultSum { get; }

		/// <summary>
		/// Гость.
		/// </summary>
		IOrderItemGuest Guest { get; }

		/// <summary>
		/// Дата/время печати в кухню.
		/// </summary>
		DateTime? PrintTime { get; }

		/// <summary>
		/// Дата/время начала приготовления.
		/// </summary>
		DateTime? CookingStartTime { get; }

		/// <summary>
		/// Дата/время окончания приготовления.
		/// </summary>
		DateTime? CookingFinishTime { get; }

		/// <summary>
		/// Время приготовления.
		/// </summary>
		TimeSpan? CookingTime { get; }

		/// <summary>
		/// Дата/время подачи.
		/// </summary>
		DateTime? ServeTime { get; }

		/// <summary>
		/// Статус.
		/// </summary>
		OrderItemStatus Status { get; }

		/// <summary>
		/// Продукт удалён.
		/// </summary>
		bool Deleted { get; }

		/// <summary>
		/// Причина удаления.
		/// </summary>
		IDeletionMethod DeletionMethod { get; }

		/// <summary>
		/// Комментарий.
		/// </summary>
		IOrderItemProductComment Comment { get; }

		/// <summary>
		/// Курс.
		/// </summary>
		OrderItemCourse Course { get; }

		/// <summary>
		/// Кухня.
		/// </summary>
		IRestaurantSection Kitchen { get; }

		/// <summary>
		/// Назначенные модификаторы.
		/// </summary>
		List<IOrderItemModifier> AssignedModifiers { get; }

		/// <summary>
		/// Доступные одиночные модификаторы.
		/// </summary>
		List<IFixedSimpleModifier> AvailableSimpleModifiers { get; }

		/// <summary>
		/// Доступные групповые модификаторы.
		/// </summary>
		List<IFixedGroupModifier> AvailableGroupModifiers { get; }

		/// <summary>
		/// Официант.
		/// </summary>
		IUser Waiter { get; }
	}
}
