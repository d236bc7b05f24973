using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using braratroNet.Common;
using braratroNet.Common.Exceptions;

namespace braratroNet.Service.Contracts.Front.Exceptions
{
	/// <summary>
	/// Detail of a failed call as the front receives it (declare it with [FaultContract]).
	/// </summary>
	[DataContract]
	public class FrontFault
	{
		[DataMember] public string Message { get; set; }
		[DataMember] public string UserMessage { get; set; }
		[DataMember] public string Reason { get; set; }
	}

	public static class FrontFaults
	{
		/// <summary>
		/// The fault's reason is the text to show; Reason is a BraratroNetException's fault reason or
		/// the exception's type name.
		/// </summary>
		public static FaultException<FrontFault> Create(string message, Exception exception)
		{
			var fault = new FrontFault
			{
				Message = message,
				UserMessage = exception.GetUserMessage(message),
				Reason = (exception as BraratroNetException)?.Reason.ToString() ?? exception.GetType().Name
			};
			return new FaultException<FrontFault>(fault, new FaultReason(fault.UserMessage), new FaultCode(fault.Reason));
		}
	}
}
