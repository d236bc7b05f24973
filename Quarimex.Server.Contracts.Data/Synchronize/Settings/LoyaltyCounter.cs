using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Data.Synchronize.Counters;

namespace Quarimex.Server.Contracts.Data.Synchronize.Settings
{
	/// <summary>
	/// Содержит информацию о выбранном счётчике.
	/// </summary>
	[DataContract]
	public class LoyaltyCounter
	{
		/// <summary>
		/// No check on the id; Guid.Empty is accepted.
		/// </summary>
		public LoyaltyCounter(Guid counterId, CounterPeriod period)
		{
			CounterId = counterId;
			Period = period;
		}

		/// <summary>
		/// Идентификатор счётчика.
		/// </summary>
		[DataMember(Name = "counterId", IsRequired = true)]
		public Guid CounterId { get; private set; }

		/// <summary>
		/// Период.
		/// </summary>
		[DataMember(Name = "period", IsRequired = true)]
		public CounterPeriod Period { get; private set; }
	}
}
