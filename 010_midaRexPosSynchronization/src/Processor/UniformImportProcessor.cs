using System;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using braratroNet.Common;
using braratroNet.Common.Domain.DAL;
using NHibernate;

namespace midaRex.Pos.Synchronization.Processor
{
	/// <summary>
	/// Stores the guests main sent (known by their main server id) and the revisions it reached, in
	/// one transaction per response.
	/// </summary>
	public class UniformImportProcessor : IImportProcessor
	{
		private readonly ISessionManager sessionManager;

		public UniformImportProcessor(ISessionManager sessionManager)
		{
			this.sessionManager = sessionManager;
		}

		public void ProcessResponse(UniformSynchronizeResponse response)
		{
			sessionManager.RunTransacted(session =>
			{
				foreach (var guest in response.Entities?.Guests ?? new Quarimex.Server.Contracts.Data.Synchronize.Guests.Guest[0])
					ImportGuest(session, guest);
				ExchangeStateHelper.UpdateImportExchangeState(session, response.Entities?.KnownEntitiesInfo ?? new BatchKnownEntitiesInfo[0]);
				if (response.Settings?.MaxRevision != null)
					ExchangeStateHelper.UpdateImportSettingsExchangeState(session, response.Settings.MaxRevision.Value);
			});
		}

		private static void ImportGuest(ISession session, Quarimex.Server.Contracts.Data.Synchronize.Guests.Guest dto)
		{
			var guest = Repositories.Guest.TryGetByMainServerId(session, dto.Id);
			var isNew = guest == null;
			guest = guest ?? new Quarimex.Pos.Domain.BO.Guest { Id = Guid.NewGuid(), MainServerId = dto.Id };
			guest.Name = dto.Name;
			guest.LastName = dto.LastName;
			guest.Phone = dto.Phone;
			guest.Email = dto.Email;
			if (dto.IsDeleted && !guest.IsDeleted)
				guest.WhenDeleted = SystemTime.Now;
			guest.IsDeleted = dto.IsDeleted;
			if (isNew)
				Repositories.Guest.Add(session, guest);
			else
				Repositories.Guest.Update(session, guest);
		}
	}
}
