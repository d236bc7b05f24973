using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Дочерний модификатор группового модификатора, доступного для блюда заказа.
	/// </summary>
	public interface IFixedChildModifier : ISerializable, IChildModifierBase
	{
	}
}
