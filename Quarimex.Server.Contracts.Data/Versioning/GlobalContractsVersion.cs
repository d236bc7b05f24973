namespace Quarimex.Server.Contracts.Versioning
{
	/// <summary>
	/// Версия контрактов; POS всегда отправляет последнюю.
	/// </summary>
	public enum GlobalContractsVersion
	{
		V1
	}
}
