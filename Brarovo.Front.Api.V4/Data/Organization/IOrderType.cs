using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Тип заказа.
	/// </summary>
	public interface IOrderType : ISerializable, IEntity
	{
		/// <summary>
		/// Имя типа заказа.
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Тип службы обслуживания.
		/// </summary>
		OrderServiceType OrderServiceType { get; }

		/// <summary>
		/// Тип по умолчанию для соответствующего типа службы обслуживания.
		/// </summary>
		bool IsDefaultForServiceType { get; }

		/// <summary>
		/// Тип заказа доступен в использовании
		/// </summary>
		bool IsActive { get; }
	}
}
