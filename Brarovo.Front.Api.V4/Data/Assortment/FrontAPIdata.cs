using System;

namespace Brarovo.Front.Api.V4.Data.Assortment
{
	/// <summary>
	/// Modifier limits for a child modifier. Amounts are whole numbers, bounded by MinimumAmount
	/// and MaximumAmount.
	/// </summary>
	public interface IChildModifierBase : System.Runtime.Serialization.ISerializable
	{
		IProduct Product { get; }
		int DefaultAmount { get; }
		/// <summary>
		/// When true, the modifier may be hidden while its amount equals DefaultAmount.
		/// </summary>
		bool HideIfDefaultAmount { get; }
		int MinimumAmount { get; }
		int MaximumAmount { get; }
		/// <summary>
		/// When true, the amount does not scale with the parent product amount.
		/// </summary>
		bool AmountIndependentOfParentAmount { get; }
	}

	/// <summary>
	/// The group-level MinimumAmount and MaximumAmount bound the combined choice among Items.
	/// </summary>
	public interface IGroupModifier : System.Runtime.Serialization.ISerializable
	{
		IProductGroup ProductGroup { get; }
		System.Collections.Generic.List<IChildModifier> Items { get; }
		int MinimumAmount { get; }
		int MaximumAmount { get; }
	}

	public interface IProduct : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }

		string FullName { get; }

		string Description { get; }

		string ForeignName { get; }

		string DescriptionForeign { get; }

		string KitchenName { get; }

		decimal FoodValueFat { get; }

		decimal FoodValueProtein { get; }

		decimal FoodValueCarbohydrate { get; }

		decimal FoodValueCaloricity { get; }
		decimal Price { get; }

		ProductType Type { get; }

		IProductCategory Category { get; }

		bool IsActive { get; }

		int MenuIndex { get; }

		string Number { get; }

		System.TimeSpan? ExpirationTime { get; }
	}
	public interface IProductCategory : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }
	}

	public interface IProductGroup : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }

		int MenuIndex { get; }
	}
	public interface IQuickMenuPage : System.Runtime.Serialization.ISerializable
	{
		string Name { get; }

		/// <summary>
		/// Two-dimensional grid of the page's cells, indexed as [row, column] or [column, row]
		/// according to the host layout.
		/// </summary>
		IQuickMenuItem[,] Items { get; }
	}
	public interface IQuickMenuProductGroupItem : System.Runtime.Serialization.ISerializable, V4.Data.Assortment.IQuickMenuItem
	{
		IProductGroup ProductGroup { get; }
	}

	public interface IQuickMenuProductItem : System.Runtime.Serialization.ISerializable, V4.Data.Assortment.IQuickMenuItem
	{
		IProduct Product { get; }
	}

	public interface ISimpleModifierBase : System.Runtime.Serialization.ISerializable
	{
		IProduct Product { get; }

		int MinimumAmount { get; }

		int MaximumAmount { get; }

		int DefaultAmount { get; }

		bool AmountIndependentOfParentAmount { get; }
	}

	/// <summary>
	/// The values are explicit, so existing numbers must stay unchanged when members are added;
	/// stored or serialized numbers depend on them.
	/// </summary>
	public enum ProductType
	{
		Goods = 0,
		Dish = 1,
		Modifier = 2,
		Service = 3,
		Rate = 4,
		Petrol = 5,
		HalfFinishedGoods = 6,
		ExternalGoods = 7
	}
}
namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// No explicit values are given, so the numeric value of each member is its position in the
	/// list. Add new members only at the end.
	/// </summary>
	public enum DeliverySmsSendingEventType
	{
		OnDeliveryStatusSetUnconfirmed,
		OnDeliveryStatusSetNew,
		OnDeliveryItemsCookingStarted,
		OnDeliveryItemsCookingCompleted,
		OnDeliveryStatusSetWaiting,
		OnDeliveryStatusSetOnWay,
		OnDeliveryStatusSetDelivered,
		OnDeliveryStatusSetClosed,
		OnDeliveryStatusSetCanceled,
		OnDeliverySumChanged
	}

	/// <summary>
	/// The numeric values follow declaration order, from Unconfirmed = 0 to Cancelled = 6.
	/// Reordering or inserting members changes the stored numbers.
	/// </summary>
	public enum DeliveryStatus
	{
		Unconfirmed,
		New,
		Waiting,
		OnWay,
		Delivered,
		Closed,
		Cancelled
	}

	public interface IAddress : System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Регион
		/// </summary>
		IRegion Region { get; }

		/// <summary>
		/// Улица
		/// </summary>
		IStreet Street { get; }

		/// <summary>
		/// Дом
		/// </summary>
		string House { get; }

		/// <summary>
		/// Строение
		/// </summary>
		string Building { get; }

		/// <summary>
		/// Квартира
		/// </summary>
		string Flat { get; }

		/// <summary>
		/// Подъезд
		/// </summary>
		string Entrance { get; }

		/// <summary>
		/// Этаж
		/// </summary>
		string Floor { get; }

		/// <summary>
		/// Домофон
		/// </summary>
		string Doorphone { get; }

		/// <summary>
		/// Уникальный идентификатор адреса в сторонней системе картографии
		/// </summary>
		string ExternalCartographyId { get; }

		/// <summary>
		/// Дополнительная информация
		/// </summary>
		string AdditionalInfo { get; }
	}

	public interface ICity : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }

		bool IsActive { get; }
	}
}
