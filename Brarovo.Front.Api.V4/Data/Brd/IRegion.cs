/*
 * Named serializable entity; its identity comes from the inherited Id property.
 */
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	public interface IRegion : ISerializable, IEntity
	{
		string Name { get; }
	}
}
