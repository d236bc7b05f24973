using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.Guests
{
	/// <summary>
	/// Ответ пакетной синхронизации сущностей.
	/// </summary>
	[DataContract]
	public class BatchedSynchronizeResponse
	{
		/// <summary>
		/// Последние ревизия и сущность каждого типа в этом пакете.
		/// </summary>
		[DataMember(Name = "knownEntitiesInfo")]
		public BatchKnownEntitiesInfo[] KnownEntitiesInfo { get; set; }

		[DataMember(Name = "guests")]
		public Guest[] Guests { get; set; }

		[DataMember(Name = "cards")]
		public Card[] Cards { get; set; }

		[DataMember(Name = "userWallets")]
		public UserWallet[] UserWallets { get; set; }

		[DataMember(Name = "certificates")]
		public Certificate[] Certificates { get; set; }
	}
}
