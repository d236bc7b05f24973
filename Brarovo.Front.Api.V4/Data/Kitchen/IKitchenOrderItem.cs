using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Data.Kitchen
{
	/// <summary>
	/// Modifier of a kitchen order dish, with its own cooking timeline and status.
	/// </summary>
	public interface IKitchenOrderItemModifier : ISerializable, IEntity
	{
		decimal Amount { get; } // количество
		/// <summary>
		/// When true, the amount does not scale with the parent dish amount, as in a salad bar;
		/// when false it follows the parent.
		/// </summary>
		bool AmountIndependentOfParentAmount { get; } // признак независимости количества от количества основного блюда, т.н. салат-бар
		IProduct Product { get; } // блюдо
		IRestaurantSection Kitchen { get; } // кухня
		/// <summary>
		/// Deleted modifiers stay in the list with this flag set.
		/// </summary>
		bool Deleted { get; }//признак удаления
		DateTime? EstimatedCookingBeginTime { get; }//время начала приготовления
		/// <summary>
		/// Processing stage times go 1 to 4 and match the Processing1..Processing4 statuses; each
		/// stays null until that stage is reached.
		/// </summary>
		DateTime? Processing1BeginTime { get; }//время обработки 1
		DateTime? Processing2BeginTime { get; }//время обработки 2
		DateTime? Processing3BeginTime { get; }//время обработки 3
		DateTime? Processing4BeginTime { get; }//время обработки 4
		/// <summary>
		/// When cooking was finished, matching the Processed status.
		/// </summary>
		DateTime? ProcessingCompleteTime { get; }//время приготовления
		DateTime? ServeTime { get; }//время подачи
		/// <summary>
		/// Current stage; use it to know which of the timestamps above are filled in.
		/// </summary>
		KitchenOrderItemProcessingStatus ProcessingStatus { get; }//статус обработки
		/// <summary>
		/// Cooking duration; null when it is not set.
		/// </summary>
		TimeSpan? CookingTime { get; }//время приготовления
		/// <summary>
		/// When true, this modifier is served separately with the main dish.
		/// </summary>
		bool IsSeparate { get; }  // вынести отдельно с основным блюдом
	}

	/// <summary>
	/// Dish line of a kitchen order, with its course, serving group, stage times and modifiers.
	/// </summary>
	public interface IKitchenOrderItemProduct : ISerializable, IEntity
	{
		decimal Amount { get; }//количество
		IProduct Product { get; }//блюдо
		IRestaurantSection Kitchen { get; }//кухня
		/// <summary>
		/// Deleted dishes stay in the list with this flag set.
		/// </summary>
		bool Deleted { get; }//признак удаления
		OrderItemCourse Course { get; }//курс
		/// <summary>
		/// Dishes with the same group number are served together.
		/// </summary>
		int ServeGroupNumber { get; }//группа подачи
		bool IsCookingStarted { get; }//статус начала приготовления
		/// <summary>
		/// When the dish was added, so it is never null, unlike the stage times.
		/// </summary>
		DateTime PrintTime { get; }//Время добавления
		DateTime? EstimatedCookingBeginTime { get; }//Примерное время начало приготовления
		/// <summary>
		/// Stage times follow the same rules as on the modifier: null until that stage is reached.
		/// </summary>
		DateTime? Processing1BeginTime { get; }//время обработки 1
		DateTime? Processing2BeginTime { get; }//время обработки 2
		DateTime? Processing3BeginTime { get; }//время обработки 3
		DateTime? Processing4BeginTime { get; }//время обработки 4
		DateTime? ProcessingCompleteTime { get; }//время приготовления
		DateTime? ServeTime { get; }//время подачи
		KitchenOrderItemProcessingStatus ProcessingStatus { get; }//статус обработки
		TimeSpan? CookingTime { get; }//время приготовления
		IKitchenOrderItemProductComment Comment { get; }//комментарий
		List<IKitchenOrderItemModifier> Modifiers { get; }//модификаторы
	}

	/// <summary>
	/// Комментарий к позиции заказа
	/// </summary>
	public interface IKitchenOrderItemProductComment : ISerializable
	{
		/// <summary>
		/// Текст комментария
		/// </summary>
		string Comment { get; }
		/// <summary>
		/// Помечен ли на удаление
		/// </summary>
		bool Deleted { get; }
	}

	/// <summary>
	///  Печатаемый статус обработки.
	/// </summary>
	public enum KitchenOrderItemProcessingStatus
	{
		/// <summary>
		/// Ожидает.
		/// </summary>
		Idle = 0,
		/// <summary>
		/// Обработка 1.
		/// </summary>
		Processing1 = 1,
		/// <summary>
		/// Обработка 2.
		/// </summary>
		Processing2 = 2,
		/// <summary>
		/// Обработка 3.
		/// </summary>
		Processing3 = 3,
		/// <summary>
		/// Обработка 4.
		/// </summary>
		Processing4 = 4,
		/// <summary>
		/// Обработано.
		/// </summary>
		Processed = 5,
		/// <summary>
		/// Подано.
		/// </summary>
		Served = 6,
	}
}
