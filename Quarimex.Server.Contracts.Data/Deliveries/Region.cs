/*
 * Serializable region holding an id and a name, with no deletion flag unlike City; ToString
 * returns Name unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Deliveries
{
	/// <summary>
	/// Регион
	/// </summary>
	[DataContract(Name = "region")]
	public sealed class Region
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "name", IsRequired = true)]
		public string Name { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
