/*
 * SMS transaction carrying the text, an expiry time and guest ids; the constructor does not set
 * OrderId.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Transaction
{
	/// <summary>
	/// Транзакция смс-сообщения.
	/// </summary>
	[DataContract]
	public class SendSmsTransaction : Transaction
	{
		/// <summary>
		/// posGuestId is non-null here but is stored in the nullable PosGuestId of the base;
		/// smsText is stored without a null check.
		/// </summary>
		public SendSmsTransaction(Guid id, Guid? mainServerGuestId, Guid posGuestId, string smsText, DateTimeOffset smsDieTime, DateTimeOffset createdOn)
			: base(id, createdOn)
		{		
			SmsText = smsText;
			MainServerGuestId = mainServerGuestId;
			PosGuestId = posGuestId;
			SmsDieTime = smsDieTime;
		}

		/// <summary>
		/// Текст смс-ки.
		/// </summary>
		[DataMember(Name = "smsText")]
		public string SmsText { get; set; }

		/// <summary>
		/// Время истечения срока годности sms-ки.
		/// </summary>
		[DataMember(Name = "smsDieTime")]
		public DateTimeOffset SmsDieTime { get; protected set; }
	}
}
