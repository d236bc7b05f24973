/*
 * Lazily builds one shared main-server client from the POS settings stored in the database and
 * keeps it for later calls. Creation uses double-checked locking over a volatile field. While no
 * settings row exists it returns null without caching, so a later call tries again. UpdatePassword
 * reloads the settings and pushes the new password into an existing client.
 */
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using RabbitMqClient;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.DAL;

namespace midaRex.Pos.Synchronization.Clients
{
	public class SyncClientContainer : ISyncClientContainer
	{

		private readonly HibernateSessionManager sessionManager;
		private readonly RabbitMqConnectionContainer rabbitMqConnectionContainer;
		private readonly PosServerState posServerState;
		/// <summary>
		/// Volatile so the unlocked first check sees a fully built instance published by another
		/// thread.
		/// </summary>
		private volatile IQuarimexApiClient asyncClient;
		private readonly object syncObj = new object();

		public SyncClientContainer(HibernateSessionManager sessionManager,
			RabbitMqConnectionContainer rabbitMqConnectionContainer, PosServerState posServerState)
		{
			this.sessionManager = sessionManager;
			this.rabbitMqConnectionContainer = rabbitMqConnectionContainer;
			this.posServerState = posServerState;
		}

		PosSettings GetPosSettings()
		{
			return sessionManager.CallTransacted(session => session.TryGetSingleton<PosSettings>()
				);
		}

		public IQuarimexApiClient GetApiAsyncClient()
		{
			if (asyncClient != null)
				return asyncClient;

			lock (syncObj)
			{
				if (asyncClient != null)
					return asyncClient;

				var posSettings = GetPosSettings();
				if (posSettings == null)
					return null;

				return asyncClient = new QuarimexApiAsyncClient(posSettings
					, rabbitMqConnectionContainer, posServerState
					, synchronizeTimeout: PosSettingsManager.SynchronizeTimeout
					, synchronizeTtl: PosSettingsManager.SynchronizeTtl
				);
			}
		}

		public void UpdatePassword()
		{
			// Before any client exists there is nothing to update; the first client built reads
			// the current password anyway.
			if (this.asyncClient == null)
				return;

			lock (syncObj)
			{
				if (this.asyncClient == null)
					return;

				var posSettings = GetPosSettings();
				if (posSettings == null)
					return;

				this.asyncClient.Password = posSettings.Password;
			}
		}
	}
}
