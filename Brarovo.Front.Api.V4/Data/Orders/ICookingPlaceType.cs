using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Orders
{
	/// <summary>
	/// Тип места приготовления.
	/// </summary>
	public interface ICookingPlaceType : ISerializable
	{
		/// <summary>
		/// Идентификатор типа места приготовления.
		/// </summary>
		Guid Id { get; }

		/// <summary>
		/// Имя типа места приготовления.
		/// </summary>
		string Name { get; }
	}
}
