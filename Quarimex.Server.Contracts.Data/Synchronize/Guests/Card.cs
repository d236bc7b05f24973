using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Карта гостя; Id - тот же на главном сервере и на POS.
	/// </summary>
	[DataContract]
	public class Card
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Идентификатор владельца на главном сервере.
		/// </summary>
		[DataMember(Name = "guestId", IsRequired = true)]
		public Guid GuestId { get; set; }

		[DataMember(Name = "track")]
		public string Track { get; set; }

		[DataMember(Name = "number")]
		public string Number { get; set; }

		[DataMember(Name = "isDeleted")]
		public bool IsDeleted { get; set; }
	}
}
