using System;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Ресторан.
	/// </summary>
	public interface IRestaurant : ISerializable, IEntity
	{
		/// <summary>
		/// Отображаемое название юр. лица.
		/// </summary>
		string CompanyName { get; }

		/// <summary>
		/// Идентификатор подразделения (ресторана).
		/// </summary>
		Guid DepartmentId { get; }

		/// <summary>
		/// Параметры валюты.
		/// </summary>
		ICurrencySettings Currency { get; }
	}
}
