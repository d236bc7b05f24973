using System;
using System.Collections.Generic;
using Quarimex.Pos.Domain.BO.Certificate;
using NHibernate;
using braratroNet.Common.Domain.DAL;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Coupon;
using Quarimex.Pos.Domain.BO.Counter;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Pos.Domain.BO.Transaction;

namespace Quarimex.Pos.Domain.Dal
{
	/// <summary>
	/// Transaction queries and state changes. Every call takes the caller's NHibernate session, so
	/// work joins that session's unit of work.
	/// </summary>
	public interface ITransactionRepository: IRepository<Transaction>
	{
		/// <summary>
		/// Returns every transaction of the order regardless of type or reset state.
		/// </summary>
		IList<Transaction> GetAllByOrderId(ISession session, Guid orderId);
		/// <summary>
		/// Проверяет, есть ли в БД не отменённые транзакции указанного типа для указанного заказа
		/// </summary>
		/// <typeparam name="TTransactionType"></typeparam>
		/// <param name="session"></param>
		/// <param name="orderId"></param>
		/// <returns></returns>
		bool CheckIfExistsByOrderId<TTransactionType>(ISession session, Guid orderId) where TTransactionType : Transaction;

		/// <summary>
		/// certificateId is nullable, so the lookup can run with no certificate.
		/// </summary>
		IList<IPayFromBalanceTransaction> GetNotResetPayFromBalanceTransactions(ISession session, Guest guest, Guid? certificateId, Guid orderId);
		/// <summary>
		/// Filters by guest and wallet id, not by order.
		/// </summary>
		IList<IPayFromBalanceTransaction> GetNotResetNotSentPayFromWalletTransactions(ISession session, Guest guest, Guid walletId);

		/// <summary>
		/// Сумма транзакций на сертификат/кошелек.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="guest"></param>
		/// <param name="certificate"></param>
		/// <param name="wallet"></param>
		/// <returns></returns>
		decimal GetNotSentWalletTransactionsSum(ISession session, Guest guest, Certificate certificate, Wallet wallet);

		/// <summary>
		/// Null return is allowed when no matching close-order transaction exists.
		/// </summary>
		DateTimeOffset? GetNotSentLastCloseOrderDate(ISession session, Guest guest);

		/// <summary>
		/// Refill counterpart of the pay-from-balance lookup, scoped to guest and order.
		/// </summary>
		IList<RefillWalletFromOrderTransaction> GetNotResetRefillWalletFromOrderTransactions(ISession session, Guest guest, Guid orderId);

		/// <summary>
		/// Counts by the user wallet, which carries both guest and wallet.
		/// </summary>
		int GetNotResetNotSentRefillWalletFromOrderTransactionsCount(ISession session, UserWallet userWallet);

		/// <summary>
		/// createdFrom is nullable, so a null value leaves the lower bound of the sum unrestricted.
		/// </summary>
		decimal GetNotResetNotSentCloseOrderTransactionsSum(ISession session, Guest guest, DateTimeOffset? createdFrom);

		/// <summary>
		/// Same filter as the sum above, returning a count instead of an amount.
		/// </summary>
		int GetNotResetNotSentCloseOrderTransactionsCount(ISession session, Guest guest, DateTimeOffset? createdFrom);

		/// <summary>
		/// Order-level check answered from the transaction table, keyed by order id only.
		/// </summary>
		bool IsOrderClosed(ISession session, Guid orderId);

		/// <summary>
		/// Возвращает сумму транзакций указанного типа по заказу, у которых не было созданы аннулирующие их транзакции
		/// с указанным типом
		/// </summary>
		/// <param name="session"></param>
		/// <param name="order"></param>
		/// <typeparam name="T"></typeparam>
		/// <typeparam name="TC"></typeparam>
		/// <returns></returns>
		decimal GetNotCanceledMoneyTransactionsSum<T, TC>(ISession session, PosOrder order)
			where T : MoneyTransaction where TC : MoneyTransaction, ICancelTransaction<MoneyTransaction>;

