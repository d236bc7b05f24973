using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.View;

namespace Brarovo.Front.Api.V4.Data.Organization.Sections
{
	/// <summary>
	/// Схема зала.
	/// </summary>
	public interface ISectionSchema : ISerializable, IEntity
	{
		/// <summary>
		/// Ширина.
		/// </summary>
		int Width { get; }

		/// <summary>
		/// Высота.
		/// </summary>
		int Height { get; }

		/// <summary>
		/// Элементы-метки.
		/// </summary>
		ReadOnlyCollection<RestaurantSectionMark> MarkElements { get; }

		/// <summary>
		/// Элементы-картинки.
		/// </summary>
		ReadOnlyCollection<RestaurantSectionImage> ImageElements { get; }

		/// <summary>
		/// Элементы-столики.
		/// </summary>
		ReadOnlyCollection<RestaurantSectionTable> TableElements { get; }

		/// <summary>
		/// Элементы-прямоугольники.
		/// </summary>
		ReadOnlyCollection<RestaurantSectionRectangle> RectangleElements { get; }

		/// <summary>
		/// Элементы-эллипсы.
		/// </summary>
		ReadOnlyCollection<RestaurantSectionEllipse> EllipseElements { get; }
	}
}
