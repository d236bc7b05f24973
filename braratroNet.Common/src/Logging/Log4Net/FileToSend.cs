namespace braratroNet.Common.Logging.Log4Net
{
	/// <summary>
	/// A file read into memory to be uploaded under its name.
	/// </summary>
	public class FileToSend
	{
		public FileToSend(byte[] fileContent, string fileName)
		{
			FileContent = fileContent;
			FileName = fileName;
		}

		public byte[] FileContent { get; }

		public string FileName { get; }

		public long SizeInBytes => FileContent.Length;
	}
}
