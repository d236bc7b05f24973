/*
 * Supplies the repositories this POS uses, one instance per property. Each instance is built when
 * the factory is constructed and shared by every caller of that property. The exception is Order:
 * its LiteDbOrderRepository is created and initialized on the first read of the property, through
 * a Lazy. Properties without an initializer stay null, and any member called on them throws
 * NullReferenceException.
 */
using System;
using braratroNet.Common.Domain.BO.DB;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Hibernate.DAL;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Counter;
using Quarimex.Pos.Domain.BO.Coupon;
using Quarimex.Pos.Domain.Dal;

namespace Quarimex.Pos.Dal.Hibernate
{
	/// <summary>
	/// The repositories of this POS. The order store opens its files (unencrypted) on first use;
	/// the repositories of data this POS does not keep are null.
	/// </summary>
	public class PosRepositoryFactory : IPosRepositoryFactory
	{
		/// <summary>
		/// Lazy's default mode runs this factory at most once, even when several threads read Order
		/// at the same time. If construction or Initialize throws, Lazy caches the exception and
		/// rethrows it on every later read.
		/// </summary>
		private readonly Lazy<IOrderRepository> order = new Lazy<IOrderRepository>(() =>
		{
			var repository = new LiteDbOrderRepository();
			// The repository is returned only after Initialize completes, so no caller ever gets
			// an uninitialized store.
			repository.Initialize(null);
			return repository;
		});

		/// <summary>
		/// A getter without a setter plus an initializer means the instance is fixed for the
		/// factory's whole life and cannot be swapped later.
		/// </summary>
		public IRepository<DBVersion> DBVersion { get; } = new Repository<DBVersion>();
		public IRepository<PosSettings> PosSettings { get; } = new Repository<PosSettings>();
		public IGuestRepository Guest { get; } = new GuestRepository();
		public IExchangeStateRepository ExchangeState { get; } = new ExchangeStateRepository();
		public ITransactionExchangeStateRepository TransactionExchangeState { get; } = new TransactionExchangeStateRepository();
		public IMagnetCardRepository MagnetCard { get; } = new MagnetCardRepository();
		public IOrderRepository Order => order.Value;
		public IUserWalletRepository UserWallet { get; } = new UserWalletRepository();
		public ITransactionRepository Transaction { get; } = new TransactionRepository();
		public ICertificateRepository Certificate { get; } = new CertificateRepository();
		public IRepository<Program> Program { get; } = new Repository<Program>();
		public IRepository<OrganizationSettings> OrganizationSettings { get; } = new Repository<OrganizationSettings>();

		public IRepository<MarketingCampaign> MarketingCampaign { get; }
		public IWalletRepository Wallet { get; }
		public IRepository<GuestCategory> GuestCategory { get; }
		public IGuestCategoryBindingRepository GuestCategoryBinding { get; }
		public IMarketingCampaignToWalletBindingRepository MarketingCampaignToWalletBinding { get; }
		public ICouponRepository Coupon { get; }
		public IRepository<CouponSeries> CouponSeries { get; }
		public IRepository<ComboCategory> ComboCategory { get; }
		public ICounterRepository<decimal, Guest> GuestCounterNum { get; }
		public ICounterRepository<decimal, UserWallet> UserWalletCounterNum { get; }
		public IRepository<MarketingCampaignAction> MarketingCampaignAction { get; }
		public IRepository<ApiClient> ApiClient { get; }
		public IRepository<CardMask> CardMask { get; }
		public IRepository<LoyaltyCounter> LoyaltyCounter { get; }
		public ILoyaltyCounterRepository<decimal> GuestLoyaltyCounterRepository { get; }

		/// <summary>
		/// None of these repositories caches.
		/// </summary>
		public void ResetCachingRepositories()
		{
		}
	}
}
