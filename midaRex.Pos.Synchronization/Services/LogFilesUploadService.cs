/*
 * Gathers log files for a date range and uploads them, refusing the upload when their total size
 * is over a limit. PrepareLogs walks every log directory, and LogSearcher decides for each file
 * name whether it is an already zipped log for one of the days, which is sent as is, or a plain
 * log for one of the days, which is read and zipped first. Names matching neither are skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Quarimex.Server.Contracts.Data.Synchronize.PosToMain;
using Quarimex.Server.Contracts.Data.Synchronize.ServerCommands.Parameters;
using braratroNet.Common.Logging;
using midaRex.Pos.Synchronization.Helpers;
using braratroNet.Common;
using braratroNet.Common.Logging.Log4Net;

namespace midaRex.Pos.Synchronization.Services
{
    public class LogFilesUploadService
    {
        private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(LogFilesUploadService));

        public UploadedLogs Upload(UploadLogsParameters commandParameters)
        {
            var filesToUpload = PrepareLogs(commandParameters.DateStart, commandParameters.DateEnd);

            var totalFilesSizeBytes = filesToUpload.Sum(f => f.SizeInBytes);
            // MaxSizeMb is turned into bytes before comparing, so a limit of 5 allows up to 5 *
            // 1024 * 1024 = 5242880 bytes in total; one byte more logs a warning and throws.
            if (totalFilesSizeBytes > commandParameters.MaxSizeMb * 1024 * 1024)
            {
                var msg = String.Format("Total size for files to upload {0} bytes exceeds maximum size {1} bytes. Upload stopped.", totalFilesSizeBytes, commandParameters.MaxSizeMb * 1024 * 1024);
                Log.Warn(msg);
                throw new LogFileUploadException(msg);
            }
            
            return new UploadedLogs(CloudUploadHelper.Upload(filesToUpload, commandParameters.UploadPath, commandParameters.HttpHeaders));
        }

        public static List<FileToSend> PrepareLogs(DateTime dateStart, DateTime dateEnd)
        {
            var searcher = new LogSearcher(dateStart, dateEnd);
            
            List<FileToSend> filesToUpload = new List<FileToSend>();

            foreach (var logDirectory in LogsCompressor.GetLogDirectories())
            {
                // This check is outside the try block, so a missing directory surfaces as
                // ArgumentException rather than LogFileUploadException.
                if (!Directory.Exists(logDirectory))
                    throw new ArgumentException("Directory " + logDirectory + " doesn't exist");
                foreach (var file in Directory.GetFiles(logDirectory))
                {
                    var fileName = Path.GetFileName(file);
                    try
                    {
                        // The zip check runs first so that archived logs are sent without being
                        // zipped again; the plain log patterns end in an optional .log, so a .zip
                        // name does not match them.
                        if (searcher.IsZip(fileName))
                        {
                            filesToUpload.Add(CloudUploadHelper.GetFileToSendByPath(file));
                        }
                        else if (searcher.IsLogWithinDates(fileName))
                        {
                            filesToUpload.Add(CloudUploadHelper.ReadAndZip(file));    
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Error(@"Exception occurred while reading log file", e);
                        // Any failure on a single file stops the whole scan; the new exception
                        // carries only the original message.
                        throw new LogFileUploadException(e.Message);
                    }
                }
            }
            return filesToUpload;
        }

        internal class LogFileUploadException : Exception
        {
            public LogFileUploadException(string message)
                : base(message)
            {
            }
        }

        /// <summary>
        /// Search for files that must be sent to server.
        /// Day for which logging should be sent is also included.
        /// </summary>
        private class LogSearcher
        {
            private readonly List<string> zipRegex = new List<string>();
            private readonly List<string> filesRegex = new List<string>();
            private readonly Regex[] filePatterns;
            private readonly Regex[] zipPatterns;

            public LogSearcher(DateTime dateStart, DateTime dateEnd)
            {
                // When the range reaches today, the active log files are included too, such as
                // midaRex-full.log or midaRex-error.2.log, which carry no date in their names.
                if (dateEnd.CompareTo(SystemTime.Now.Date) >= 0)
                {
                    filesRegex.Add(@"^midaRex-(full|error)(.\d+)?.log$");
                }
                
                // One zip pattern and one file pattern are added per calendar day from dateStart
                // to dateEnd, stopping at the current time, so a three-day range ending yesterday
                // yields three of each and future days add nothing.
                for (var currentDate = dateStart; currentDate <= dateEnd && currentDate.CompareTo(SystemTime.Now) < 0; currentDate = currentDate.AddDays(1))
                {
                    // Unlike the file pattern, the zip pattern has no ^ or $ anchors, so it
                    // matches when the dated zip name appears anywhere inside the file name.
                    zipRegex.Add(String.Format(@"midaRex-(full|error)(.log.)?{0:yyyy-MM-dd}(.\d+)?(.log)?.zip", currentDate));
                    filesRegex.Add(String.Format(@"^midaRex-(full|error)(.log.)?{0:yyyy-MM-dd}(.\d+)?(.log)?$", currentDate));
                }

                // Patterns ignore case, so a name written in any mix of upper and lower case still
                // matches.
                filePatterns = filesRegex.Select(fr => new Regex(fr, 
                     RegexOptions.IgnoreCase | RegexOptions.Compiled)).ToArray();

                zipPatterns = zipRegex.Select(zr => new Regex(zr,
                     RegexOptions.IgnoreCase | RegexOptions.Compiled)).ToArray();
            }

            public bool IsZip(string fileName)
            {
                return zipPatterns.Any(r => r.IsMatch(fileName));
            }

            public bool IsLogWithinDates(string fileName)
            {
                return filePatterns.Any(r => r.IsMatch(fileName));
            }
        }
    }
}
