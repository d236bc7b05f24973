using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Настройки организации.
	/// </summary>
	[DataContract]
	public class OrganizationSettings
	{
		[DataMember(Name = "name")]
		public string Name { get; set; }

		[DataMember(Name = "cultureName")]
		public string CultureName { get; set; }

		[DataMember(Name = "currencyIsoName")]
		public string CurrencyIsoName { get; set; }

		[DataMember(Name = "guestsCheckinMode")]
		public GuestsCheckinMode GuestsCheckinMode { get; set; }
	}

	/// <summary>
	/// Способы поиска гостя; те же биты, что на POS.
	/// </summary>
	public enum GuestsCheckinMode : byte
	{
		None = 0,
		Card = 1,
		Phone = 1 << 1,
		FindFaceId = 1 << 2,
		IncludeDeleted = 1 << 3
	}
}
