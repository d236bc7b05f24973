using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Common
{
	/// <summary>
	/// Сущность с ревизией.
	/// </summary>
	public interface IVersionedEntity : ISerializable, IEntity
	{
		/// <summary>
		/// Ревизия сущности.
		/// </summary>
		/// <remarks>
		/// Гарантированно не равна нулю.
		/// </remarks>
		int Revision { get; }
	}
}
