/*
 * Envelope for every POS request to the main server. The constructor sets each member and the
 * setters are private afterwards. Every member is required on deserialization.
 */
using System;
using System.Runtime.Serialization;
using Quarimex.Server.Contracts.Versioning;

namespace Quarimex.Server.Contracts.Data.Synchronize.PosToMain
{
	/// <summary>
	/// Конверт запроса POS к главному серверу: учётные данные, метод и тело запроса (JSON, для
	/// UniformMethod сжатый).
	/// </summary>
	[DataContract(Name = "posToServerRequest")]
	public class PosToServerRequest
	{
		/// <summary>
		/// Login, password and body are all strings, so swapping them compiles unnoticed; keep the
		/// argument order.
		/// </summary>
		public PosToServerRequest(string login, string password, MethodType method, string body,
		                          GlobalContractsVersion contractsVersion, Guid posId, TimeSpan requestTimeout)
		{
			Login = login;
			Password = password;
			Method = method;
			Body = body;
			ContractsVersion = contractsVersion;
			PosId = posId;
			RequestTimeout = requestTimeout;
		}

		[DataMember(Name = "login", IsRequired = true)]
		public string Login { get; private set; }

		/// <summary>
		/// Credentials travel inside every request envelope with the body.
		/// </summary>
		[DataMember(Name = "password", IsRequired = true)]
		public string Password { get; private set; }

		[DataMember(Name = "method", IsRequired = true)]
		public MethodType Method { get; private set; }

		[DataMember(Name = "body", IsRequired = true)]
		public string Body { get; private set; }

		[DataMember(Name = "contractsVersion", IsRequired = true)]
		public GlobalContractsVersion ContractsVersion { get; private set; }

		/// <summary>
		/// Identifies the sending POS independently of the login.
		/// </summary>
		[DataMember(Name = "posId", IsRequired = true)]
		public Guid PosId { get; private set; }

		/// <summary>
		/// Время, которое POS ждёт ответа.
		/// </summary>
		[DataMember(Name = "requestTimeout", IsRequired = true)]
		public TimeSpan RequestTimeout { get; private set; }
	}
}
