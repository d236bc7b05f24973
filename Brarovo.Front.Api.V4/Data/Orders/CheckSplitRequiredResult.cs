/*
 * Three-level answer on whether a check split is off, allowed or required.
 */
namespace Brarovo.Front.Api.V4.Data.Orders
{
	public enum CheckSplitRequiredResult
	{
		Disabled = 0, Allowed = 1, Required = 2
	}
}
