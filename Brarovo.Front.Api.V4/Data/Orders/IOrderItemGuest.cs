using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Гость.
	/// </summary>
	public interface IOrderItemGuest : ISerializable, IEntity
	{
		/// <summary>
		/// Заказ.
		/// </summary>
		IOrder Order { get; }

		/// <summary>
		/// Имя гостя.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Ранг гостя (порядок, в котором были созданы гости).
		/// </summary>
		/// <remarks>
		/// Значение от 0 и больше.
		/// </remarks>
		int Rank { get; }
	}
}
