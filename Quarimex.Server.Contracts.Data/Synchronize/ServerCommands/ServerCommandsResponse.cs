/*
 * The main server's answer to a command request: the commands to run and how the POS may exchange
 * data over HTTP. Only commands is required on the wire.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands
{
	/// <summary>
	/// Ответ на запрос команд: команды и настройки обмена POS.
	/// </summary>
	[DataContract(Name = "serverCommandsResponse")]
	public class ServerCommandsResponse
	{
		[DataMember(Name = "commands", IsRequired = true)]
		public ServerCommand[] Commands { get; set; }

		[DataMember(Name = "isLastVersion")]
		public bool IsLastVersion { get; set; }

		[DataMember(Name = "isHttpSyncPermitted")]
		public bool IsHttpSyncPermitted { get; set; }

		[DataMember(Name = "bizDomainToSync")]
		public string BizDomainToSync { get; set; }

		[DataMember(Name = "bizPortToSync")]
		public int BizPortToSync { get; set; }
	}
}
