using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Запрос синхронизации настроек.
	/// </summary>
	[DataContract]
	public class SynchronizeSettingsRequest
	{
		/// <summary>
		/// Ревизия настроек, известная POS (-1, если никакой).
		/// </summary>
		[DataMember(Name = "knownRevision", IsRequired = true)]
		public long KnownRevision { get; set; }
	}
}
