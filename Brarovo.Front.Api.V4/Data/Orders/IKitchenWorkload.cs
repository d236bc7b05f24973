using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Информация об использовании одного типа кухни.
	/// </summary>
	public interface IKitchenWorkload : ISerializable
	{
		/// <summary>
		/// Тип места приготовления.
		/// </summary>
		ICookingPlaceType CookingPlaceType { get; }
		
		/// <summary>
		/// Загрузка одной кухни данного типа в минутах.
		/// </summary>
		int KitchenWorkloadInMinutes { get; }
		
		/// <summary>
		/// Количество поваров доступных для этого типа кухни.
		/// </summary>
		int CookCount { get; }
	}
}
