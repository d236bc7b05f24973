namespace Brarovo.Front.Api.V4.Data.Assortment
{
	/// <summary>
	/// Одиночный модификатор продукта в номенклатуре.
	/// </summary>
	public interface ISimpleModifier : System.Runtime.Serialization.ISerializable, ISimpleModifierBase
	{
	}
}
