/*
 * Certificate entity with series, number, nominal, remaining balance, a status and issue,
 * activation and block dates. It is deleted logically through IsDeleted and WhenDeleted. The
 * public constructor sets every argument it gets and leaves ActivationDate, the block data and
 * GuestId null. The computed flags combine status, balance, deletion and expiry into CanBeUsed.
 */
using System;
using braratroNet.Common;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO.Certificate
{
	public class Certificate: BaseEntity, ILogicallyDeletable
	{
		protected Certificate()
		{
		}

		public Certificate(Guid id, string series, string number, CertificateType type, CertificateStatus status,
			DateTimeOffset issueDate, decimal nominal, decimal balance, int lifeTimeDays)
		{
			Id = id;
			Series = series;
			Number = number;
			Nominal = nominal;
			Balance = balance;
			LifeTimeDays = lifeTimeDays;
			CertificateType = type;
			Status = status;
			IssueDate = issueDate;
		}

		public virtual CertificateType CertificateType { get; protected set; }

		public virtual CertificateStatus Status { get; set; }
		
		public virtual string Series { get; protected set; }

		public virtual string Number { get; protected set; }

		public virtual decimal Nominal { get; protected set; }

		public virtual decimal Balance { get; set; }

		public virtual int LifeTimeDays { get; set; }

		public virtual DateTimeOffset IssueDate { get; protected set; }

		public virtual DateTimeOffset? ActivationDate { get; set; }

		public virtual DateTimeOffset? BlockDate { get; set; }

		public virtual string BlockReason { get; set; }

		public virtual Guid? GuestId { get; set; }

		#region ILogicallyDeletable impl

		public virtual bool IsDeleted { get; set; }

		public virtual DateTime? WhenDeleted { get; set; }
		#endregion

		public virtual bool IsActivated => Status == CertificateStatus.Activated;

		public virtual bool IsInactive => Status == CertificateStatus.Inactive;

		public virtual bool IsBlocked => Status == CertificateStatus.Blocked;

		/// <summary>
		/// Without an ActivationDate the lifted comparison with null is false, so an unactivated
		/// certificate is never expired. For example, activated on day 0 with LifeTimeDays 30, it
		/// expires after day 30.
		/// </summary>
		public virtual bool IsExpired => (ActivationDate?.AddDays(LifeTimeDays)) < SystemTime.NowOffset;

		/// <summary>
		/// Balance must be strictly positive, so a fully spent certificate is unusable even while
		/// Activated.
		/// </summary>
		public virtual bool CanBeUsed => IsActivated && !IsBlocked && !IsDeleted && Balance > 0 && !IsExpired;

		public override string ToString()
		{
			return $"Id:{Id}, Number:{Number}";
		}
	}
}