		/// <summary>
		/// Pairs the order with an external transaction id to detect a refund that is already
		/// recorded.
		/// </summary>
		bool CheckIfRefundTransactionExists(ISession session, Guid orderId, Guid externalTransactionId);

		/// <summary>
		/// Returns the order's refunds as typed RefundTransaction entries.
		/// </summary>
		IList<RefundTransaction> GetRefundTransactions(ISession session, Guid orderId);
		/// <summary>
		/// count caps how many transactions one call returns, so export can run in batches.
		/// </summary>
		IList<Transaction> GetNotExported(ISession session, int count);

		/// <summary>
		/// Полная сумма оплаченного по заказу из бонусного, денежного счета или программы продуктов.
		/// </summary>
		decimal GetPayFromWalletTransactionsSumOrCount(ISession session, Guid orderId, ProgramType? programType, Guid? walletId);

		/// <summary>
		/// Returns an int, the count of transactions affected for the order and guest.
		/// </summary>
		int ConfirmTransactions(ISession session, Guid orderId, Guest guest);
		
		/// <summary>
		/// Очищает непотвержденные транзакции в текущей сессии.
		/// </summary>
		void ClearUnconfirmedTransactions(ISession session, Guid orderId, bool deletePayFromBalancetransactions);

		/// <summary>
		/// Two overloads: one resets a payment from balance, the other a refill from an order.
		/// </summary>
		void ResetTransaction(ISession session, IPayFromBalanceTransaction payFromBalanceTransaction);
		void ResetTransaction(ISession session, RefillWalletFromOrderTransaction refillWalletFromOrderTransaction);

		/// <summary>
		/// Deletes an unconfirmed transaction, which has no exchange state.
		/// </summary>
		void Remove(ISession session, TransactionUnconfirmed transaction);
	}

	/// <summary>
	/// Export tracking kept per transaction, separate from the transaction entity itself.
	/// </summary>
	public interface ITransactionExchangeStateRepository : IRepository<TransactionExchangeState>
	{
		/// <summary>
		/// May return null when no state exists; GetOrCreate below always yields one.
		/// </summary>
		TransactionExchangeState TryGetByTransaction(ISession session, BO.Transaction.Transaction transaction);

		TransactionExchangeState GetOrCreate(ISession session, BO.Transaction.Transaction transaction);

		/// <summary>
		/// Marks a whole batch with one exportedDate, matching the batching of GetNotExported.
		/// </summary>
		void SetStateForTransactions(ISession session,
			IList<BO.Transaction.Transaction> transactions,
			DateTime exportedDate);

		/// <summary>
		/// Resets all transaction export states in one call.
		/// </summary>
		void ResetAll(ISession session);
	}

	/// <summary>
	/// Per-guest wallet balances, both synced by revision and stored as a plain repository.
	/// </summary>
	public interface IUserWalletRepository : ISyncedRevisionedRepository<UserWallet>, IRepository<UserWallet>
	{
		/// <summary>
		/// Returns lightweight balance info rather than full UserWallet entities.
		/// </summary>
		IList<UserWalletBalanceInfo> GetNotDeleted(ISession session, Guest guest);

		UserWallet GetNotDeleted(ISession session, Guest guest, Guid walletId);

		/// <summary>
		/// A logically deleted user wallet for the same guest and wallet is brought back rather
		/// than duplicated.
		/// </summary>
		UserWallet GetOrCreateOrRestore(ISession session, Guest guest, Wallet wallet);

		/// <summary>
		/// Import carries the source id, balance, hash and deletion flag so a synced record can be
		/// reproduced exactly.
		/// </summary>
		void Import(ISession session, Guid id, Guest guest, Wallet wallet, decimal balance, int lastModifiedHash,
		            bool isDeleted);

