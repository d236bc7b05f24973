/*
 * Records the cancellation of a certificate payment, adding the id of the cancelled transaction to
 * the certificate money fields.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция отмены оплаты с сертификата.
	/// </summary>
	[DataContract]
	public class CancelPayFromCertificateTransaction : MoneyCertificateTransaction
	{
		/// <summary>
		/// Arguments are reordered for the base call; parentTransactionId and certificateId are
		/// both Guid, so swapping them at a call site still compiles.
		/// </summary>
		public CancelPayFromCertificateTransaction(Guid id, Guid parentTransactionId, Guid certificateId,
		                                           decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, createdOn, certificateId, sum, balanceBefore)
		{
			ParentTransactionId = parentTransactionId;
		}

		/// <summary>
		/// Идентификатор отменяемой транзакции.
		/// </summary>
		[DataMember(Name = "parentTransactionId")]
		public Guid ParentTransactionId { get; set; }
	}
}
