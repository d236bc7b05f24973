/*
 * Product and amount settings of a single modifier, shared by the assortment and order-level
 * variants.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface ISimpleModifierBase : System.Runtime.Serialization.ISerializable
	{
		IProduct Product { get; }

		int MinimumAmount { get; }

		int MaximumAmount { get; }

		int DefaultAmount { get; }

		bool AmountIndependentOfParentAmount { get; }
	}
}
