using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Одиночный модификатор, доступный для блюда заказа.
	/// </summary>
	public interface IFixedSimpleModifier : ISerializable, ISimpleModifierBase
	{
	}
}
