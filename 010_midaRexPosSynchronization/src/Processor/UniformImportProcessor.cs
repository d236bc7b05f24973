using System;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Server.Contracts.Data.Synchronize;
using Quarimex.Server.Contracts.Data.Synchronize.Guests;
using braratroNet.Common;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate;
using NHibernate;
using BoCertificate = Quarimex.Pos.Domain.BO.Certificate;
using Settings = Quarimex.Server.Contracts.Data.Synchronize.Settings;

namespace midaRex.Pos.Synchronization.Processor
{
	/// <summary>
	/// Stores what main sent (the organization's settings, programs with their wallets, guests
	/// known by their main server id, their cards, wallet balances and certificates) and the
	/// revisions it reached, in one transaction per response.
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
				if (response.Settings?.OrganizationSettings != null)
					ImportOrganizationSettings(session, response.Settings.OrganizationSettings);
				Import(session, response.Settings?.Programs, ImportProgram);
				Import(session, response.Entities?.Guests, ImportGuest);
				Import(session, response.Entities?.Cards, ImportCard);
				Import(session, response.Entities?.UserWallets, ImportUserWallet);
				Import(session, response.Entities?.Certificates, ImportCertificate);
				ExchangeStateHelper.UpdateImportExchangeState(session, response.Entities?.KnownEntitiesInfo ?? new BatchKnownEntitiesInfo[0]);
				if (response.Settings?.MaxRevision != null)
					ExchangeStateHelper.UpdateImportSettingsExchangeState(session, response.Settings.MaxRevision.Value);
			});
		}

		private static void Import<T>(ISession session, T[] dtos, Action<ISession, T> import)
		{
			foreach (var dto in dtos ?? new T[0])
				import(session, dto);
		}

		private static void ImportOrganizationSettings(ISession session, Settings.OrganizationSettings dto)
		{
			var settings = session.TryGetSingleton<OrganizationSettings>();
			if (settings == null)
				session.Save(settings = new OrganizationSettings { Id = Guid.NewGuid() });
			settings.Name = dto.Name;
			settings.CultureName = dto.CultureName;
			settings.CurrencyIsoName = dto.CurrencyIsoName;
			settings.GuestsCheckinMode = (GuestsCheckinMode) dto.GuestsCheckinMode;
		}

		private static void ImportProgram(ISession session, Settings.Program dto)
		{
			var program = GetOrAdd(session, dto.Id, () => new Program());
			program.ProgramType = (ProgramType) dto.ProgramType;
			foreach (var walletId in dto.WalletIds ?? new Guid[0])
				GetOrAdd(session, walletId, () => new Wallet()).Program = program;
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
			SetDeleted(guest, dto.IsDeleted);
			if (isNew)
				Repositories.Guest.Add(session, guest);
			else
				Repositories.Guest.Update(session, guest);
		}

		private static void ImportCard(ISession session, Card dto)
		{
			var guest = Repositories.Guest.GetByMainServerId(session, dto.GuestId);
			var card = GetOrAdd(session, dto.Id, () => new MagnetCard(dto.Track, dto.Number, guest));
			card.Track = dto.Track;
			card.Number = dto.Number;
			card.Guest = guest;
			SetDeleted(card, dto.IsDeleted);
		}

		private static void ImportUserWallet(ISession session, Quarimex.Server.Contracts.Data.Synchronize.Guests.UserWallet dto)
		{
			Repositories.UserWallet.Import(session, dto.Id, Repositories.Guest.GetByMainServerId(session, dto.GuestId),
				session.Load<Wallet>(dto.WalletId), dto.Balance, AbstractSynchronizeService.LastModifiedHashMain, dto.IsDeleted);
		}

		private static void ImportCertificate(ISession session, Quarimex.Server.Contracts.Data.Synchronize.Guests.Certificate dto)
		{
			var certificate = GetOrAdd(session, dto.Id, () => new BoCertificate.Certificate(dto.Id, dto.Series, dto.Number,
				(BoCertificate.CertificateType) dto.Type, (BoCertificate.CertificateStatus) dto.Status, dto.IssueDate, dto.Nominal, dto.Balance, dto.LifeTimeDays));
			certificate.Status = (BoCertificate.CertificateStatus) dto.Status;
			certificate.Balance = dto.Balance;
			certificate.LifeTimeDays = dto.LifeTimeDays;
			certificate.ActivationDate = dto.ActivationDate;
			certificate.BlockDate = dto.BlockDate;
			certificate.BlockReason = dto.BlockReason;
			certificate.GuestId = dto.GuestId.HasValue ? Repositories.Guest.GetByMainServerId(session, dto.GuestId.Value).Id : (Guid?) null;
			SetDeleted(certificate, dto.IsDeleted);
		}

		/// <summary>
		/// The stored entity with this id, or a new one with it, saved in the session.
		/// </summary>
		private static T GetOrAdd<T>(ISession session, Guid id, Func<T> create) where T : BaseEntity
		{
			var entity = session.Get<T>(id);
			if (entity == null)
			{
				entity = create();
				entity.Id = id;
				session.Save(entity);
			}
			return entity;
		}

		private static void SetDeleted(ILogicallyDeletable entity, bool isDeleted)
		{
			if (isDeleted && !entity.IsDeleted)
				entity.WhenDeleted = SystemTime.Now;
			entity.IsDeleted = isDeleted;
		}
	}
}
