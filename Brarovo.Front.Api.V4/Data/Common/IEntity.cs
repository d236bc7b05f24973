using System;
using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Common
{
	/// <summary>
	/// Сущность.
	/// </summary>
	public interface IEntity : ISerializable
	{
		/// <summary>
		/// Идентификатор сущности.
		/// </summary>
		Guid Id { get; }
	}
}
