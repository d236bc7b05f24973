using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Подарочный сертификат.
	/// </summary>
	[DataContract]
	public class Certificate
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "series")]
		public string Series { get; set; }

		[DataMember(Name = "number")]
		public string Number { get; set; }

		[DataMember(Name = "type")]
		public CertificateType Type { get; set; }

		[DataMember(Name = "status")]
		public CertificateStatus Status { get; set; }

		[DataMember(Name = "issueDate")]
		public DateTimeOffset IssueDate { get; set; }

		[DataMember(Name = "nominal")]
		public decimal Nominal { get; set; }

		[DataMember(Name = "balance")]
		public decimal Balance { get; set; }

		[DataMember(Name = "lifeTimeDays")]
		public int LifeTimeDays { get; set; }

		[DataMember(Name = "activationDate")]
		public DateTimeOffset? ActivationDate { get; set; }

		[DataMember(Name = "blockDate")]
		public DateTimeOffset? BlockDate { get; set; }

		[DataMember(Name = "blockReason")]
		public string BlockReason { get; set; }

		/// <summary>
		/// Идентификатор владельца на главном сервере; null, если владельца нет.
		/// </summary>
		[DataMember(Name = "guestId")]
		public Guid? GuestId { get; set; }

		[DataMember(Name = "isDeleted")]
		public bool IsDeleted { get; set; }
	}

	/// <summary>
	/// Тип сертификата; те же значения, что на POS.
	/// </summary>
	public enum CertificateType
	{
		SingleUse,
		MultipleUse
	}

	/// <summary>
	/// Статус сертификата; те же значения, что на POS.
	/// </summary>
	public enum CertificateStatus
	{
		Inactive,
		Activated,
		Blocked
	}
}
