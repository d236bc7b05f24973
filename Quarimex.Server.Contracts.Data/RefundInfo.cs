using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data
{
	/// <summary>
	/// Информация для возврата средств.
	/// </summary>
	[DataContract(Name = "refundInfo")]
	public sealed class RefundInfo
	{
		/// <summary>
		/// Возвраты на кошельки.
		/// </summary>
		[DataMember(Name = "walletRefunds")]
		public WalletRefund[] WalletRefunds { get; set; }
	}
}
