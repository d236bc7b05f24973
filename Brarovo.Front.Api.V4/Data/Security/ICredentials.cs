namespace Brarovo.Front.Api.V4.Data.Security
{
	/// <summary>
	/// Данные для авторизации, выдаваемые IOperationService.AuthenticateByPin.
	/// </summary>
	public interface ICredentials
	{
	}
}
