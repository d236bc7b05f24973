using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands
{
	/// <summary>
	/// Команда главного сервера.
	/// </summary>
	[DataContract(Name = "serverCommand")]
	[KnownType(typeof(UploadLogsParameters))]
	[KnownType(typeof(ConfigureSentryParameters))]
	[KnownType(typeof(UpdateVersionParameters))]
	[KnownType(typeof(UploadDatabaseParameters))]
	[KnownType(typeof(ResetExchangeStateParameters))]
	[KnownType(typeof(PosSettingsParameters))]
	public class ServerCommand
	{
		/// <summary>
		/// Имя значения ServerCommandType; строка, чтобы неизвестный POS тип команды можно было пропустить.
		/// </summary>
		[DataMember(Name = "type", IsRequired = true)]
		public string Type { get; set; }

		[DataMember(Name = "message")]
		public string Message { get; set; }

		/// <summary>
		/// Ревизия команды.
		/// </summary>
		[DataMember(Name = "revision")]
		public long? Revision { get; set; }

		/// <summary>
		/// Параметры команды: класс из Parameters по типу команды, у команд без параметров null.
		/// </summary>
		[DataMember(Name = "commandParameters")]
		public object CommandParameters { get; set; }
	}
}
