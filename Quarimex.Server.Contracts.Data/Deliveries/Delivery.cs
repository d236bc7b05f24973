using System;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Deliveries
{
	/// <summary>
	/// Информация о доставке.
	/// </summary>
	[DataContract(Name = "delivery")]
	public sealed class Delivery
	{
		/// <summary>
		/// Id доставки
		/// </summary>
		[DataMember(Name = "id", IsRequired = true)]
		public Guid Id { get; set; }

		/// <summary>
		/// Дата доставки
		/// </summary>
		[DataMember(Name = "date", IsRequired = true)]
		public DateTime Date { get; set; }

		/// <summary>
		/// Тип доставки
		/// </summary>
		[DataMember(Name = "type", IsRequired = true)]
		public DeliveryType Type { get; set; }

		/// <summary>
		/// Адрес доствки
		/// </summary>
		[DataMember(Name = "address", IsRequired = true)]
		public Address Address { get; set; }
		
		/// <summary>
		/// Имя icafe
		/// </summary>
		[DataMember(Name = "sourceKey", IsRequired = true)]
		public string SourceKey { get; set; }

		/// <summary>
		/// Маркетинговый источник.
		/// </summary>
		[DataMember(Name = "marketingSource", IsRequired = true)]
		public string MarketingSource { get; set; }
	}
}
