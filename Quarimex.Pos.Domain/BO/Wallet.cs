using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Loyalty program; its type decides how its wallets count (money, bonus, items...).
	/// </summary>
	public class Program : BaseEntity
	{
		public virtual ProgramType ProgramType { get; set; }
	}

	/// <summary>
	/// A program's account kind that guests hold balances on.
	/// </summary>
	public class Wallet : BaseEntity
	{
		public virtual Program Program { get; set; }
	}
}
