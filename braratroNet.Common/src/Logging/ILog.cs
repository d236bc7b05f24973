using System;

namespace braratroNet.Common.Logging
{
	/// <summary>
	/// log4net's logger with an exception-first Error overload.
	/// </summary>
	public interface ILog : log4net.ILog
	{
		void Error(Exception exception, string message);
	}
}
