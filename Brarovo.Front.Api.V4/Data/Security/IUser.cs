using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Security
{
	/// <summary>
	/// Пользователь.
	/// </summary>
	public interface IUser : ISerializable, IEntity
	{
		/// <summary>
		/// Имя.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Сессия пользователя открыта.
		/// </summary>
		bool IsSessionOpen { get; }

		/// <summary>
		/// Сотовый телефон.
		/// </summary>
		string CellPhone { get; }
	}
}
