using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Запрос синхронизации настроек.
	/// </summary>
	[DataContract]
	public class SynchronizeSettingsRequest
	{
	}
}
