namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Members are distinct bits (1, 2, 4, 8), so modes combine, e.g. Card | Phone = 3.
	/// </summary>
	public enum GuestsCheckinMode : byte
	{
		None = 0,
		Card = 1,
		Phone = 1 << 1,
		FindFaceId = 1 << 2,

		/// <summary>
		/// Deleted guests are found too.
		/// </summary>
		IncludeDeleted = 1 << 3
	}
}
