using System;

namespace Quarimex.Pos.Domain
{
	/// <summary>
	/// The running service's state shared by the controllers, the exchange with main and the jobs:
	/// who this POS is (Init), what main last told it, and how the exchanges went.
	/// </summary>
	public class PosServerState
	{
		/// <summary>
		/// Starts a new session: lastConfirmedSessionId is the previous one that main confirmed.
		/// </summary>
		public void Init(Version assemblyVersion, Guid posId, Guid? lastConfirmedSessionId, string bizDomainToSync, int bizPortToSync,
			bool isHttpSyncPermitted)
		{
			AssemblyVersion = assemblyVersion.ToString();
			PosId = posId;
			LastConfirmedSessionId = lastConfirmedSessionId;
			SessionId = Guid.NewGuid();
			MachineName = Environment.MachineName;
			BizDomainToSync = bizDomainToSync;
			BizPortToSync = bizPortToSync;
			IsHttpSyncPermitted = isHttpSyncPermitted;
			SessionStarted?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raised by Init once the new session is set.
		/// </summary>
		public event EventHandler SessionStarted;

		public string AssemblyVersion { get; private set; }

		public Guid PosId { get; private set; }

		public Guid SessionId { get; private set; }

		public Guid? LastConfirmedSessionId { get; set; }

		public string MachineName { get; private set; }

		public string BizDomainToSync { get; set; }

		public int BizPortToSync { get; set; }

		public bool IsHttpSyncPermitted { get; set; }

		/// <summary>
		/// Main may turn synchronization off until the service restarts.
		/// </summary>
		public bool IsSynchronizationEnabled { get; set; } = true;

		public bool DatabaseEncryptionChanged { get; set; }

		/// <summary>
		/// Revision of the last command received from main, -1 before any.
		/// </summary>
		public long KnownCommandsRevision { get; set; } = -1;

		public bool IsLastVersion { get; set; }

		public bool IsRabbitMqAvailable { get; set; }

		public bool MaintenanceOnMain { get; set; }

		public ExchangeWithMainInfo SyncExchangeInfo { get; } = new ExchangeWithMainInfo();

		public ExchangeWithMainInfo GetCommandsExchangeInfo { get; } = new ExchangeWithMainInfo();
	}

	/// <summary>
	/// When one kind of exchange with main last ran, last succeeded and last failed (with why).
	/// </summary>
	public class ExchangeWithMainInfo
	{
		public DateTime? LastExchangeTime { get; private set; }

		public DateTime? LastSuccessExchangeTime { get; private set; }

		public DateTime? LastErrorExchangeTime { get; private set; }

		public string LastErrorExchangeMessage { get; private set; }

		public void ApplySuccessExchange(DateTime time)
		{
			LastExchangeTime = time;
			LastSuccessExchangeTime = time;
		}

		public void ApplyErrorExchange(DateTime time, string errorMessage)
		{
			LastExchangeTime = time;
			LastErrorExchangeTime = time;
			LastErrorExchangeMessage = errorMessage;
		}
	}
}
