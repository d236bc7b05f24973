/*
 * Applies one synchronization response from main inside a single transaction, in a fixed order:
 * organization settings, programs with their wallets, guests, cards, user wallets, certificates,
 * and then exchange-state revisions. The order matters because cards, user wallets and
 * certificates resolve guests by main server id, and user wallets load wallets, so these must
 * already be stored, either earlier in this response or before. Missing arrays count as empty.
 * Most entities go through Store, which updates a row by main's id or creates it and saves it
 * once. Guests are matched by MainServerId instead and keep a separate local id.
 */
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
				// Exchange state is updated even when no entities came, and a missing list is
				// passed as empty.
				ExchangeStateHelper.UpdateImportExchangeState(session, response.Entities?.KnownEntitiesInfo ?? new BatchKnownEntitiesInfo[0]);
				// The settings revision only moves when main sent one.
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
			// The settings row is a singleton. A new one gets a fresh local id and is saved only
			// after its fields are set.
			var settings = session.TryGetSingleton<OrganizationSettings>();
			var isNew = settings == null;
			settings = settings ?? new OrganizationSettings { Id = Guid.NewGuid() };
			settings.Name = dto.Name;
			settings.CultureName = dto.CultureName;
			settings.CurrencyIsoName = dto.CurrencyIsoName;
			// This is a numeric enum cast, so the contract and local enum values must line up.
			settings.GuestsCheckinMode = (GuestsCheckinMode) dto.GuestsCheckinMode;
			if (isNew)
				session.Save(settings);
		}

		private static void ImportProgram(ISession session, Settings.Program dto)
		{
			// Each listed wallet is created, or reassigned if it already exists, with this program
			// as its owner.
			var program = Store(session, dto.Id, () => new Program(), p => p.ProgramType = (ProgramType) dto.ProgramType);
			foreach (var walletId in dto.WalletIds ?? new Guid[0])
				Store(session, walletId, () => new Wallet(), wallet => wallet.Program = program);
		}

		private static void ImportGuest(ISession session, Quarimex.Server.Contracts.Data.Synchronize.Guests.Guest dto)
		{
			var guest = Repositories.Guest.TryGetByMainServerId(session, dto.Id);
			var isNew = guest == null;
			// A new guest gets a fresh local Guid and is linked to main only through MainServerId.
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
			// The constructor arguments matter only for a new card, because the setter then writes
			// the same values in both cases.
			Store(session, dto.Id, () => new MagnetCard(dto.Track, dto.Number, guest), card =>
			{
				card.Track = dto.Track;
				card.Number = dto.Number;
				card.Guest = guest;
				SetDeleted(card, dto.IsDeleted);
			});
		}

		private static void ImportUserWallet(ISession session, Quarimex.Server.Contracts.Data.Synchronize.Guests.UserWallet dto)
		{
			// session.Load gives a proxy without querying, so the wallet is expected to exist
			// already, for example from an earlier program import.
			Repositories.UserWallet.Import(session, dto.Id, Repositories.Guest.GetByMainServerId(session, dto.GuestId),
				session.Load<Wallet>(dto.WalletId), dto.Balance, AbstractSynchronizeService.LastModifiedHashMain, dto.IsDeleted);
		}

		private static void ImportCertificate(ISession session, Quarimex.Server.Contracts.Data.Synchronize.Guests.Certificate dto)
		{
			// A certificate without a guest gets null. Otherwise main's guest id is turned into
			// the local guest id.
			var guestId = dto.GuestId.HasValue ? Repositories.Guest.GetByMainServerId(session, dto.GuestId.Value).Id : (Guid?) null;
			Store(session, dto.Id, () => new BoCertificate.Certificate(dto.Id, dto.Series, dto.Number,
				(BoCertificate.CertificateType) dto.Type, (BoCertificate.CertificateStatus) dto.Status, dto.IssueDate, dto.Nominal, dto.Balance, dto.LifeTimeDays), certificate =>
			{
				certificate.Status = (BoCertificate.CertificateStatus) dto.Status;
				certificate.Balance = dto.Balance;
				certificate.LifeTimeDays = dto.LifeTimeDays;
				certificate.ActivationDate = dto.ActivationDate;
				certificate.BlockDate = dto.BlockDate;
				certificate.BlockReason = dto.BlockReason;
				certificate.GuestId = guestId;
				SetDeleted(certificate, dto.IsDeleted);
			});
		}

		/// <summary>
		/// Sets main's values on the stored entity with this id, or on a new one, which is saved
		/// only then, so that it is written once.
		/// </summary>
		private static T Store<T>(ISession session, Guid id, Func<T> create, Action<T> set) where T : BaseEntity
		{
			var entity = session.Get<T>(id);
			var isNew = entity == null;
			if (isNew)
			{
				entity = create();
				// The id is main's id, so later responses find the same row through Get.
				entity.Id = id;
			}
			set(entity);
			if (isNew)
				session.Save(entity);
			return entity;
		}

		private static void SetDeleted(ILogicallyDeletable entity, bool isDeleted)
		{
			// WhenDeleted is stamped only on the change to deleted, so repeated deleted imports
			// keep the first time. Undeleting leaves WhenDeleted as it is.
			if (isDeleted && !entity.IsDeleted)
				entity.WhenDeleted = SystemTime.Now;
			entity.IsDeleted = isDeleted;
		}
	}
}
