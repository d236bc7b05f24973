using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Ответ синхронизации настроек.
	/// </summary>
	[DataContract]
	public class SynchronizeSettingsResponse
	{
	}
}
