using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Ценовая категория.
	/// </summary>
	public interface IPriceCategory : ISerializable, IEntity
	{
		/// <summary>
		/// Название категории.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Удалена.
		/// </summary>
		bool Deleted { get; }

		/// <summary>
		/// Код категории.
		/// </summary>
		string Code { get; }

		/// <summary>
		/// Можно активировать вручную.
		/// </summary>
		bool CanApplyManually { get; }
	}
}
