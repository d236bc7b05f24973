using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.View;

namespace Brarovo.Front.Api.V4.Data.Organization.Sections
{
	/// <summary>
	/// Зал или кухня.
	/// </summary>
	public interface IRestaurantSection : ISerializable, IEntity
	{
		/// <summary>
		/// Название секции.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Состав (столики/кухни).
		/// </summary>
		List<ITable> Tables { get; }

		/// <summary>
		/// Группы комментариев для позиций заказа включены (зал).
		/// </summary>
		bool OrderItemCommentsEnabled { get; }

		/// <summary>
		/// Группировка позиций включена (зал).
		/// </summary>
		bool OrderItemsGroupingEnabled { get; }

		/// <summary>
		/// Курсовая кухня включена.
		/// </summary>
		bool KitchenCoursesEnabled { get; }

		/// <summary>
		/// Тип заказа по умолчанию.
		/// </summary>
		IOrderType DefaultOrderType { get; }
	}
}
