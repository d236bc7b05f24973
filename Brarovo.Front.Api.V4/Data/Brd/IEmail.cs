/*
 * Serializable e-mail entry of a client, with a main-address flag.
 */
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	public interface IEmail : ISerializable
	{
		string Value { get; }
		bool IsMain { get; }
	}
}
