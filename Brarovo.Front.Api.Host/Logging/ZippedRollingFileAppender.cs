/*
 * A log4net appender that rolls by date while writing under a fixed file name. Each time the base
 * class opens the log file, every sibling named like it plus a suffix is zipped and the unzipped
 * copy is deleted. Only the newest maxFiles archives are kept. Any failure goes to the appender's
 * error handler instead of propagating, so logging carries on.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using log4net.Appender;

namespace Brarovo.Front.Api.Host.Logging
{
    /// <summary>
    /// Rolls the log file daily, zips the rolled files and keeps the newest <c>maxFiles</c> of them.
    /// </summary>
    internal sealed class ZippedRollingFileAppender : RollingFileAppender
    {
        public ZippedRollingFileAppender(bool appendToFile, int maxFiles)
        {
            AppendToFile = appendToFile;
            RollingStyle = RollingMode.Date;
            DatePattern = ".yyyy-MM-dd";
            // With a static name, rolled copies get the DatePattern suffix appended, which the
            // wildcard pattern in OpenFile matches.
            StaticLogFileName = true;
            this.maxFiles = maxFiles;
        }

        protected override void OpenFile(string fileName, bool append)
        {
            // The base class opens first, and fileName is excluded below, so the active log is
            // never zipped or deleted.
            base.OpenFile(fileName, append);
            try
            {
                var directory = Path.GetDirectoryName(fileName);
                var pattern = Path.GetFileName(fileName) + ".*";
                foreach (var rolled in Directory.GetFiles(directory, pattern).Where(f => f != fileName && !f.EndsWith(ZipExtension)))
                {
                    using (var zip = ZipFile.Open(rolled + ZipExtension, ZipArchiveMode.Create))
                        zip.CreateEntryFromFile(rolled, Path.GetFileName(rolled));
                    System.IO.File.Delete(rolled);
                }
                // Descending name order is newest first, because the yyyy-MM-dd suffix sorts
                // lexically in date order. Skip leaves the first maxFiles archives and deletes the
                // rest.
                foreach (var old in Directory.GetFiles(directory, pattern + ZipExtension).OrderByDescending(f => f).Skip(maxFiles))
                    System.IO.File.Delete(old);
            }
            catch (Exception e)
            {
                ErrorHandler.Error("Couldn't zip rolled log files", e);
            }
        }

        private const string ZipExtension = ".zip";
        private readonly int maxFiles;
    }
}
