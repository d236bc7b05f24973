using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Тип процента скидки/наценки.
	/// </summary>
	public interface IDiscountType : ISerializable, IEntity
	{
		/// <summary>
		/// Название.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Удален.
		/// </summary>
		bool Deleted { get; }

		/// <summary>
		/// Доступен.
		/// </summary>
		bool IsActive { get; }

		/// <summary>
		/// Можно вручную активировать.
		/// </summary>
		bool CanApplyManually { get; }

		/// <summary>
		/// Можно применить при указании номера карты.
		/// </summary>
		bool CanApplyByCardNumber { get; }

		/// <summary>
		/// Имеется ввиду то что при применении ввременно доступна клавиатура , при этом процент равен сумме.
		/// </summary>
		bool DiscountByFlexibleSum { get; }

		/// <summary>
		/// Применима по встроенной дисконтной карте.
		/// </summary>
		bool CanApplyByDiscountCard { get; }

		/// <summary>
		/// Можно применить, выбрав блюда заказа
		/// </summary>
		bool CanApplySelectively { get; }
	}
}
