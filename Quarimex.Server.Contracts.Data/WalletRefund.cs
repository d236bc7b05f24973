using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data
{
	/// <summary>
	/// Возврат на кошелёк.
	/// </summary>
	[DataContract(Name = "walletRefund")]
	public sealed class WalletRefund
	{
		/// <summary>
		/// Идентификатор кошелька.
		/// </summary>
		[DataMember(Name = "walletId")]
		public Guid WalletId { get; set; }

		/// <summary>
		/// Сумма возврата.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal Sum { get; set; }

		/// <summary>
		/// Used for logging; the format matches WalletPayment so payments and refunds read alike.
		/// </summary>
		public override string ToString()
		{
			return string.Format("WalletId:{0} Sum:{1}", WalletId, Sum);
		}
	}
}
