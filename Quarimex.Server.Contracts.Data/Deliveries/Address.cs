using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Deliveries
{
	/// <summary>
	/// Адрес для унификации POSов,в которых адрес реализован по-разному
	/// </summary>
	[DataContract(Name = "address")]
	public sealed class Address
	{
		/// <summary>
		/// Улица
		/// </summary>
		[DataMember(Name = "street", IsRequired = true)]
		public Street Street { get; set; }

		/// <summary>
		/// Номер дома
		/// </summary>
		[DataMember(Name = "house", IsRequired = true)]
		public string House { get; set; }

		/// <summary>
		/// Имя корпуса
		/// </summary>
		[DataMember(Name = "building", IsRequired = true)]
		public string Building { get; set; }

		/// <summary>
		/// Номер квартиры
		/// </summary>
		[DataMember(Name = "flat", IsRequired = true)]
		public string Flat { get; set; }

		/// <summary>
		/// Номер подъезда
		/// </summary>
		[DataMember(Name = "entrance", IsRequired = true)]
		public string Entrance { get; set; }

		/// <summary>
		/// Этаж
		/// </summary>
		[DataMember(Name = "floor", IsRequired = true)]
		public string Floor { get; set; }

		/// <summary>
		/// Домофон
		/// </summary>
		[DataMember(Name = "doorphone", IsRequired = true)]
		public string Doorphone { get; set; }

		/// <summary>
		/// Регион (для Москвы - округ, для других регионов - название города.)
		/// </summary>
		[DataMember(Name = "region", IsRequired = true)]
		public Region Region { get; set; }
	}
}
