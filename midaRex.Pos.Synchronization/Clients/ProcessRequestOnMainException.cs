/*
 * Thrown when the main server answers a request with a failure or nothing at all.
 */
using System;
using braratroNet.Common;
using braratroNet.Common.Logging;

namespace midaRex.Pos.Synchronization.Clients
{
	public class ProcessRequestOnMainException : ApplicationException
	{
		public ProcessRequestOnMainException(string errorMessage) : base(errorMessage)
		{
		}
	}
}
