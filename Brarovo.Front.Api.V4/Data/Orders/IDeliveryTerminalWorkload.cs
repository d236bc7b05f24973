using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Информация об использовании ресурсов системы доставки.
	/// </summary>
	public interface IDeliveryTerminalWorkload : ISerializable
	{
		/// <summary>
		/// В каждом элементе содержится данные о загрузке всех кухонь данного типа
		/// с учетом ограничений потоков для каждой из кухонь.
		/// </summary>
		List<IKitchenWorkload> KitchenWorkload { get; }
		
		/// <summary>
		/// Количество курьеров.
		/// </summary>
		int CouriersCount { get; }
		
		/// <summary>
		/// Время работы системы - пиковое или нет.
		/// </summary>
		bool IsTimePeak { get; }
	}
}
