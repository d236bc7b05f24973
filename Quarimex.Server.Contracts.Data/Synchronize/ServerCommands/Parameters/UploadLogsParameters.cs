/*
 * Parameters of the log upload command: a period, a size cap in megabytes, a target path and
 * optional extra HTTP headers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters
{
	/// <summary>
	/// Параметры выгрузки логов за период.
	/// </summary>
	[DataContract]
	public class UploadLogsParameters
	{
		/// <summary>
		/// Both period bounds are required DateTime values.
		/// </summary>
		[DataMember(Name = "dateStart", IsRequired = true)]
		public DateTime DateStart { get; set; }

		[DataMember(Name = "dateEnd", IsRequired = true)]
		public DateTime DateEnd { get; set; }

		/// <summary>
		/// Максимальный общий размер файлов, Мб.
		/// </summary>
		[DataMember(Name = "maxSizeMb", IsRequired = true)]
		public int MaxSizeMb { get; set; }

		[DataMember(Name = "uploadPath", IsRequired = true)]
		public string UploadPath { get; set; }

		/// <summary>
		/// Optional: null when the server sends no extra headers.
		/// </summary>
		[DataMember(Name = "httpHeaders")]
		public Dictionary<string, string> HttpHeaders { get; set; }
	}
}
