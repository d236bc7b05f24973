namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Тип службы доставки.
	/// </summary>
	public enum DeliverySettingsServiceType
	{
		/// <summary>
		/// Служба курьерской доставки.
		/// </summary>
		CourierOnly = 0,

		/// <summary>
		/// Служба доставки самовывоза.
		/// </summary>
		SelfServiceOnly = 1,

		/// <summary>
		/// Служба курьерской доставки и самовывоза.
		/// </summary>
		CourierAndSelfService = 2
	}
}
