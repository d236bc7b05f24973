using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands;

namespace Quarimex.Server.Contracts.Data.Synchronize.MainToPos
{
	/// <summary>
	/// Команды, отправленные главным сервером в очередь сессии POS.
	/// </summary>
	[DataContract(Name = "commandsRequest")]
	public class CommandsRequest
	{
		[DataMember(Name = "commands", IsRequired = true)]
		public ServerCommand[] Commands { get; set; }
	}
}
