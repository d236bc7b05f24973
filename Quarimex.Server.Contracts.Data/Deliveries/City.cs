/*
 * Serializable city record holding an id, a name and a deletion flag; ToString returns Name, which
 * may be null.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Deliveries
{
	/// <summary>
	/// Город
	/// </summary>
	[DataContract(Name = "city")]
	public sealed class City
	{
		City() {}

		/// <summary>
		/// Sets only Name; Id and Deleted keep their defaults until they are assigned.
		/// </summary>
		public City(string name)
		{
			Name = name;
		}

		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "name", IsRequired = true)]
		public string Name { get; set; }

		[DataMember(Name = "deleted", IsRequired = true)]
		public bool Deleted { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
