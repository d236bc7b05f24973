using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Встроенная дисконтная карта.
	/// </summary>
	public interface IDiscountCard : ISerializable, IEntity
	{
		/// <summary>
		/// Тип скидки.
		/// </summary>
		IDiscountType DiscountType { get; }

		/// <summary>
		/// Номер карты.
		/// </summary>
		string CardNumber { get; }
	}
}
