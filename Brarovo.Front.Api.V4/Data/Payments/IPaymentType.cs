using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Orders;

namespace Brarovo.Front.Api.V4.Data.Payments
{
	/// <summary>
	/// Тип оплат.
	/// </summary>
	public interface IPaymentType : ISerializable, IEntity
	{
		/// <summary>
		/// Название.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Можно комбинировать с другими видами оплат.
		/// </summary>
		bool IsCombinable { get; }

		/// <summary>
		/// Наличные.
		/// </summary>
		bool IsCash { get; }

		/// <summary>
		/// Активно.
		/// </summary>
		bool IsEnabled { get; }

		/// <summary>
		/// Возможность выводить на экран сдачу.
		/// </summary>
		bool CanDisplayChange { get; }

		/// <summary>
		/// Тип скидки, связанной с оплатой.
		/// </summary>
		IDiscountType DiscountType { get; }

		/// <summary>
		/// Можно обработать во внешней системе.
		/// </summary>
		bool CanBeExternalProcessed { get; }
	}
}
