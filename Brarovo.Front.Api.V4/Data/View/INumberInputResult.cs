using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Результат ввода номера.
	/// </summary>
	public interface INumberInputResult : ISerializable, IInputResult
	{
		/// <summary>
		/// Число.
		/// </summary>
		int Number { get; }
	}
}
