/*
 * Named city entity with an active flag.
 */
namespace Brarovo.Front.Api.V4.Data.Brd
{
	public interface ICity : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }

		bool IsActive { get; }
	}
}
