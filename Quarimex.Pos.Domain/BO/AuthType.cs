namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Тип авторизации для гостя.
	/// </summary>
	public enum AuthType : byte
	{
		/// <summary>
		/// Default value 0, meaning no authorization method is chosen. The underlying type is byte,
		/// so the members follow in declaration order from 0.
		/// </summary>
		None,

		/// <summary>
		/// Трек магнитной карты.
		/// </summary>
		CardTrack,

		/// <summary>
		/// Номер карты.
		/// </summary>
		CardNumber,

		/// <summary>
		/// Телефон
		/// </summary>
		Phone,

		/// <summary>
		/// ID аккаунта
		/// </summary>
		FindFaceId,

		/// <summary>
		/// Номер сертификата.
		/// </summary>
		Certificate,

		/// <summary>
		/// Электронный адрес
		/// </summary>
		Email,
	}
}
