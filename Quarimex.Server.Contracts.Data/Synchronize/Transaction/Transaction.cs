using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.Operational;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Общий класс для POS-транзакций.
	/// </summary>
	[DataContract]
	public abstract class Transaction : LightweightTransaction, IPosGuestLinkedEntity
	{
		/// <summary>
		/// All fields besides id and time start null and are set after construction.
		/// </summary>
		protected Transaction(Guid id, DateTimeOffset createdOn) : base(id, createdOn)
		{
			
		}

		/// <summary>
		/// Идентификатор заказа.
		/// </summary>
		[DataMember(Name = "orderId")]
		public Guid? OrderId { get; set; }

		/// <summary>
		/// Null or empty is not checked here.
		/// </summary>
		[DataMember(Name = "loyaltyProgramCode")]
		public string LoyaltyProgramCode { get; set; }

		/// <summary>
		/// Описание операции.
		/// </summary>
		[DataMember(Name = "description")]
		public string Description { get; set; }

		/// <summary>
		/// Источник.
		/// </summary>
		[DataMember(Name = "source")]
		public string Source { get; set; }

		/// <summary>
		/// Идентификатор гостя на главном сервере.
		/// </summary>
		[DataMember(Name = "guestId")]
		public Guid? MainServerGuestId { get; set; }

		/// <summary>
		/// Идентификатор гостя на POS.
		/// </summary>
		[DataMember(Name = "posGuestId")]
		public Guid? PosGuestId { get; set; }

		/// <summary>
		/// Идентификатор маркетинговой кампании.
		/// </summary>
		[DataMember(Name = "marketingCampaignId")]
		public virtual Guid? MarketingCampaignId { get; set; }
	}
}
