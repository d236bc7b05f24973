using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция удаления гостя из категории.
	/// </summary>
	[DataContract]
	public class RemoveGuestCategoryTransaction : Transaction
	{
		/// <summary>
		/// No guest id is set here; set it after construction.
		/// </summary>
		public RemoveGuestCategoryTransaction(Guid id, Guid guestCategoryId, DateTimeOffset createdOn) : base(id, createdOn)
		{
			GuestCategoryId = guestCategoryId;
		}

		/// <summary>
		/// Идентификатор категории, из которой удаляется гость.
		/// </summary>
		[DataMember(Name = "guestCategoryId")]
		public Guid GuestCategoryId { get; set; }
	}
}
