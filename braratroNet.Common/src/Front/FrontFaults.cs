using System;
using System.ServiceModel;
using braratroNet.Common;
using braratroNet.Common.Exceptions;

namespace braratroNet.Service.Contracts.Front.Exceptions
{
	/// <summary>
	/// The fault the front receives for a failed call: its reason is the text to show, its code the
	/// fault reason of a BraratroNetException or the exception's type name.
	/// </summary>
	public static class FrontFaults
	{
		public static FaultException Create(string message, Exception exception)
		{
			var code = (exception as BraratroNetException)?.Reason.ToString() ?? exception.GetType().Name;
			return new FaultException(new FaultReason(exception.GetUserMessage(message)), new FaultCode(code));
		}
	}
}
