/*
 * Quick menu cell that refers to a product group.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IQuickMenuProductGroupItem : System.Runtime.Serialization.ISerializable, V4.Data.Assortment.IQuickMenuItem
	{
		IProductGroup ProductGroup { get; }
	}
}
