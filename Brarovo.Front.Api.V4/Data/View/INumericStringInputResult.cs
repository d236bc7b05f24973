using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Результат ввода цифровой строки.
	/// </summary>
	public interface INumericStringInputResult : ISerializable, IInputResult
	{
		/// <summary>
		/// Строка, состоящая только из цифр.
		/// </summary>
		string NumericString { get; }
	}
}
