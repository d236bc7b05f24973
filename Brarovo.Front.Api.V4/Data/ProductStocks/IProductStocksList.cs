using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.ProductStocks
{
	/// <summary>
	/// Список продуктов в хранилище на кухне
	/// </summary>
	public interface IProductStocksList : ISerializable, IEntity
	{
		/// <summary>
		/// Список продуктов в хранилище
		/// </summary>
		List<IProductStock> Stocks { get; }
	}
}
