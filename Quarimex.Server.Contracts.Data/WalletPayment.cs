using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data
{
	/// <summary>
	/// Платёж кошельком.
	/// </summary>
	[DataContract(Name = "walletPayment")]
	public sealed class WalletPayment
	{
		/// <summary>
		/// Used only by the serializer; DataContractSerializer does not call constructors, so this
		/// exists for other serializers that need a parameterless one.
		/// </summary>
		WalletPayment()
		{}

		/// <summary>
		/// No check is made on the sum: zero or negative values pass through unchanged.
		/// </summary>
		public WalletPayment(Guid walletId, decimal sum)
		{
			WalletId = walletId;
			Sum = sum;
		}

		/// <summary>
		/// Идентификатор кошелька.
		/// </summary>
		[DataMember(Name = "walletId")]
		public Guid WalletId { get; set; }

		/// <summary>
		/// Сумма для списания.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal Sum { get; set; }

		public override string ToString()
		{
			// Used for logging; decimal formatting follows the current culture.
			return string.Format("WalletId:{0} Sum:{1}", WalletId, Sum);
		}
	}
}
