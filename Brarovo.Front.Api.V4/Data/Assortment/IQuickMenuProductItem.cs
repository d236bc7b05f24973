/*
 * Quick menu cell that refers to a single product.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IQuickMenuProductItem : System.Runtime.Serialization.ISerializable, V4.Data.Assortment.IQuickMenuItem
	{
		IProduct Product { get; }
	}
}
