/*
 * Snapshot of the POS's exchange times and its last error message. Values are set in the
 * constructor; the private setters stay writable for the serializer.
 */
using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.PosToMain
{
	/// <summary>
	/// Состояние обмена POS с главным сервером.
	/// </summary>
	[DataContract]
	public class PosExchangeInfo
	{
		public PosExchangeInfo(DateTime? lastExchangeTime, DateTime? lastSuccessExchangeTime, DateTime? lastErrorExchangeTime, string lastErrorExchangeMessage)
		{
			LastExchangeTime = lastExchangeTime;
			LastSuccessExchangeTime = lastSuccessExchangeTime;
			LastErrorExchangeTime = lastErrorExchangeTime;
			LastErrorExchangeMessage = lastErrorExchangeMessage;
		}

		[DataMember(Name = "lastExchangeTime")]
		public DateTime? LastExchangeTime { get; private set; }

		[DataMember(Name = "lastSuccessExchangeTime")]
		public DateTime? LastSuccessExchangeTime { get; private set; }

		/// <summary>
		/// All three times are nullable, so any of them may be absent; compare with null handled.
		/// </summary>
		[DataMember(Name = "lastErrorExchangeTime")]
		public DateTime? LastErrorExchangeTime { get; private set; }

		[DataMember(Name = "lastErrorExchangeMessage")]
		public string LastErrorExchangeMessage { get; private set; }
	}
}
