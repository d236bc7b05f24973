using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Data.Screens
{
	/// <summary>
	/// Окно с заказом.
	/// </summary>
	public interface IScreenWithOrder : ISerializable, IScreen
	{
		/// <summary>
		/// Заказ.
		/// </summary>
		IOrder Order { get; }
	}
}
