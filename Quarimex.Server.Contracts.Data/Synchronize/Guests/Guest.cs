/*
 * Guest profile sent by the main server in a batch response. Only Id is required, so omitted
 * members arrive as null strings and a false IsDeleted.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Профиль гостя; Id - идентификатор на главном сервере.
	/// </summary>
	[DataContract]
	public class Guest
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "name")]
		public string Name { get; set; }

		[DataMember(Name = "lastName")]
		public string LastName { get; set; }

		[DataMember(Name = "phone")]
		public string Phone { get; set; }

		[DataMember(Name = "email")]
		public string Email { get; set; }

		[DataMember(Name = "isDeleted")]
		public bool IsDeleted { get; set; }
	}
}
