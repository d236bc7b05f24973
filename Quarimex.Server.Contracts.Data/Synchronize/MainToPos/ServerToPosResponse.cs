using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.MainToPos
{
	/// <summary>
	/// Конверт ответа главного сервера: статус, текст ошибки и тело ответа (JSON, возможно сжатый).
	/// </summary>
	[DataContract(Name = "serverToPosResponse")]
	public class ServerToPosResponse
	{
		[DataMember(Name = "status", IsRequired = true)]
		public ResponseStatus Status { get; set; }

		[DataMember(Name = "errorText")]
		public string ErrorText { get; set; }

		[DataMember(Name = "body")]
		public string Body { get; set; }
	}
}
