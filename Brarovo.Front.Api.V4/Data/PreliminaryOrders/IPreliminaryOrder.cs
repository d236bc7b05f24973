using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.PreliminaryOrders
{
	/// <summary>
    /// Предварительный заказ, полученный из сервиса доставки
    /// </summary>
    public interface IPreliminaryOrder : ISerializable, IEntity
	{
        /// <summary>
	    /// Время получения заказа в системе
	    /// </summary>
	    DateTime CreateTime { get; }

		/// <summary>
		/// Номер заказа
		/// </summary>
		string Number { get; }

        /// <summary>
        /// Название системы источника предварительного заказа
        /// </summary>
        string OriginName { get; }

		/// <summary>
		/// Позиции заказа
		/// </summary>
		List<IPreliminaryOrderItemProduct> Products { get; }
    }
}
