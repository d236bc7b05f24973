namespace Brarovo.Front.Api.V4.Data.Brd
{
	public interface IAddress : System.Runtime.Serialization.ISerializable
	{
		/// <summary>
		/// Регион
		/// </summary>
		IRegion Region { get; }

		/// <summary>
		/// Улица
		/// </summary>
		IStreet Street { get; }

		/// <summary>
		/// Дом
		/// </summary>
		string House { get; }

		/// <summary>
		/// Строение
		/// </summary>
		string Building { get; }

		/// <summary>
		/// Квартира
		/// </summary>
		string Flat { get; }

		/// <summary>
		/// Подъезд
		/// </summary>
		string Entrance { get; }

		/// <summary>
		/// Этаж
		/// </summary>
		string Floor { get; }

		/// <summary>
		/// Домофон
		/// </summary>
		string Doorphone { get; }

		/// <summary>
		/// Уникальный идентификатор адреса в сторонней системе картографии
		/// </summary>
		string ExternalCartographyId { get; }

		/// <summary>
		/// Дополнительная информация
		/// </summary>
		string AdditionalInfo { get; }
	}
}