		/// <summary>
		/// Восстанавливает указанную транзакцию зачисления на кошелёк (для отмены оплаты заказа)
		/// </summary>
		/// <param name="session"></param>
		/// <param name="userWallet"></param>
		/// <param name="marketingCampainId"></param>
		/// <param name="sum"></param>
		/// <param name="order"></param>
		/// <param name="sendCustomSms">Флаг отправки смс-уведомлений</param>
		RefillWalletFromOrderTransaction RefillFromOrder(ISession session,
			UserWallet userWallet,
			Guid? marketingCampainId,
			decimal sum,
			PosOrder order,
			bool sendCustomSms);
	}

	/// <summary>
	/// Links marketing campaigns to the wallets they fund.
	/// </summary>
	public interface IMarketingCampaignToWalletBindingRepository : IRepository<MarketingCampaignToWalletBinding>
	{
		void SetBinding(ISession session, MarketingCampaign marketingCampaign, Wallet wallet);
		/// <summary>
		/// Batch lookup: many wallet ids in, campaign ids out as an array.
		/// </summary>
		Guid[] GetMarketingCampaignsByWalletIds(ISession session, Guid[] walletIds);
	}

	/// <summary>
	/// Wallet lookups by loyalty program.
	/// </summary>
	public interface IWalletRepository : IRepository<Wallet>
	{
		/// <summary>
		/// Returns a single wallet per program, or null.
		/// </summary>
		Wallet TryGetByProgram(ISession session, Program program);

		/// <summary>
		/// Returns a list, so one program type may map to several active wallets.
		/// </summary>
		List<Wallet> TryGetActiveByProgramType(ISession session, ProgramType programType);
	}

	/// <summary>
	/// Guests are known by a local POS id and a main server id; these methods translate between the
	/// two.
	/// </summary>
	public interface IGuestRepository : ISyncedRevisionedRepository<Guest>, IRepository<Guest>
	{
		/// <summary>
		/// Single lookup that may return null; GetByMainServerId below is the non-Try form.
		/// </summary>
		Guest TryGetByMainServerId(ISession session, Guid mainServerGuestId);

		/// <summary>
		/// Keyed by main server id; the Try variant below has the same signature.
		/// </summary>
		IDictionary<Guid, Guest> GetByMainServerIds(ISession session, ISet<Guid> mainServerGuestIds);

		IDictionary<Guid, Guest> TryGetByMainServerIds(ISession session, ISet<Guid> mainServerGuestIds);

		Guest GetByMainServerId(ISession session, Guid mainServerGuestId);

		/// <summary>
		/// Reverse mapping from a POS guest id to its main server id.
		/// </summary>
		Guid GetMainServerId(ISession session, Guid posGuestId);

		/// <summary>
		/// Возвращает словарь соответствия гестовых Id (POS) ее серверным Id.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="guestIds"></param>
		IDictionary<Guid, Guid?> GetMainServerIds(ISession session, ISet<Guid> guestIds);

		/// <summary>
		/// Возвращает запись гостя по его номеру телефона.
		/// </summary>
		/// <param name="session">Текущая хибернативная сессия.</param>
		/// <param name="phone">Номер телефона.</param>
		/// <param name="includeDeleted">Отображать данные помеченные на удаление</param>
		Guest TryGetByPhone(ISession session, string phone, bool includeDeleted = false);

		/// <summary>
		/// Возвращает запись гостя по его идентификатору в сервисе FindFace.
		/// </summary>
		/// <param name="session">Текущая хибернативная сессия.</param>
		/// <param name="findFaceId">Идентификатор аккаунта в сервисе FindFace</param>
		Guest TryGetByFindFaceId(ISession session, string findFaceId);

		/// <summary>
		/// Email lookup, matching the Email login method in AuthType.
		/// </summary>
		Guest TryGetByEmail(ISession session, string email);

		/// <summary>
		/// Возвращает запись гостя по его номеру телефона.
		/// </summary>
		/// <param name="session">Текущая хибернативная сессия.</param>
		/// <param name="phone">Номер телефона.</param>
		Guest GetByPhone(ISession session, string phone);

