using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция записи гостя в категорию.
	/// </summary>
	[DataContract]
	public class SetGuestCategoryTransaction : Transaction
	{
		/// <summary>
		/// Идентификатор категории, в которую записывается гость.
		/// </summary>
		[DataMember(Name = "guestCategoryId")]
		public Guid GuestCategoryId { get; set; }
		
		/// <summary>
		/// The parameter name differs from the property but holds the same value.
		/// </summary>
		public SetGuestCategoryTransaction(Guid id, Guid categoryId, DateTimeOffset createdOn) : base(id, createdOn)
		{
			GuestCategoryId = categoryId;
		}
	}
}
