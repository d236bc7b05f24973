using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Причина отмены доставки.
	/// </summary>
	public interface IDeliveryCancelCause : ISerializable, IEntity
	{
		/// <summary>
		/// Название причины.
		/// </summary>
		string Name { get; }
	}
}
