/*
 * Named page whose cells form a two-dimensional grid of items.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IQuickMenuPage : System.Runtime.Serialization.ISerializable
	{
		string Name { get; }

		IQuickMenuItem[,] Items { get; }
	}
}
