namespace Quarimex.Server.Contracts.Versioning
{
	/// <summary>
	/// Метод главного сервера, вызываемый запросом POS.
	/// </summary>
	public enum MethodType
	{
		UniformMethod,
		GetServerCommands
	}
}
