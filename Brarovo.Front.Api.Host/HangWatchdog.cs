using System;
using System.Threading;

namespace Brarovo.Front.Api.Host
{
    /// <summary>
    /// Если хост сломался при выгрузке, принудительно выкидывает его через некоторое время.
    /// </summary>
    internal static class HangWatchdog
    {
		/// <summary>
		/// Время, в течение которого хост дожидается корректного завершения плагина,
		/// прежде чем выбить пробки.
		/// </summary>
		public static readonly TimeSpan OrphanShutdownTimeout = TimeSpan.FromSeconds(15);

		/// <summary>
		/// Время, в течение которого хост должен завершиться, перед тем как мы его
		/// примерно накажем.
		/// </summary>
		public static readonly TimeSpan ShutdownCompleteTimeout = TimeSpan.FromSeconds(1);
		
		public static void ForceShutdownIn(TimeSpan timeout)
        {
            hangTimer = new Timer(OnHangDetected, null, timeout, Timeout.InfiniteTimeSpan);
        }

        private static void OnHangDetected(object state)
        {
            Environment.Exit(-1);
        }

        /// <summary>
        /// Keeps the timer rooted until it fires.
        /// </summary>
        private static Timer hangTimer;

    }
}
