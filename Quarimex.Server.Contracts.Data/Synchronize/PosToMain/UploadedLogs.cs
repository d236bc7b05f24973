/*
 * Holds the log file paths for Create(UploadedLogs). The array is kept by reference.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.PosToMain
{
	/// <summary>
	/// Адреса выгруженных файлов логов.
	/// </summary>
	[DataContract]
	public class UploadedLogs
	{
		public UploadedLogs(string[] paths)
		{
			Paths = paths;
		}

		[DataMember(Name = "paths", IsRequired = true)]
		public string[] Paths { get; private set; }
	}
}
