using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.PreliminaryOrders
{
	/// <summary>
	/// Модификатор позиции предварительного заказа
	/// </summary>
	public interface IPreliminaryOrderItemModifier : ISerializable
	{
		/// <summary>
		/// Блюдо
		/// </summary>
		IProduct Dish { get; }

		/// <summary>
		/// Количество
		/// </summary>
		int Amount { get; }

		/// <summary>
		/// Является ли модификатор дочерним
		/// </summary>
		bool IsChildModifier { get; }
	}
}
