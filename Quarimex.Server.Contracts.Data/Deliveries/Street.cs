using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Deliveries
{
	/// <summary>
	/// Улица
	/// </summary>
	[DataContract(Name = "street")]
	public sealed class Street
	{
		/// <summary>
		/// For deserialization only; callers outside must supply a city and a name.
		/// </summary>
		Street() {}

		/// <summary>
		/// Id is left as Guid.Empty and Deleted as false; the city reference is kept as given,
		/// including null.
		/// </summary>
		public Street(City city, string name)
		{
			City = city;
			Name = name;
		}

		/// <summary>
		/// Идентификатор улицы
		/// </summary>
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Город
		/// </summary>
		[DataMember(Name = "city", IsRequired = true)]
		public City City { get; set; }

		/// <summary>
		/// Название улицы
		/// </summary>
		[DataMember(Name = "name", IsRequired = true)]
		public string Name { get; set; }

		/// <summary>
		/// Отметка удаления
		/// </summary>
		[DataMember(Name = "deleted", IsRequired = true)]
		public bool Deleted { get; set; }

		/// <summary>
		/// Shows only the street name, not the city, so two streets with the same name in different
		/// cities print identically.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
