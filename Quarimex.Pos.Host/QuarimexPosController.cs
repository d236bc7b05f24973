using midaRex.Pos.Synchronization.Services;
using Quarimex.Pos.Domain;

namespace Quarimex.Pos.Host
{
	/// <summary>
	/// The order side of the service, as far as the configuration and guests services use it.
	/// </summary>
	public class QuarimexPosController
	{
		private readonly UniformSynchronizeService synchronizeService;

		public QuarimexPosController(UniformSynchronizeService synchronizeService)
		{
			this.synchronizeService = synchronizeService;
		}

		public void Synchronize()
		{
			synchronizeService.Synchronize();
		}

		public void ResetCaches()
		{
			Repositories.Factory.ResetCachingRepositories();
		}
	}
}
