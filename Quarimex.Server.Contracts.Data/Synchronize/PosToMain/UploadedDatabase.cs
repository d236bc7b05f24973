/*
 * Holds the backup paths for Create(UploadedDatabase). The array is stored by reference, not
 * copied.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.PosToMain
{
	/// <summary>
	/// Адреса выгруженных резервных копий базы.
	/// </summary>
	[DataContract]
	public class UploadedDatabase
	{
		public UploadedDatabase(string[] paths)
		{
			Paths = paths;
		}

		[DataMember(Name = "paths", IsRequired = true)]
		public string[] Paths { get; private set; }
	}
}
