using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Модификатор товара (комбинированного блюда).
	/// </summary>
	public interface IOrderItemModifier : ISerializable, IEntity
	{
		/// <summary>
		/// Модифицируемый продукт.
		/// </summary>
		IOrderItemProduct OrderItemProduct { get; }

		/// <summary>
		/// Используемый продукт.
		/// </summary>
		IProduct Product { get; }

		/// <summary>
		/// Группа продуктов, содержащих продукт.
		/// </summary>
		IProductGroup ProductGroup { get; }

		/// <summary>
		/// Количество.
		/// </summary>
		decimal Amount { get; }

		/// <summary>
		/// Цена.
		/// </summary>
		decimal Price { get; }
		
		/// <summary>
		/// Себестоимость.
		/// </summary>
		decimal Cost { get; }

		/// <summary>
		/// Сумма с учётом количества.
		/// </summary>
		decimal ResultSum { get; }

		/// <summary>
		/// Модификатор удалён.
		/// </summary>
		bool Deleted { get; }

		/// <summary>
		/// Причина удаления.
		/// </summary>
		IDeletionMethod DeletionMethod { get; }

		/// <summary>
		/// Индикатор независимости количества элемента:
		/// false - количество модификатора автоматически складывается с количеством продукта-родителя
		/// true - количество модификатора не зависит от количества продукта-родителя.
		/// </summary>
		bool AmountIndependentOfParentAmount { get; }
	}
}
