using System.Runtime.Serialization;

namespace Brarovo.Front.Api.V4.Data.View
{
	/// <summary>
	/// Результат ввода карты.
	/// </summary>
	public interface ICardInputResult : ISerializable, IInputResult
	{
		/// <summary>
		/// Полный трек карты.
		/// </summary>
		string FullCardTrack { get; }

		/// <summary>
		/// Трек 1.
		/// </summary>
		string Track1 { get; }

		/// <summary>
		/// Трек 2.
		/// </summary>
		string Track2 { get; }

		/// <summary>
		/// Трек 3.
		/// </summary>
		string Track3 { get; }
	}
}
