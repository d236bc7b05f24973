/*
 * Defines the data contracts the till and the front exchange with the POS service over WCF: enums
 * for the client protocol, the discount mode and the guest search scope, plus classes for auth
 * data, settings, ping and access results, and orders. Enum members carry EnumMember so they can
 * be serialized. Result classes get their values through constructors and keep private setters.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quarimex.Pos.Contracts.Data
{
	[DataContract]
	public enum ClientProtocol
	{
		/// <summary>
		/// The values are explicit and start at 1, so a ClientProtocol left at its default is 0,
		/// which no member names.
		/// </summary>
		[EnumMember] Basic = 1,
		[EnumMember] Test = 999
	}

	/// <summary>
	/// Marked as flags: Default is 0, the empty set, and SetExternalDiscounts is bit 1. A mode is
	/// tested with a bitwise and, not by equality.
	/// </summary>
	[Flags]
	[DataContract]
	public enum DiscountsMode
	{
		[EnumMember] Default = 0,
		[EnumMember] SetExternalDiscounts = 1
	}

	[DataContract]
	public enum UserSearchScope
	{
		/// <summary>
		/// No explicit values, so the members count from 0 (Card) to 4 (Email) in declaration
		/// order. Reordering them changes their integer values.
		/// </summary>
		[EnumMember] Card,
		[EnumMember] Phone,
		[EnumMember] FindFaceId,
		[EnumMember] Certificate,
		[EnumMember] Email
	}

	/// <summary>
	/// What the till identifies a guest by: the credential and where to look for it.
	/// </summary>
	[DataContract]
	public class AuthData
	{
		/// <summary>
		/// DataContractSerializer does not call constructors, so deserialization works without a
		/// parameterless constructor.
		/// </summary>
		public AuthData(string credential, UserSearchScope searchScope)
		{
			Credential = credential;
			SearchScope = searchScope;
		}

		[DataMember] public string Credential { get; set; }
		[DataMember] public UserSearchScope SearchScope { get; set; }

		/// <summary>
		/// Used in log lines, for example "1234 (Card)".
		/// </summary>
		public override string ToString() => $"{Credential} ({SearchScope})";
	}

	/// <summary>
	/// Connection of the POS service to main, as the front saves it.
	/// </summary>
	[DataContract]
	public class QuarimexPosSettings
	{
		/// <summary>
		/// The same connection fields as the stored PosSettings, without its Id and
		/// LastConfirmedSessionId. This is the shape UpdateSettings receives.
		/// </summary>
		[DataMember] public string Login { get; set; }
		[DataMember] public string Password { get; set; }
		[DataMember] public string MainServerHost { get; set; }
		[DataMember] public ClientProtocol ClientProtocol { get; set; }
		[DataMember] public int ClientTimeoutInSeconds { get; set; }
		[DataMember] public string Locale { get; set; }
		[DataMember] public string MqProtocol { get; set; }
		[DataMember] public string MqHost { get; set; }
		[DataMember] public int? MqPort { get; set; }
		[DataMember] public string MqLogin { get; set; }
		[DataMember] public string MqPassword { get; set; }
		[DataMember] public string BizDomainToSync { get; set; }
		[DataMember] public int BizPortToSync { get; set; }
		[DataMember] public bool IsHttpSyncPermitted { get; set; }
	}

	[DataContract]
	public class PingResult
	{
		/// <summary>
		/// All nine values come in through the constructor in the order of the properties. Private
		/// setters keep the result fixed once built, and the serializer still fills them on the
		/// receiving side.
		/// </summary>
		public PingResult(bool isOffline, DateTime? lastExchangeDate, bool isOfflineNotSupported, TimeSpan? noExchangePeriod,
			bool isProblemProcessingRequest, bool isRabbitMqAvailable, bool isLastVersion, bool isPosSettingsAbsent, string lastErrorExchangeMessage)
		{
			IsOffline = isOffline;
			LastExchangeDate = lastExchangeDate;
			IsOfflineNotSupported = isOfflineNotSupported;
			NoExchangePeriod = noExchangePeriod;
			IsProblemProcessingRequest = isProblemProcessingRequest;
			IsRabbitMqAvailable = isRabbitMqAvailable;
			IsLastVersion = isLastVersion;
			IsPosSettingsAbsent = isPosSettingsAbsent;
			LastErrorExchangeMessage = lastErrorExchangeMessage;
		}

		[DataMember] public bool IsOffline { get; private set; }
		[DataMember] public DateTime? LastExchangeDate { get; private set; }
		[DataMember] public bool IsOfflineNotSupported { get; private set; }
		[DataMember] public TimeSpan? NoExchangePeriod { get; private set; }
		[DataMember] public bool IsProblemProcessingRequest { get; private set; }
		[DataMember] public bool IsRabbitMqAvailable { get; private set; }
		[DataMember] public bool IsLastVersion { get; private set; }
		[DataMember] public bool IsPosSettingsAbsent { get; private set; }
		[DataMember] public string LastErrorExchangeMessage { get; private set; }
	}

	[DataContract]
	public class GrantAccessResult
	{
		public GrantAccessResult(bool success, string message)
		{
			Success = success;
			Message = message;
		}

		[DataMember] public bool Success { get; private set; }
		[DataMember] public string Message { get; private set; }
	}

	/// <summary>
	/// An order as the till sends it.
	/// </summary>
	[DataContract]
	public class Order
	{
		/// <summary>
		/// The till's order carries no Id or Revision. PosOrder, the stored form, adds these along
		/// with the guest, auth and certificate fields.
		/// </summary>
		[DataMember] public int Number { get; set; }
		[DataMember] public DateTimeOffset OpenTime { get; set; }
		[DataMember] public DateTimeOffset? CloseTime { get; set; }
		[DataMember] public string PointOfSaleGroupName { get; set; }
		[DataMember] public decimal Sum { get; set; }
		[DataMember] public decimal SumAfterDiscount { get; set; }
		/// <summary>
		/// The initializer gives a new Order an empty list. The deserializer skips initializers,
		/// though, so an order received without Items has null here.
		/// </summary>
		[DataMember] public List<OrderItem> Items { get; set; } = new List<OrderItem>();
	}

	[DataContract]
	public class OrderItem
	{
		[DataMember] public decimal SumAfterDiscount { get; set; }
		/// <summary>
		/// Nullable while SumAfterDiscount is not, so an item may arrive without the sum after all
		/// discounts.
		/// </summary>
		[DataMember] public decimal? SumAfterAllDiscounts { get; set; }
	}
}
