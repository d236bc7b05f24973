using System.Threading;
using System.Threading.Tasks;

namespace braratroNet.Common
{
	/// <summary>
	/// A service whose start runs in the background and can be cancelled by a stop that comes
	/// during it: Stop cancels CancellationToken, waits for StartServices to return, then calls
	/// StopServices.
	/// </summary>
	public abstract class ServiceWithStartCancellation
	{
		private Task startTask = Task.CompletedTask;

		public string ServiceName { get; protected set; }

		protected CancellationTokenSource CancellationToken { get; } = new CancellationTokenSource();

		public Task Start()
		{
			return startTask = Task.Run(() => StartServices());
		}

		public void Stop()
		{
			CancellationToken.Cancel();
			startTask.Wait();
			StopServices();
		}

		protected abstract void StartServices();

		protected abstract void StopServices();
	}
}
