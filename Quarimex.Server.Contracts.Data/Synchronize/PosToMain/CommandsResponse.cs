/*
 * The POS's reply to the main server's commands. Each Create overload sets Success and attaches at
 * most one upload result; CreateError sets Failed with a text.
 */
using System.Runtime.Serialization;

namespace Quarimex.Server.Contracts.Data.Synchronize.PosToMain
{
	/// <summary>
	/// Ответ POS на команды главного сервера.
	/// </summary>
	[DataContract(Name = "commandsResponse")]
	public class CommandsResponse
	{
		/// <summary>
		/// None of the factories here produces Maintenance.
		/// </summary>
		[DataMember(Name = "status", IsRequired = true)]
		public ResponseStatus Status { get; set; }

		[DataMember(Name = "errorText")]
		public string ErrorText { get; set; }

		/// <summary>
		/// Set only by Create(UploadedLogs); null in every other reply.
		/// </summary>
		[DataMember(Name = "uploadedLogs")]
		public UploadedLogs UploadedLogs { get; set; }

		/// <summary>
		/// Set only by Create(UploadedDatabase); null in every other reply.
		/// </summary>
		[DataMember(Name = "uploadedDatabase")]
		public UploadedDatabase UploadedDatabase { get; set; }

		public static CommandsResponse Create()
		{
			return new CommandsResponse { Status = ResponseStatus.Success };
		}

		public static CommandsResponse Create(UploadedLogs uploadedLogs)
		{
			return new CommandsResponse { Status = ResponseStatus.Success, UploadedLogs = uploadedLogs };
		}

		public static CommandsResponse Create(UploadedDatabase uploadedDatabase)
		{
			return new CommandsResponse { Status = ResponseStatus.Success, UploadedDatabase = uploadedDatabase };
		}

		public static CommandsResponse CreateError(string errorText)
		{
			return new CommandsResponse { Status = ResponseStatus.Failed, ErrorText = errorText };
		}
	}
}
