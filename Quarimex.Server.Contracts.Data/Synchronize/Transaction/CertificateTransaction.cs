using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.Operational;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Содержит информацию о транзакции, осуществляемой с сертификатом.
	/// </summary>
	[DataContract]
	public abstract class CertificateTransaction : LightweightTransaction, IPosGuestLinkedEntity
	{
		/// <summary>
		/// Order and guest ids are left null; they are set after construction when known.
		/// </summary>
		protected CertificateTransaction(Guid id, DateTimeOffset createdOn, Guid certificateId)
			: base(id, createdOn)
		{
			CertificateId = certificateId;
		}

		/// <summary>
		/// Идентификатор сертификата
		/// </summary>
		[DataMember(Name = "certificateId")]
		public Guid CertificateId { get; set; }

		/// <summary>
		/// Идентификатор заказа.
		/// </summary>
		[DataMember(Name = "orderId")]
		public Guid? OrderId { get; set; }

		/// <summary>
		/// Идентификатор владельца сертфиката на главном сервере.
		/// </summary>
		[DataMember(Name = "guestId")]
		public Guid? MainServerGuestId { get; set; }


		/// <summary>
		/// Идентификатор владельца сертфиката на POS.
		/// </summary>
		[DataMember(Name = "posGuestId")]
		public Guid? PosGuestId { get; set; }
	}
}
