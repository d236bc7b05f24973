using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data
{
	/// <summary>
	/// сумма кошельков для бонусов.
	/// </summary>
	[DataContract(Name = "walletSumForBonus")]
	public sealed class WalletSumForBonus
	{

		/// <summary>
		/// Сумма кошелькав.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal Sum { get; set; }

		/// <summary>
		/// Log text only; Sum is formatted with the current culture's decimal separator.
		/// </summary>
		public override string ToString()
		{
			return string.Format("Sum:{0}", Sum);
		}
	}
}
