/*
 * Product kinds with explicit values, so each member keeps its number.
 */
namespace Brarovo.Front.Api.V4.Data.Assortment
{
	public enum ProductType
	{
		Goods = 0,
		Dish = 1,
		Modifier = 2,
		Service = 3,
		Rate = 4,
		Petrol = 5,
		HalfFinishedGoods = 6,
		ExternalGoods = 7
	}
}
