using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Программа лояльности с её кошельками.
	/// </summary>
	[DataContract]
	public class Program
	{
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		[DataMember(Name = "programType")]
		public ProgramType ProgramType { get; set; }

		[DataMember(Name = "walletIds")]
		public Guid[] WalletIds { get; set; }
	}

	/// <summary>
	/// Тип программы лояльности; те же значения, что на POS.
	/// </summary>
	public enum ProgramType
	{
		Money,
		Bonus,
		Product,
		Discount,
		Certificate
	}
}
