using System.Collections.Generic;

namespace RabbitMqClient
{
	public static class RabbitMqUtils
	{
		/// <summary>
		/// Arguments of a response queue that the broker deletes after it is unused for the given milliseconds.
		/// </summary>
		public static IDictionary<string, object> ResponseQueueArgs(int expires)
		{
			return new Dictionary<string, object> { ["x-expires"] = expires };
		}
	}
}
