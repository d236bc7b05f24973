using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Exceptions
{
	/// <summary>
	/// Заглушка не имеет возможности выполнить запрошенное действие
	/// </summary>
	[Serializable]
	public sealed class EntityStubUsingException : FrontApiException
	{
		public EntityStubUsingException(string message)
			: base(message)
		{
		}

		private EntityStubUsingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
