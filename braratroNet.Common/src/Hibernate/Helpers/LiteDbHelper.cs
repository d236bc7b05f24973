using System;
using System.IO;

namespace braratroNet.Common.Hibernate.Helpers
{
	/// <summary>
	/// Where the LiteDB files and their backups live, and copying or deleting them as a whole.
	/// </summary>
	public static class LiteDbHelper
	{
		/// <summary>
		/// Folder holding both the database and its backups; settable, e.g. to a temp folder.
		/// </summary>
		public static string RootDirectory { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LiteDb");

		public static string GetDatabaseDirectory()
		{
			return Path.Combine(RootDirectory, "Database");
		}

		public static string GetDatabaseBackupDirectory()
		{
			return Path.Combine(RootDirectory, "Backup");
		}

		/// <summary>
		/// Copies every file of the database folder into backupPath (created when missing).
		/// </summary>
		public static void BackupDatabase(string backupPath)
		{
			Directory.CreateDirectory(backupPath);
			foreach (var file in Directory.GetFiles(GetDatabaseDirectory()))
			{
				File.Copy(file, Path.Combine(backupPath, Path.GetFileName(file)), true);
			}
		}

		public static void DeleteDatabase()
		{
			Directory.Delete(GetDatabaseDirectory(), true);
		}
	}
}
