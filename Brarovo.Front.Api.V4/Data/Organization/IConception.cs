using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Organization.Sections;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Концепция.
	/// </summary>
	public interface IConception : ISerializable, IEntity
	{
		/// <summary>
		/// Название концепции.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Код концепции.
		/// </summary>
		string Code { get; }
	}
}
