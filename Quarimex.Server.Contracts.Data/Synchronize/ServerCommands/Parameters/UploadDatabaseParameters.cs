using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Параметры выгрузки резервной копии базы (и, по желанию, заказов).
	/// </summary>
	[DataContract]
	public class UploadDatabaseParameters
	{
		[DataMember(Name = "uploadOrders")]
		public bool UploadOrders { get; set; }

		[DataMember(Name = "uploadPath", IsRequired = true)]
		public string UploadPath { get; set; }

		[DataMember(Name = "httpHeaders")]
		public Dictionary<string, string> HttpHeaders { get; set; }
	}
}
