namespace Brarovo.Front.Api.V4.Data.Settings
{
	/// <summary>
	/// Неизменяемая настройка.
	/// </summary>
	public interface ISetting
	{
		/// <summary>
		/// Ключ настройки.
		/// </summary>
		string Key { get; }
	}
}
