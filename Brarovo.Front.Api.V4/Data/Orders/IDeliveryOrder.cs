using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Доставочный заказ.
	/// </summary>
	public interface IDeliveryOrder : ISerializable, IOrder
	{
	}
}
