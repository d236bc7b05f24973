using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Результат ввода штрихкода.
	/// </summary>
	public interface IBarcodeInputResult : ISerializable, IInputResult
	{
		/// <summary>
		/// Штрихкод.
		/// </summary>
		string Barcode { get; }
	}
}
