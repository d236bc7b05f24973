using System;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Terminal group settings.
	/// </summary>
	public interface ITerminalsGroup : ISerializable, IEntity
	{
		/// <summary>
		/// Наименование группы
		/// </summary>
		string Name { get; }

		/// <summary>
		/// Печатать пречек при закрытии заказа
		/// </summary>
		bool ServicePrintOnOrderExit { get; }

		/// <summary>
		/// Ценовая категория
		/// </summary>
		Guid? ClientPriceCategoryId { get; }

		/// <summary>
		/// Максимальное количество курсов.
		/// </summary>
		int MaxCourseNumber { get; }
	}
}
