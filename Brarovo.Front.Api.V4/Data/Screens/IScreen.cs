using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.Screens
{
	/// <summary>
	/// Окно фронта.
	/// </summary>
	public interface IScreen : ISerializable
	{
	}
}