		/// <summary>
		/// Создает и сохраняет запись о новом госте.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="phoneNumber"></param>
		/// <param name="name"></param>
		/// <param name="lastName"></param>
		Guest CreateNewGuest(ISession session, string phoneNumber, string name, string lastName);

		/// <summary>
		/// Изменяет имя и фамилию гостя.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="guest"></param>
		/// <param name="name"></param>
		/// <param name="lastName"></param>
		void UpdateGuestName(ISession session, Guest guest, string name, string lastName);

		/// <summary>
		/// Returns every main server id known locally.
		/// </summary>
		IList<Guid> GetAllMainServerIds(ISession session);

		/// <summary>
		/// Phone numbers of guests created locally.
		/// </summary>
		IList<string> GetNewGuestsPhones(ISession session);
	}

	/// <summary>
	/// One exchange state row per concrete type; the new() constraint lets the repository create a
	/// missing one.
	/// </summary>
	public interface IExchangeStateRepository: IRepository<ExchangeState>
	{
		/// <summary>
		/// Two-way variant of GetOrCreateExchangeState.
		/// </summary>
		T GetOrCreateTwoWayExchangeState<T>(ISession session) where T : TwoWayExchangeState, new();
		T GetOrCreateExchangeState<T>(ISession session) where T : ExchangeState, new();
	}

	/// <summary>
	/// Guest-to-category membership, with logical and physical deletion.
	/// </summary>
	public interface IGuestCategoryBindingRepository : IRepository<GuestCategoryBinding>
	{
		/// <summary>
		/// Добавляет запись о присоединении гостя к категории.
		/// </summary>
		/// <param name="session">Текущая хибернативная сессия.</param>
		/// <param name="guest"></param>
		/// <param name="category"></param>
		/// <returns>True, если была создана запись о присоединении; иначе false.</returns>
		bool AddBinding(ISession session, Guest guest, GuestCategory category);

		/// <summary>
		/// Удаляет запись о присоединении гостя к категории.
		/// </summary>
		/// <param name="session">Текущая хибернативная сессия.</param>
		/// <param name="guest"></param>
		/// <param name="category"></param>
		/// <returns>True, если была удалена запись о присоединении; иначе false.</returns>
		bool DeleteBindingIfExists(ISession session, Guest guest, GuestCategory category);

		/// <summary>
		/// Физически удаляет записи о присоединениях для указанной категории.
		/// </summary>
		void PhysicallyDeleteBindingsByCategory(ISession session, Guid categoryId);

		/// <summary>
		/// Синхронизирует состояния присоединения гостя к категориям для указанного гостя.
		/// </summary>
		/// <param name="session">Текущая хибернативная сессия.</param>
		/// <param name="guest">Изменяемый гость.</param>
		/// <param name="categoriesDiff"></param>
		/// <param name="categoriesCache"></param>
		void UpdateBindings(ISession session, Guest guest, System.Collections.Generic.Dictionary<Guid, bool> categoriesDiff,
							System.Collections.Generic.Dictionary<Guid, GuestCategory> categoriesCache);

		/// <summary>
		/// includeDeleted decides whether logically deleted bindings are returned.
		/// </summary>
		IList<GuestCategoryBinding> GetByGuest(ISession session, Guest guest, bool includeDeleted);
	}

	/// <summary>
	/// Coupon lookup by its printed number.
	/// </summary>
	public interface ICouponRepository : IRepository<Coupon>
	{
		/// <summary>
		/// Возвращает купон по номеру.
		/// </summary>
		/// <param name="session"></param>
		/// <param name="number"></param>
		Coupon TryGetByNumber(ISession session, string number);
	}

	/// <summary>
	/// Certificates looked up by number or by id.
	/// </summary>
	public interface ICertificateRepository : IRepository<Certificate>
	{
		Certificate TryGetByNumber(ISession session, string number);

		/// <summary>
		/// Lookup that applies usability, not just existence.
		/// </summary>
		Certificate TryGetUsableById(ISession session, Guid id);
	}

