using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Комментарий к позиции заказа
	/// </summary>
	public interface IOrderItemProductComment : ISerializable
	{
		/// <summary>
		/// Текст комментария
		/// </summary>
		string Comment { get; }
		/// <summary>
		/// Помечен ли на удаление
		/// </summary>
		bool Deleted { get; }
	}
}
