/*
 * Named category entity that IProduct.Category refers to.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IProductCategory : System.Runtime.Serialization.ISerializable, V4.Data.Common.IEntity
	{
		string Name { get; }
	}
}
