namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// Пол гостя.
	/// </summary>
	public enum Sex
	{
		/// <summary>
		/// NotSpecified is the default value 0.
		/// </summary>
		NotSpecified,
		Male,
		Female
	}
}
