/*
 * Holds two optional pattern strings sent as JSON members, one for messages and one for exception
 * stacks.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Фильтр ошибок, не отправляемых в Sentry.
	/// </summary>
	[DataContract]
	public class IgnoredErrorFilter
	{
		[DataMember(Name = "messageFilterRegex")]
		public string MessageFilterRegex { get; set; }

		[DataMember(Name = "exceptionStackFilterRegex")]
		public string ExceptionStackFilterRegex { get; set; }
	}
}
