using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Organization
{
	/// <summary>
	/// Рабочая станция.
	/// </summary>
	public interface IHostTerminal : ISerializable
	{
		/// <summary>
		/// Признак совместимости с плагинами, работающими в единственном экземпляре.
		/// </summary>
		bool SingleInstancePluginsCompatible { get; }
	}
}
