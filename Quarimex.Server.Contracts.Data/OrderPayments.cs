using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data
{
	/// <summary>
	/// Содержит информацию об оплате заказа кошельками.
	/// </summary>
	[DataContract(Name = "orderPayments")]
	public sealed class OrderPayments
	{
		/// <summary>
		/// Идентификатор заказа.
		/// </summary>
		[DataMember(Name = "orderId")]
		public Guid OrderId { get; set; }
		
		/// <summary>
		/// Оплаты кошельками.
		/// </summary>
		[DataMember(Name = "payments")]
		public WalletPayment[] Payments { get; set; }
	}
}
