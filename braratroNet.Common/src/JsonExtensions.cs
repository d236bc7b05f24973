using System;
using System.IO;
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json;

namespace braratroNet.Common
{
	/// <summary>
	/// JSON as exchanged with the main server. Members typed object (e.g. command parameters)
	/// carry their type name, so they come back as the type that was sent.
	/// </summary>
	public static class JsonExtensions
	{
		private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
		{
			TypeNameHandling = TypeNameHandling.Auto
		};

		public static string ToJson(this object value)
		{
			return JsonConvert.SerializeObject(value, Settings);
		}

		public static T FromJson<T>(this string json)
		{
			return JsonConvert.DeserializeObject<T>(json, Settings);
		}

		/// <summary>
		/// GZip of the UTF-8 text, as Base64.
		/// </summary>
		public static string Compress(this string value)
		{
			using (var output = new MemoryStream())
			{
				using (var gzip = new GZipStream(output, CompressionMode.Compress))
				{
					var bytes = Encoding.UTF8.GetBytes(value);
					gzip.Write(bytes, 0, bytes.Length);
				}
				return Convert.ToBase64String(output.ToArray());
			}
		}

		/// <summary>
		/// JSON text (an object, array or string) is returned as it is; anything else is taken as
		/// the output of Compress and unpacked.
		/// </summary>
		public static string UncompressJsonIfNeeded(this string value)
		{
			var trimmed = value.TrimStart();
			if (trimmed.Length == 0 || trimmed[0] == '{' || trimmed[0] == '[' || trimmed[0] == '"')
				return value;
			using (var gzip = new GZipStream(new MemoryStream(Convert.FromBase64String(trimmed)), CompressionMode.Decompress))
			using (var reader = new StreamReader(gzip, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
