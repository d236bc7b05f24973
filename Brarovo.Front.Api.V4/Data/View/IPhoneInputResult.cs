using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Результат ввода телефонного номера.
	/// </summary>
	public interface IPhoneInputResult : ISerializable, IInputResult
	{
		/// <summary>
		/// Телефонный номер.
		/// </summary>
		string PhoneNumber { get; }
	}
}
