using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Brd
{
	/// <summary>
	/// Маркетинговый источник (способ рекламы).
	/// </summary>
	public interface IMarketingSource : ISerializable, IEntity
	{
		/// <summary>
		/// Название источника.
		/// </summary>
		string Name { get; }
	}
}
