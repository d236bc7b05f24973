/*
 * Certificate payment carrying a sum and the prior balance; createdOn comes last here but second
 * in the base call, so mind the order.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция оплаты с сертификата.
	/// </summary>
	[DataContract]
	public class PayFromCertificateTransaction : MoneyCertificateTransaction
	{
		public PayFromCertificateTransaction(Guid id, Guid certificateId, decimal sum, decimal? balanceBefore, DateTimeOffset createdOn)
			: base(id, createdOn, certificateId, sum, balanceBefore)
		{
		}
	}
}
