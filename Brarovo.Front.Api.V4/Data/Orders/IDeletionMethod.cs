using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Способ удаления элемента заказа.
	/// </summary>
	public interface IDeletionMethod : ISerializable
	{
		/// <summary>
		/// Уникальный идентификатор способа удаления.
		/// </summary>
		/// <remarks>
		/// Задается разработчиком.
		/// </remarks>
		string Id { get; }
		
		/// <summary>
		/// Тип удаления.
		/// </summary>
		IRemovalType RemovalType { get; }

		/// <summary>
		/// Комментарий.
		/// </summary>
		string Comment { get; }
	}
}
