using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using log4net;
using log4net.Appender;

namespace braratroNet.Common.Logging.Log4Net
{
	/// <summary>
	/// The folders of the configured log4net file appenders, and the zipping of their rolled-over files.
	/// </summary>
	public static class LogsCompressor
	{
		private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(LogsCompressor));

		private static FileAppender[] GetFileAppenders()
		{
			return LogManager.GetAllRepositories().SelectMany(r => r.GetAppenders()).OfType<FileAppender>().ToArray();
		}

		public static string[] GetLogDirectories()
		{
			return GetFileAppenders().Select(a => Path.GetDirectoryName(Path.GetFullPath(a.File)))
				.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
		}

		/// <summary>
		/// Each file of a log folder that no appender writes to and that is not a zip yet becomes
		/// NAME.zip beside it, and the file is deleted.
		/// </summary>
		public static void CompressLogs()
		{
			var currentFiles = GetFileAppenders().Select(a => Path.GetFullPath(a.File)).ToList();
			foreach (var directory in GetLogDirectories().Where(Directory.Exists))
			{
				foreach (var file in Directory.GetFiles(directory))
				{
					if (currentFiles.Contains(Path.GetFullPath(file), StringComparer.OrdinalIgnoreCase)
						|| file.EndsWith(".zip", StringComparison.OrdinalIgnoreCase))
						continue;
					try
					{
						var zipPath = file + ".zip";
						File.Delete(zipPath);
						using (var archive = ZipFile.Open(zipPath, ZipArchiveMode.Create))
							archive.CreateEntryFromFile(file, Path.GetFileName(file));
						File.Delete(file);
					}
					catch (IOException e)
					{
						Log.Warn($"Cannot compress log file {file}.", e);
					}
				}
			}
		}
	}
}
