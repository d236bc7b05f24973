/*
 * Product and amount settings of a child modifier, shared by the assortment and order-level child
 * modifier interfaces.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IChildModifierBase : System.Runtime.Serialization.ISerializable
	{
		IProduct Product { get; }
		int DefaultAmount { get; }
		bool HideIfDefaultAmount { get; }
		int MinimumAmount { get; }
		int MaximumAmount { get; }
		bool AmountIndependentOfParentAmount { get; }
	}
}
