/*
 * Static access point to the POS's repositories. Each property reads through Factory on every
 * call, so Factory must be assigned before any repository is used, and assigning a new factory
 * switches all of them at once.
 */
using braratroNet.Common.Domain.DAL;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.Dal;

namespace Quarimex.Pos.Domain
{
	/// <summary>
	/// The POS's repositories, from the factory the data access layer sets at start.
	/// </summary>
	public static class Repositories
	{
		/// <summary>
		/// Null until assigned, so reading any repository property earlier throws
		/// NullReferenceException.
		/// </summary>
		public static IPosRepositoryFactory Factory { get; set; }

		public static IRepository<braratroNet.Common.Domain.BO.DB.DBVersion> DBVersion => Factory.DBVersion;

		public static IRepository<PosSettings> PosSettings => Factory.PosSettings;

		public static IGuestRepository Guest => Factory.Guest;

		public static IExchangeStateRepository ExchangeState => Factory.ExchangeState;

		public static ITransactionExchangeStateRepository TransactionExchangeState => Factory.TransactionExchangeState;

		public static IMagnetCardRepository MagnetCard => Factory.MagnetCard;

		public static IOrderRepository Order => Factory.Order;

		public static IUserWalletRepository UserWallet => Factory.UserWallet;

		public static ITransactionRepository Transaction => Factory.Transaction;

		public static ICertificateRepository Certificate => Factory.Certificate;
	}
}
