using System;
using System.IO;

namespace braratroNet.Common
{
	public static class CommonConstants
	{
		/// <summary>
		/// Date part of backup file and folder names, sortable and valid in paths.
		/// </summary>
		public const string FileNameDateTimeFormat = "yyyy-MM-dd_HH-mm-ss";

		/// <summary>
		/// Written before an update starts (response queue and POS id), read and removed after the
		/// updated service has reported back.
		/// </summary>
		public static readonly string UpdateVersionResponseQueueFileName =
			Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UpdateVersionResponseQueue.txt");

		/// <summary>
		/// The product's folder in the machine-wide application data, created when missing.
		/// </summary>
		public static string GetAppDataLocation(string productName)
		{
			var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), productName);
			Directory.CreateDirectory(path);
			return path;
		}
	}
}
