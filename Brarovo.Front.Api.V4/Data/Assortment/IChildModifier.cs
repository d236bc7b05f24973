namespace Brarovo.Front.Api.V4.Data.Assortment
{
	/// <summary>
	/// Дочерний модификатор группового модификатора в номенклатуре.
	/// </summary>
	public interface IChildModifier : System.Runtime.Serialization.ISerializable, IChildModifierBase
	{
	}
}
