using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция, совершаемая с сертификатом.
	/// </summary>
	[DataContract]
	public abstract class MoneyCertificateTransaction : CertificateTransaction
	{
		/// <summary>
		/// Balance before may be null when the point of sale did not know it.
		/// </summary>
		protected MoneyCertificateTransaction(Guid id, DateTimeOffset createdOn, Guid certificateId, decimal sum, decimal? balanceBefore)
			: base(id, createdOn, certificateId)
		{
			Sum = sum;
			BalanceBefore = balanceBefore;
		}

		/// <summary>
		/// Сумма.
		/// </summary>
		[DataMember(Name = "sum")]
		public decimal Sum { get; set; }

		/// <summary>
		/// Баланс сертификата до начала транзакции,
		/// </summary>
		[DataMember(Name = "balanceBefore")]
		public decimal? BalanceBefore { get; set; }
	}
}
