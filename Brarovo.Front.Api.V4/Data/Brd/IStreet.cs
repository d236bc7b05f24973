using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Улица города.
	/// </summary>
	public interface IStreet : ISerializable, IEntity, IVersionedEntity
	{
		/// <summary>
		/// Название улицы.
		/// </summary>
		string Name { get; }
		
		/// <summary>
		/// Признак того, что элемент активен (не удален).
		/// </summary>
		bool IsActive { get; }

		/// <summary>
		/// Город.
		/// </summary>
		ICity City { get; }
	}
}