	/// <summary>
	/// Generic counter store keyed by parent entity, metric and period, so one parent has a value
	/// per metric and period pair.
	/// </summary>
	public interface ICounterRepository<TValue, TParentEntity> : IRepository<AbstractCounter<TValue, TParentEntity>>
	{
		TValue GetCounterValue(ISession session,
			TParentEntity parent,
			CounterMetric metric,
			CounterPeriod period);

		/// <summary>
		/// updateTime is supplied by the caller rather than read from the clock.
		/// </summary>
		void CreateOrUpdateCounterValue(ISession session,
			TParentEntity parent,
			CounterMetric metric,
			CounterPeriod period,
			TValue newValue,
			DateTime updateTime);

		/// <summary>
		/// Resolves the parent entity from its id for the counter's owner type.
		/// </summary>
		TParentEntity GetParentEntity(ISession session, Guid parentEntityId);
	}

	/// <summary>
	/// Loyalty counters keyed by parent and counter ids instead of metric and period.
	/// </summary>
	public interface ILoyaltyCounterRepository<TValue> : IRepository<GuestLoyaltyCounter>
	{
		TValue GetCounterValue(ISession session,
		                       Guid parentId,
		                       Guid counterId);

		void CreateOrUpdateCounterValue(ISession session,
		                                Guid parentId,
		                                Guid counterId,
		                                TValue newValue);

		/// <summary>
		/// Bulk form: writes many counter values for one guest, keyed by counter id.
		/// </summary>
		void CreateOrUpdate(ISession session,
		                    Guid guestId,
		                    System.Collections.Generic.IReadOnlyDictionary<Guid, decimal> newValues);
	}

	/// <summary>
	/// Magnetic cards, with guest lookups by track or printed number.
	/// </summary>
	public interface IMagnetCardRepository : ISyncedRevisionedRepository<MagnetCard>, IRepository<MagnetCard>
	{
		/// <summary>
		/// includeDeleted defaults to false, so deleted cards are skipped unless asked for.
		/// </summary>
		GuestIdWithCard TryGetGuestIdByTrack(ISession session, string cardTrack, bool includeDeleted = false);

		/// <summary>
		/// Takes several tracks and returns at most one guest id.
		/// </summary>
		Guid? TryGetGuestIdByTrackList(ISession session, string[] cardTracks, bool includeDeleted = false);

		/// <summary>
		/// A list is returned, so one card number may match several guests.
		/// </summary>
		IList<GuestIdWithCard> GetGuestIdsByNumber(ISession session, string cardNumber, bool includeDeleted = false);

		/// <summary>
		/// Only active cards of a guest.
		/// </summary>
		IList<MagnetCard> GetActiveCardsByGuest(ISession session, Guid guestId);

		/// <summary>
		/// Batch form for several guests at once.
		/// </summary>
		IList<MagnetCard> GetCardsForGuests(ISession session, Guid[] guestIds);
	}

	/// <summary>
	/// Order store is disposable and not session-based; encryption and backups are managed through
	/// it.
	/// </summary>
	public interface IOrderRepository : ISyncedRevisionedRepository<PosOrder>, IDisposable
	{
		/// <summary>
		/// Must be called with the database password before other calls.
		/// </summary>
		void Initialize(string password);

		/// <summary>
		/// Encryption switches with a new password and back with the old one.
		/// </summary>
		void EnableEncryption(string newPassword);

		void DisableEncryption(string oldPassword);

		/// <summary>
		/// Backs up and then deletes the database, in that order.
		/// </summary>
		void BackupAndDeleteDataBase();

		string BackupDatabase();

		/// <summary>
		/// expirationPeriod is a TimeSpan measured by the repository, not an absolute date.
		/// </summary>
		ICollection<PosOrder> GetExpiredOrders(TimeSpan expirationPeriod);

		ICollection<PosOrder> GetAll();

		PosOrder Add(PosOrder posOrder);

		void Remove(PosOrder posOrder);

		PosOrder Update(PosOrder posOrder);

