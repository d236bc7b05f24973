using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Group modifier offered for a dish, with its child options and allowed total amount.
	/// </summary>
	public interface IFixedGroupModifier : ISerializable
	{
		/// <summary>
		/// Ссылка на заказанный составной модификатор.
		/// </summary>
		IProductGroup ProductGroup { get; }

		/// <summary>
		/// Модификаторы этого группового модификатора.
		/// </summary>
		List<IFixedChildModifier> Items { get; }

		/// <summary>
		/// Минимально допустимое количество.
		/// </summary>
		int MinimumAmount { get; }

		/// <summary>
		/// Максимально допустимое количество.
		/// </summary>
		int MaximumAmount { get; }
	}
}
