/*
 * Holds the single stored row that says how this POS reaches main: the HTTP client login, host,
 * protocol and timeout, the RabbitMQ connection parts, and the HTTP sync endpoint. Its fields
 * match the QuarimexPosSettings contract the front sends, and ToString turns them into one log
 * line.
 */
using System;
using braratroNet.Common;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// The POS's connection to main (single row): login, host, RabbitMQ and HTTP sync settings.
	/// </summary>
	public class PosSettings : BaseEntity
	{
		public virtual string Login { get; set; }

		public virtual string Password { get; set; }

		public virtual string MainServerHost { get; set; }

		public virtual ClientProtocol ClientProtocol { get; set; }

		public virtual int ClientTimeoutInSeconds { get; set; }

		public virtual string Locale { get; set; }

		public virtual string MqProtocol { get; set; }

		public virtual string MqHost { get; set; }

		public virtual int? MqPort { get; set; }

		public virtual string MqLogin { get; set; }

		public virtual string MqPassword { get; set; }

		public virtual string BizDomainToSync { get; set; }

		public virtual int BizPortToSync { get; set; }

		public virtual bool IsHttpSyncPermitted { get; set; }

		/// <summary>
		/// PosServerState.Init takes this id as the previous confirmed session when it starts a new
		/// session.
		/// </summary>
		public virtual Guid? LastConfirmedSessionId { get; set; }

		/// <summary>
		/// For the log; passwords are masked.
		/// </summary>
		public override string ToString()
		{
			return $"Login:{Login}, Password:{Util.Mask(Password)}, MainServerHost:{MainServerHost}, ClientProtocol:{ClientProtocol}, " +
				$"ClientTimeoutInSeconds:{ClientTimeoutInSeconds}, Locale:{Locale}, Mq:{MqProtocol}://{MqLogin}:{Util.Mask(MqPassword)}@{MqHost}:{MqPort}, " +
				$"BizDomainToSync:{BizDomainToSync}, BizPortToSync:{BizPortToSync}, IsHttpSyncPermitted:{IsHttpSyncPermitted}, LastConfirmedSessionId:{LastConfirmedSessionId}";
		}
	}
}