		PosOrder GetById(Guid id);

		PosOrder TryGetById(Guid id);

		IEnumerable<PosOrder> GetByGuestId(Guid id);

		/// <summary>
		/// Looks up by order number, which may repeat, so the last such order is returned.
		/// </summary>
		PosOrder TryGetLastByNumber(int orderNumber);

		void Clean();

		/// <summary>
		/// Highest revision stored, for revision-based sync.
		/// </summary>
		long GetLastRevision();
	}

	/// <summary>
	/// Single access point for every repository in the POS.
	/// </summary>
	public interface IPosRepositoryFactory
	{
		IRepository<braratroNet.Common.Domain.BO.DB.DBVersion> DBVersion { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.PosSettings</c>.
		/// </summary>
		IRepository<Domain.BO.PosSettings> PosSettings { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.OrganizationSettings</c>.
		/// </summary>
		IRepository<Domain.BO.OrganizationSettings> OrganizationSettings { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.Guest</c>.
		/// </summary>
		IGuestRepository Guest { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.ExchangeState</c>.
		/// </summary>
		IExchangeStateRepository ExchangeState { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.TransactionExchangeState</c>.
		/// </summary>
		ITransactionExchangeStateRepository TransactionExchangeState { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.MagnetCard</c>.
		/// </summary>
		IMagnetCardRepository MagnetCard { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.PosOrder</c>.
		/// </summary>
		IOrderRepository Order { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.MarketingCampaign</c>.
		/// </summary>
		IRepository<Domain.BO.MarketingCampaign> MarketingCampaign { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.Wallet</c>.
		/// </summary>
		IWalletRepository Wallet { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.UserWallet</c>.
		/// </summary>
		IUserWalletRepository UserWallet { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.Transaction</c>.
		/// </summary>
		ITransactionRepository Transaction { get; }
		
		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.GuestCategory</c>.
		/// </summary>
		IRepository<Domain.BO.GuestCategory> GuestCategory { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.GuestCategoryBinding</c>.
		/// </summary>
		IGuestCategoryBindingRepository GuestCategoryBinding { get; }
		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.MarketingCampaignToWalletBinding</c>.
		/// </summary>
		IMarketingCampaignToWalletBindingRepository MarketingCampaignToWalletBinding { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.Certificate</c>.
		/// </summary>
		ICertificateRepository Certificate { get; }

		/// <summary>
		/// Coupon repository with lookup by number.
		/// </summary>
		ICouponRepository Coupon { get; }

		IRepository<CouponSeries> CouponSeries { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.ComboCategory</c>.
		/// </summary>
		IRepository<Domain.BO.ComboCategory> ComboCategory { get; }

		/// <summary>
		/// Numeric counters owned by guests and by user wallets.
		/// </summary>
		ICounterRepository<decimal, Guest> GuestCounterNum { get; }
		ICounterRepository<decimal, UserWallet> UserWalletCounterNum { get; }

		/// <summary>
		/// Репозиторий для сущности <c>Domain.BO.Program</c>.
		/// </summary>
		IRepository<Domain.BO.Program> Program { get; }

		IRepository<Domain.BO.MarketingCampaignAction> MarketingCampaignAction { get; }

		/// <summary>
		/// Репозиторий для внешних клиентов.
		/// </summary>
		IRepository<Domain.BO.ApiClient> ApiClient { get; }

		/// <summary>
		/// Репозиторий для шаблонов магнитных карт.
		/// </summary>
		IRepository<BO.CardMask> CardMask { get; }

		/// <summary>
		/// Counter definitions; values live in GuestLoyaltyCounterRepository below.
		/// </summary>
		IRepository<BO.Counter.LoyaltyCounter> LoyaltyCounter { get; }
		
		ILoyaltyCounterRepository<decimal> GuestLoyaltyCounterRepository { get; }

		/// <summary>
		/// Repositories that cache need this reset when their data changes outside them.
		/// </summary>
		void ResetCachingRepositories();
	}
}
