using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Тип удаления.
	/// </summary>
	public interface IRemovalType : ISerializable, IEntity
	{
		/// <summary>
		/// Название типа удаления.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Тип списания.
		/// </summary>
		WriteoffType WriteoffType { get; }

		/// <summary>
		/// Требуется ли комментарий при выборе этого типа удаления.
		/// </summary>
		bool CommentRequired { get; }
	}
}
