/*
 * Parameters of the Sentry setup command. Both members are required, so omitting either one fails
 * deserialization.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Параметры настройки Sentry.
	/// </summary>
	[DataContract]
	public class ConfigureSentryParameters
	{
		[DataMember(Name = "token", IsRequired = true)]
		public string Token { get; set; }

		[DataMember(Name = "ignoredErrorFilters", IsRequired = true)]
		public IgnoredErrorFilter[] IgnoredErrorFilters { get; set; }
	}
}
