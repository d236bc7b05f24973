/*
 * Serializable product entity: names in several languages, nutrition values, price, type,
 * category, active flag, menu position and number. ExpirationTime is nullable, so a product may
 * carry no expiration time at all.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IProduct : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }

		string FullName { get; }

		string Description { get; }

		string ForeignName { get; }

		string DescriptionForeign { get; }

		string KitchenName { get; }

		decimal FoodValueFat { get; }

		decimal FoodValueProtein { get; }

		decimal FoodValueCarbohydrate { get; }

		decimal FoodValueCaloricity { get; }
		decimal Price { get; }

		ProductType Type { get; }

		IProductCategory Category { get; }

		bool IsActive { get; }

		int MenuIndex { get; }

		string Number { get; }

		System.TimeSpan? ExpirationTime { get; }
	}
}
