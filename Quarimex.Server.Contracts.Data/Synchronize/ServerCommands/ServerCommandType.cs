/*
 * Members are matched by name in ServerCommand.Type, so renaming one changes the text sent.
 */
namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands
{
	/// <summary>
	/// Тип команды главного сервера.
	/// </summary>
	public enum ServerCommandType
	{
		StopSynchronization,
		RecreateDb,
		RecreatePosId,
		UploadLogs,
		ConfigureSentry,
		UpdateVersion,
		UploadDatabase,
		ResetExchangeRevisions,
		PosSettings
	}
}
