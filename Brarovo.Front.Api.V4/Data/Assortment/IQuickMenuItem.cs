namespace Brarovo.Front.Api.V4.Data.Assortment
{
	/// <summary>
	/// Ячейка страницы быстрого меню: продукт или группа продуктов.
	/// </summary>
	public interface IQuickMenuItem : System.Runtime.Serialization.ISerializable
	{
	}
}
