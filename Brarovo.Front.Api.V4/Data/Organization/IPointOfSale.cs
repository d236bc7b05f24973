using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Точка продаж.
	/// </summary>
	public interface IPointOfSale : ISerializable, IEntity
	{
		/// <summary>
		/// Признак головной точки.
		/// </summary>
		bool IsMain { get; }

		/// <summary>
		/// Концепция ресторана, для которого применяется точка продаж.
		/// </summary>
		IConception Conception { get; }
	}
}
