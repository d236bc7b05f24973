namespace Quarimex.Pos.Domain.BO.Certificate
{
	/// <summary>
	/// Declaration order sets the values: SingleUse 0, MultipleUse 1.
	/// </summary>
	public enum CertificateType
	{
		/// <summary>
		/// Сертификат на однократное использование.
		/// </summary>
		SingleUse,

		/// <summary>
		/// Многократное использование сертификата.
		/// </summary>
		MultipleUse
	}

	/// <summary>
	/// Inactive is 0, so an unset status reads as Inactive.
	/// </summary>
	public enum CertificateStatus
	{
		/// <summary>
		/// Не активирован.
		/// </summary>
		Inactive,

		/// <summary>
		/// Активирован.
		/// </summary>
		Activated,

		/// <summary>
		/// Заблокирован.
		/// </summary>
		Blocked
	}
}
