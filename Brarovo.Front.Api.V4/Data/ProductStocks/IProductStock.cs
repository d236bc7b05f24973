using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;

namespace Brarovo.Front.Api.V4.Data.ProductStocks
{
	/// <summary>
	/// Продукт в хранилище на кухне
	/// </summary>
	public interface IProductStock : ISerializable
	{
		/// <summary>
		/// Продукт
		/// </summary>
		IProduct Product { get; }

		/// <summary>
		/// Партии
		/// </summary>
		List<IProductBatch> Batches { get; }

		/// <summary>
		/// Долг по готовке
		/// </summary>
		decimal CookDebt { get; }
	}
}
