using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Ответ синхронизации настроек.
	/// </summary>
	[DataContract]
	public class SynchronizeSettingsResponse
	{
		/// <summary>
		/// Ревизия отправленных настроек; null, если они не изменились.
		/// </summary>
		[DataMember(Name = "maxRevision")]
		public long? MaxRevision { get; set; }

		/// <summary>
		/// Настройки организации; null, если они не изменились.
		/// </summary>
		[DataMember(Name = "organizationSettings")]
		public OrganizationSettings OrganizationSettings { get; set; }

		[DataMember(Name = "programs")]
		public Program[] Programs { get; set; }
	}
}
