namespace braratroBiz.Auth.Security
{
	/// <summary>
	/// An access token issued to an API client.
	/// </summary>
	public interface IAccessToken
	{
	}

	/// <summary>
	/// What a simple access token carries.
	/// </summary>
	public class SimpleAccessTokenData
	{
	}

	/// <summary>
	/// Issues and checks access tokens carrying TData.
	/// </summary>
	public interface IAccessTokenService<TData, TToken> where TToken : IAccessToken
	{
	}
}
