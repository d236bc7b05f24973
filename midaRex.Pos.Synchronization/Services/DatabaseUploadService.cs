/*
 * Builds a database upload: Upload gets its file list from PrepareData, then sends it with the
 * command's upload path and HTTP headers through CloudUploadHelper.Upload. PrepareData always
 * includes a backup of the main database taken through the injected DbInitializer, and adds a
 * zipped order backup only when UploadOrders is set.
 */
using System.Collections.Generic;
using System.IO;
using braratroNet.Common;
using static Quarimex.Pos.Domain.Repositories;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters;
using midaRex.Pos.Synchronization.Helpers;
using braratroNet.Common.Domain.DAL;
using braratroNet.Common.Logging.Log4Net;

namespace midaRex.Pos.Synchronization.Services
{
    public class DatabaseUploadService
    {
        private readonly DbInitializer dbInitializer;

        public DatabaseUploadService(DbInitializer dbInitializer)
        {
            this.dbInitializer = dbInitializer;
        }

        public UploadedDatabase Upload(UploadDatabaseParameters commandParameters)
        {
            var filesToUpload = PrepareData(commandParameters.UploadOrders);
            return new UploadedDatabase(CloudUploadHelper.Upload(filesToUpload, commandParameters.UploadPath,
                commandParameters.HttpHeaders));
        }

        /// <summary>
        /// Creates backup of files
        /// </summary>
        private List<FileToSend> PrepareData(bool uploadOrders)
        {
            List<FileToSend> filesToSend = new List<FileToSend>();

            var dir = CommonConstants.GetAppDataLocation("midaRex");
            // The backup file is deleted right after ReadAndZip returns, so the FileToSend built
            // from it must not depend on the file staying on disk.
            var backupPath = dbInitializer.BackupDatabase(dir);
            filesToSend.Add(CloudUploadHelper.ReadAndZip(backupPath));
            File.Delete(backupPath);

            if (uploadOrders)
            {
                var backupDirectory = Order.BackupDatabase();
                var zipFileName = $"{new DirectoryInfo(backupDirectory).Name}.zip";
                // The zip sits beside the backup directory and takes its name, so a directory
                // ...\orders becomes ...\orders.zip in the same parent folder.
                var zipPath = Path.Combine(Directory.GetParent(backupDirectory).FullName, zipFileName);
                CloudUploadHelper.ZipDirectory(backupDirectory, zipPath);
                filesToSend.Add(CloudUploadHelper.GetFileToSendByPath(zipPath));
                // The directory can be removed only after ZipDirectory has read it, and the zip
                // only after GetFileToSendByPath has used it.
                Directory.Delete(backupDirectory, recursive: true);
                File.Delete(zipPath);
            }

            return filesToSend;
        }
    }
}
