/*
 * Product group with its child modifiers as a mutable list, plus amount limits for the group.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public interface IGroupModifier : System.Runtime.Serialization.ISerializable
	{
		IProductGroup ProductGroup { get; }
		System.Collections.Generic.List<IChildModifier> Items { get; }
		int MinimumAmount { get; }
		int MaximumAmount { get; }
	}
}
