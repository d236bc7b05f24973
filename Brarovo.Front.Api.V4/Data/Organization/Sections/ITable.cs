using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Organization.Sections
{
	/// <summary>
	/// Столик.
	/// </summary>
	public interface ITable : ISerializable, IEntity
	{
		/// <summary>
		/// Номер столика.
		/// </summary>
		int Number { get; }
	}
}
