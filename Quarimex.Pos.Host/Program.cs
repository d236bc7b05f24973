using System;
using System.Threading;

namespace Quarimex.Pos.Host
{
	/// <summary>
	/// Runs the service in the console until Ctrl+C or the end of the input, then stops it.
	/// </summary>
	internal static class Program
	{
		private static void Main()
		{
			var service = new QuarimexService();
			var stopRequested = new ManualResetEventSlim();
			Console.CancelKeyPress += (sender, e) =>
			{
				e.Cancel = true;
				stopRequested.Set();
			};
			new Thread(() =>
			{
				while (Console.In.ReadLine() != null)
				{
				}
				stopRequested.Set();
			}) { IsBackground = true }.Start();
			service.Start();
			stopRequested.Wait();
			service.Stop();
		}
	}
}
