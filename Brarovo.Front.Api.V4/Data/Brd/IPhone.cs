/*
 * Serializable phone entry of a client, flagged when it is the main number.
 */
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	public interface IPhone : ISerializable
	{
		string Value { get; }
		bool IsMain { get; }
	}
}
