namespace Quarimex.Server.Contracts
{
	/// <summary>
	/// Статус ответа главного сервера.
	/// </summary>
	public enum ResponseStatus
	{
		Success,
		Failed,
		Maintenance
	}
}
