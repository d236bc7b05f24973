/*
 * Certificate transaction carrying only an id, a creation time and a certificate id; OrderId and
 * both guest ids stay null unless set afterwards.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция активации сертификата.
	/// </summary>
	[DataContract]
	public class CertificateActivationTransaction : CertificateTransaction
	{
		public CertificateActivationTransaction(Guid id, DateTimeOffset createdOn, Guid certificateId)
			: base(id, createdOn, certificateId)
		{
		}
	}
}
