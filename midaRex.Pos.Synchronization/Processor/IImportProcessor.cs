/*
 * Handles a UniformSynchronizeResponse received from the main server.
 */
namespace midaRex.Pos.Synchronization.Processor
{
	public interface IImportProcessor
	{
		void ProcessResponse(Quarimex.Server.Contracts.Data.Synchronize.UniformSynchronizeResponse response);
	}
}
