/*
 * Declares the two WCF contracts the POS service exposes: one for configuration, health and local
 * database administration, one for guest operations. Only the guest operations declare FrontFault
 * as a fault contract, so only their typed faults reach the client as FaultException<FrontFault>.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using braratroNet.Service.Contracts.Front.Exceptions;
using Quarimex.Pos.Contracts.Data;

namespace Quarimex.Pos.Contracts
{
	/// <summary>
	/// The POS service's configuration, health and database administration, called by the front.
	/// </summary>
	[ServiceContract]
	public interface IQuarimexPosConfigurationService
	{
		[OperationContract]
		void UpdateSettings(QuarimexPosSettings settings);

		[OperationContract]
		PingResult Ping();

		/// <summary>
		/// The only operation returning Task; WCF treats it as an asynchronous operation, while
		/// ForceSynchronize is synchronous.
		/// </summary>
		[OperationContract]
		Task ForceGetCommands();

		[OperationContract]
		void ForceSynchronize();

		/// <summary>
		/// The database calls take their own login and password, separate from the stored settings.
		/// </summary>
		[OperationContract]
		void RestartLocalDbInstance(string login, string password);

		[OperationContract]
		void BackupLocalDbInstance(string login, string password);

		[OperationContract]
		GrantAccessResult GrantAccess(string login, string password, string userName);
	}

	/// <summary>
	/// Guests of the loyalty program: search, registration, cards, wallets, certificates, referrers.
	/// </summary>
	[ServiceContract]
	public interface IQuarimexGuestsService
	{
		[OperationContract, FaultContract(typeof(FrontFault))]
		void BindCardToPhone(Data.Guests.BindCardToPhoneRequest request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		Data.Guests.UserWalletsResult GetUserWallets(Data.Guests.UserWalletsRequest request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		Data.Guests.CertificateInfoResult GetCertificateInfo(Data.Guests.CertificateInfoRequest request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		void RegisterGuest(Data.Guests.RegisterGuestRequest request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		Data.Guests.AuthorizeResult TryFindGuest(AuthData authData);

		[OperationContract, FaultContract(typeof(FrontFault))]
		void SetGuestFindFaceId(Data.Guests.SetGuestFindFaceIdRequest request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		bool CheckGuestHasFindFaceId(AuthData authData);

		/// <summary>
		/// Both referrer calls answer with ReferrerInfo: the name, phone and email.
		/// </summary>
		[OperationContract, FaultContract(typeof(FrontFault))]
		Data.Guests.ReferrerInfo SetReferrer(Data.Guests.SetReferrerRequest request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		Data.Guests.ReferrerInfo GetReferrerInfo(AuthData request);

		[OperationContract, FaultContract(typeof(FrontFault))]
		void ActivateCertificate(Data.Guests.ActivateCertificateRequest request);
	}
}
