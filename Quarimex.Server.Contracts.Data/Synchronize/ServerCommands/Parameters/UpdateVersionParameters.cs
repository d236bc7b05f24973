using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Параметры обновления версии POS.
	/// </summary>
	[DataContract]
	public class UpdateVersionParameters
	{
		[DataMember(Name = "installerDownloadLink", IsRequired = true)]
		public string InstallerDownloadLink { get; set; }

		/// <summary>
		/// Подпись установщика; без подписи установщик запускается напрямую.
		/// </summary>
		[DataMember(Name = "installerSignature")]
		public string InstallerSignature { get; set; }

		[DataMember(Name = "commandLineParameters")]
		public string CommandLineParameters { get; set; }

		/// <summary>
		/// Очередь для ответа после обновления.
		/// </summary>
		[DataMember(Name = "responseQueue")]
		public string ResponseQueue { get; set; }
	}
}
