using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data
{
	/// <summary>
	/// Настроки для фронта.
	/// </summary>
	[DataContract(Name = "frontSettings")]
	public sealed class FrontSettings
	{
		/// <summary>
		/// Максимальный процент оплаты чека сертификатом\бонусами.
		/// </summary>
		[DataMember(Name = "maxPaymentPercent")]
		public decimal MaxPaymentPercent { get; set; }

		/// <summary>
		/// Минимальная сумма чека для возможности списывания бонусов
		/// </summary>
		[DataMember(Name = "requiredChequeSum")]
		public decimal RequiredChequeSum { get; set; }

		/// <summary>
		/// Минимальный баланс кошелька для того чтобы кассир мог расплатиться бонусами.
		/// </summary>
		[DataMember(Name = "minBalanceForPayment")]
		public decimal MinBalanceForPayment { get; set; }
	}
}
