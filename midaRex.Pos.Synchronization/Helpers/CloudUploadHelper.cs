/*
 * Packs local files into byte payloads and uploads them one by one with HTTP PUT to a storage
 * endpoint. Callers build FileToSend objects either raw with GetFileToSendByPath or compressed in
 * memory with ReadAndZip. They then pass a list to Upload with a base path and headers. Upload
 * sends each file through one static HttpClient shared by all calls and returns only the addresses
 * whose upload succeeded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using braratroNet.Common.Logging;
using braratroNet.Common.Logging.Log4Net;

namespace midaRex.Pos.Synchronization.Helpers
{
    public static class CloudUploadHelper
    {
        private static readonly ILog Log = BraratroBizLogManager.GetLogger(typeof(CloudUploadHelper));
        private static readonly HttpClient HttpClient = new HttpClient();

        public static FileToSend GetFileToSendByPath(string filePath)
        {
            var fileName = Path.GetFileName(filePath);
            return new FileToSend(File.ReadAllBytes(filePath), fileName);
        }

        public static void ZipDirectory(string directoryPath, string name)
        {
            // ZipFile.CreateFromDirectory writes the archive to disk and throws if a file with
            // that name already exists.
            ZipFile.CreateFromDirectory(directoryPath, name);
        }

        public static FileToSend ReadAndZip(string filePath) {
            // FileShare.ReadWrite lets the helper read a file that another process still has open
            // for writing, such as an active log.
            using (var fileStream = File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                using (var memoryStream = new MemoryStream()) {
                    // leaveOpen is true so the memory stream survives disposal of the archive. The
                    // archive writes its central directory only when disposed, which is why
                    // ToArray is called after this block. For input app.log the entry is app.log
                    // and the payload is named app.log.zip.
                    using (var arch = new ZipArchive(memoryStream, ZipArchiveMode.Create, true, System.Text.Encoding.UTF8)) {
                        using (var fileInArchive = arch.CreateEntry($"{Path.GetFileName(fileStream.Name)}").Open()) {
                            fileStream.CopyTo(fileInArchive);
                        }
                    }

                    var fileName = $"{Path.GetFileName(fileStream.Name)}.zip";
                    return new FileToSend(memoryStream.ToArray(), fileName);
                }
            }
        }

        private static HttpRequestMessage CreateSelectelUploadRequest(FileToSend file, string baseUploadPath, IDictionary<string, string> headers) {
            // Path.Combine may join with a backslash, which Replace turns into a slash: base path
            // dir and file a.zip give dir/a.zip.
            var uploadPath = Path.Combine(baseUploadPath, file.FileName).Replace("\\", "/");

            var uploadRequest = new HttpRequestMessage(HttpMethod.Put, uploadPath);
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var head in headers) {
                uploadRequest.Headers.Add(head.Key, head.Value);
            }

            uploadRequest.Content = new ByteArrayContent(file.FileContent);
            uploadRequest.Content.Headers.ContentLength = file.FileContent.Length;
            // The content type is application/zip for every file sent through this helper.
            uploadRequest.Content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/zip");
            return uploadRequest;
        }

        public static string[] Upload(List<FileToSend> filesToSend, string uploadpath, Dictionary<string, string> httpHeaders) {
            var uploadedPaths = new List<string>();
            foreach (var file in filesToSend) {
                var selectelRequest = CreateSelectelUploadRequest(file, uploadpath, httpHeaders);

                Log.Debug($"Uploading file {file.FileName} ({file.FileContent.Length} bytes) to uri {selectelRequest.RequestUri}...");
                HttpResponseMessage response;
                try {
                    // Blocks on the asynchronous send; a failed send is logged and the loop moves
                    // on, so one failure does not stop the batch.
                    response = HttpClient.SendAsync(selectelRequest).Result;
                }
                catch (Exception e) {
                    Log.Warn($"Cannot upload file {file.FileName} to uri {selectelRequest.RequestUri}.", e);
                    continue;
                }
                // Files with non-success status codes are skipped as well, so the returned array
                // may be shorter than the input while keeping its order. An empty list yields an
                // empty array.
                if (response.IsSuccessStatusCode) {
                    uploadedPaths.Add(selectelRequest.RequestUri.ToString());
                }
                else {
                    Log.Warn(
                        $"Cannot upload file {file.FileName} to uri {selectelRequest.RequestUri}. Http status code {response.StatusCode}.");
                }
            }

            return uploadedPaths.ToArray();
        }
    }
}
