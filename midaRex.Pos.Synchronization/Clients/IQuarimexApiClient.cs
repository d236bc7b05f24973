/*
 * Contract for requests to the main server: two request-reply calls with typed responses, a
 * one-way reply to server commands, and a write-only password.
 */
using Quarimex.Server.Contracts.Versioning;

namespace midaRex.Pos.Synchronization.Clients
{
	public interface IQuarimexApiClient
	{
		Quarimex.Server.Contracts.Data.Synchronize.UniformSynchronizeResponse Synchronize(Quarimex.Server.Contracts.Data.Synchronize.UniformSynchronizeRequest request);
		Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.ServerCommandsResponse GetServerCommands(Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.ServerCommandsRequest request);
		void SendCommandsResponse(Quarimex.Server.Contracts.Data.Synchronize.PosToMain.CommandsResponse response, string queueName, System.Guid correlationId);

		/// <summary>
		/// Write-only, so the password can be replaced after construction but never read back here.
		/// </summary>
		string Password { set; }
	}
}
