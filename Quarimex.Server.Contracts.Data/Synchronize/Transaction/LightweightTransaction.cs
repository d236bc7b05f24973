/*
 * Root of the transaction hierarchy: holds an id and a creation time, and declares the derived
 * types the data contract serializer may meet when a member is typed as this class or a subclass.
 * A new concrete subclass sent through a base-typed member needs its own KnownType entry, or
 * serialization fails.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Содержит информацию о транзакции.
	/// </summary>
	[DataContract]
	[KnownType(typeof(ChangeCounterValueTransaction))]
	[KnownType(typeof(AbortOrderTransaction))]
	[KnownType(typeof(CancelPayFromWalletTransaction))]
	[KnownType(typeof(CancelPayFromCertificateTransaction))]
	[KnownType(typeof(CancelRefillWalletFromOrderTransaction))]
	[KnownType(typeof(CloseOrderTransaction))]
	[KnownType(typeof(DiscountSumTransaction))]
	[KnownType(typeof(PayFromWalletTransaction))]
	[KnownType(typeof(PayFromCertificateTransaction))]
	[KnownType(typeof(RefillWalletFromOrderTransaction))]
	[KnownType(typeof(RefundTransaction))]
	[KnownType(typeof(RemoveGuestCategoryTransaction))]
	[KnownType(typeof(ResetOrderTransaction))]
	[KnownType(typeof(SetGuestCategoryTransaction))]
	[KnownType(typeof(CertificateActivationTransaction))]
	[KnownType(typeof(CouponActivationTransaction))]
	[KnownType(typeof(SendSmsTransaction))]
	[KnownType(typeof(CouponDeactivationTransaction))]
	public abstract class LightweightTransaction
	{
		/// <summary>
		/// Id and CreatedOn have private setters, so only this constructor or deserialization sets
		/// them; subclasses pass both up.
		/// </summary>
		protected LightweightTransaction(Guid id, DateTimeOffset createdOn)
		{
			Id = id;
			CreatedOn = createdOn;
		}

		/// <summary>
		/// Идентификатор.
		/// </summary>
		[DataMember(Name = "id")]
		public Guid Id { get; private set; }

		/// <summary>
		/// Время создания транзакции.
		/// </summary>
		[DataMember(Name = "createdOn")]
		public DateTimeOffset CreatedOn { get; private set; }
	}
}
