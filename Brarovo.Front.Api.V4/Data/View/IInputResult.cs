using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Результат ввода; конкретный вид (номер, карта, телефон, штрихкод) задают производные интерфейсы.
	/// </summary>
	public interface IInputResult : ISerializable
	{
	}
}
