using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.PreliminaryOrders
{
	/// <summary>
	/// Позиция предварительного заказа
	/// </summary>
	public interface IPreliminaryOrderItemProduct : ISerializable
	{
		/// <summary>
		/// Блюдо
		/// </summary>
		IProduct Dish { get; }

		/// <summary>
		/// Количество
		/// </summary>
		decimal Amount { get; }

		/// <summary>
		/// Модификаторы
		/// </summary>
		List<IPreliminaryOrderItemModifier> Modifiers { get; }
	}
}
