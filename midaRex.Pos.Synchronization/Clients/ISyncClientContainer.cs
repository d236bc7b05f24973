/*
 * Supplies the client used for requests to the main server.
 */
namespace midaRex.Pos.Synchronization.Clients
{
	public interface ISyncClientContainer
	{
		IQuarimexApiClient GetApiAsyncClient();
	}
}
