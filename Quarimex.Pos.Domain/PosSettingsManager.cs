namespace Quarimex.Pos.Domain
{
	/// <summary>
	/// Settings main sends with the PosSettings command; the defaults hold until it does.
	/// </summary>
	public static class PosSettingsManager
	{
		/// <summary>
		/// Entities per synchronization batch.
		/// </summary>
		public static int GuestsBatchSize { get; set; } = 1000;

		/// <summary>
		/// Hours without an exchange after which the POS counts as offline.
		/// </summary>
		public static int OfflineThreshold { get; set; } = 24;

		/// <summary>
		/// Days sent data is kept.
		/// </summary>
		public static int SentDataExpirationPeriod { get; set; } = 30;

		/// <summary>
		/// Synchronization timeout and time to live, ms; null takes the contracts' defaults.
		/// </summary>
		public static long? SynchronizeTimeout { get; set; }

		public static long? SynchronizeTtl { get; set; }
	}
}
