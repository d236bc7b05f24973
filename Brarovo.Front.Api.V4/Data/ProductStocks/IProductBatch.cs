using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.ProductStocks
{
	/// <summary>
	/// Информация о партии для хранения продуктов на кухне
	/// </summary>
	public interface IProductBatch : ISerializable
	{
		/// <summary>
		/// Время приготовления партии
		/// </summary>
		System.DateTime CookingTime { get; }

		/// <summary>
		/// Количество
		/// </summary>
		decimal Amount { get; }
	}
}
