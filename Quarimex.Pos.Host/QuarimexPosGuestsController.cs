/*
 * Serves the guest-facing service operations: binding cards to phones, reading wallets and
 * certificate info, registering and finding guests, storing FindFace ids, managing referrers and
 * activating certificates. Each public method passes a lambda, a resource message and some request
 * values to the base class's transacted wrapper. Inside that lambda it calls ValidateSettings on
 * the same session and then a private Internal method. The Internal methods check their input,
 * read OrganizationSettings for culture and the include-deleted check-in flag, resolve the guest
 * through GuestsHelper, and then read or change data through Repositories.
 */
using System;
using System.Linq;
using Quarimex.Pos.Contracts;
using Quarimex.Pos.Contracts.Data;
using Quarimex.Pos.Contracts.Data.Guests;
using Quarimex.Pos.Converters;
using Quarimex.Pos.Domain;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.Certificate;
using Quarimex.Pos.Domain.BO.Guests;
using Quarimex.Pos.Domain.BO.Transaction;
using Quarimex.Pos.Domain.BO.WirePay;
using Quarimex.Pos.Host.Properties;
using braratroBiz.Auth.Security;
using braratroNet.Common;
using braratroNet.Common.Hibernate;
using braratroNet.Common.Hibernate.DAL;
using LoyaltyProgramEngine.Context;
using braratroNet.Common.Logging;
using braratroNet.Service.Contracts.Front.Exceptions;
using NHibernate;
using PhoneUtils = Brarovo.Framework.Common.PhoneUtils;

namespace Quarimex.Pos.Host
{
	/// <summary>
	/// WCF keeps a single instance of this class and lets calls run on it concurrently, so the
	/// instance is shared by every request. Its fields are only assigned in the constructor, and
	/// each call gets its own session from the wrapper.
	/// </summary>
	[System.ServiceModel.ServiceBehavior(
		InstanceContextMode = System.ServiceModel.InstanceContextMode.Single,
		UseSynchronizationContext = false,
		ConcurrencyMode = System.ServiceModel.ConcurrencyMode.Multiple)]
	[System.ServiceModel.CallbackBehavior(UseSynchronizationContext = false)]
	public class QuarimexPosGuestsController : BaseQuarimexController, IQuarimexGuestsService
	{
		private readonly PosServerState posServerState;
		private readonly IAccessTokenService<SimpleAccessTokenData, IAccessToken> apiAccessTokenService;
		/// <summary>
		/// Used only by SetReferrer, which resets this controller's caches before changing a
		/// referrer.
		/// </summary>
		private readonly QuarimexPosController ordersController;

		/// <summary>
		/// The session manager goes to the base class, which opens the sessions handed to every
		/// lambda below; the other dependencies are kept in readonly fields.
		/// </summary>
		public QuarimexPosGuestsController(HibernateSessionManager sessionManager, PosServerState posServerState, IAccessTokenService<SimpleAccessTokenData, IAccessToken> apiAccessTokenService, QuarimexPosController ordersController)
			: base(sessionManager)
		{
			this.posServerState = posServerState;
			this.apiAccessTokenService = apiAccessTokenService;
			this.ordersController = ordersController;
		}

		public void BindCardToPhone(BindCardToPhoneRequest request)
		{
			// ValidateSettings runs first inside the same session, so a settings problem stops the
			// call before any card or guest is touched. The card and phone number follow the
			// message resource as arguments to the wrapper.
			RunTransactedWrapException(session =>
				{
					ValidateSettings(session);
					BindCardToPhoneInternal(session, request);
				},
				Resources.BindCardToPhoneFailed,
				request.CardNumber,
				request.PhoneNumber);
		}

		public UserWalletsResult GetUserWallets(UserWalletsRequest request)
		{
			return CallTransactedWrapException(session =>
				{
					ValidateSettings(session);
					return GetUserWalletsInternal(session, request);
				},
				Resources.GetUserWalletsFailed,
				request.AuthData.Credential);
		}

		public CertificateInfoResult GetCertificateInfo(CertificateInfoRequest request)
		{
			return CallTransactedWrapException(session =>
				{
					ValidateSettings(session);
					return GetCertificateInfoInternal(session, request);
				},
				Resources.GetCertificateInfoFailed,
				request.Number);
		}

		public void RegisterGuest(RegisterGuestRequest request)
		{
			RunTransactedWrapException(session =>
				{
					ValidateSettings(session);
					RegisterGuestInternal(session, request);
				},
				Resources.RegisterGuestFailed,
				string.Format("{0} {1}", request.Name, request.Surname).Trim(),
				request.PhoneNumber);
		}

		public AuthorizeResult TryFindGuest(AuthData authData)
		{
			return CallTransactedWrapException(session =>
				{
					ValidateSettings(session);
					return TryFindGuestInternal(session, authData);
				},
				Resources.TryGetGuestOperationFailed);
		}

		public void SetGuestFindFaceId(SetGuestFindFaceIdRequest request)
		{
			RunTransactedWrapException(session =>
				{
					ValidateSettings(session);
					// CallContext.Create wraps the session so that the Internal method can read
					// both Session and OrganizationSettings from one object.
					SetGuestFindFaceIdInternal(CallContext.Create(session), request);
				},
				Resources.SetGuestFindFaceIdFailed);
		}

		public bool CheckGuestHasFindFaceId(AuthData authData)
		{
			return CallTransactedWrapException(session =>
				{
					ValidateSettings(session);
					return CheckGuestHasFindFaceIdInternal(CallContext.Create(session), authData);
				},
				Resources.CheckGuestHasFindFaceIdFailed,
				authData.Credential);
		}

		public ReferrerInfo SetReferrer(SetReferrerRequest request)
		{
			return CallTransactedWrapException(session =>
				{
					ValidateSettings(session);
					// The reset happens before SetReferrerInternal runs, so it takes place even
					// when the referrer change later throws.
					ordersController.ResetCaches();
					return SetReferrerInternal(CallContext.Create(session), request);
				},
				Resources.SetReferrerFailed,
				request.ReferrerAuthData,
				request.GuestAuthData);
		}

		public ReferrerInfo GetReferrerInfo(AuthData request)
		{
			return CallTransactedWrapException(session =>
				{
					ValidateSettings(session);
					return GetReferrerInfoInternal(CallContext.Create(session), request);
				},
				Resources.GetReferrerInfoFailed,
				request);
		}

		public void ActivateCertificate(ActivateCertificateRequest request)
		{
			RunTransactedWrapException(session =>
			{
				ValidateSettings(session);
				ActivateCertificateInternal(session, request);
			},
				Resources.ActivateCertificateFailed,
				request.CertificateNumber,
				request.AuthData?.Credential);
		}

		/// <summary>
		/// The phone must be present and match PhoneUtils. It is then normalized with the
		/// organization's culture and written back into the request, so the log line and the guest
		/// lookup both use the normalized form. The card string must not already exist either as a
		/// track or as a number. The guest is then found by phone, or created, and a new card is
		/// added for that guest.
		/// </summary>
		private static void BindCardToPhoneInternal(ISession session, BindCardToPhoneRequest request)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (request == null)
				throw new ArgumentNullException("request");
			if (request.PhoneNumber.IsNullOrWhiteSpace())
				throw new InvalidOperationException("Phone number must be set");
			if (!PhoneUtils.IsMatch(request.PhoneNumber))
				throw new InvalidOperationException("Customer phone number is invalid");
			var organizationSettings = session.GetSingleton<OrganizationSettings>();
			request.PhoneNumber = PhoneUtils.Normalize(request.PhoneNumber, organizationSettings.CultureName);
			var cardNumber = request.CardNumber;
			Log.DebugFormat("BindCardToPhone, {0}, {1}", cardNumber, request.PhoneNumber);

			// Both lookups run before any guest is found or created, so an existing card stops the
			// call without creating a guest.
			var magnetCardByTrack = Repositories.MagnetCard.TryGetGuestIdByTrack(session, cardNumber, false);
			var magnetCardsByNumber = Repositories.MagnetCard.GetGuestIdsByNumber(session, cardNumber, false);

			if (magnetCardByTrack != null)
				throw new BusinessProcessException(
					string.Format("Card with track {0} already exists.", cardNumber),
					string.Format(Resources.BindCardToPhoneFailedCardTrackExists, cardNumber));
			if (magnetCardsByNumber.Count > 0)
				throw new BusinessProcessException(
					string.Format("Card with number {0} already exists.", cardNumber),
					string.Format(Resources.BindCardToPhoneFailedCardNumberExists, cardNumber));
				
			// A guest created here receives the phone number as its name and a null surname,
			// matching the argument order used by RegisterGuestInternal.
			var guest = Repositories.Guest.TryGetByPhone(session, request.PhoneNumber, false)
				?? Repositories.Guest.CreateNewGuest(session, request.PhoneNumber, request.PhoneNumber, null);
			// The same string is passed as both card values, which is why both the track lookup
			// and the number lookup were checked above.
			var magnetCard = new MagnetCard(cardNumber, cardNumber, guest);
			Repositories.MagnetCard.Add(session, magnetCard);
		}

		/// <summary>
		/// Uses AuthorizeGuest rather than TryAuthorizeGuest, and its Guest is read directly. The
		/// organization's IncludeDeleted flag decides whether deleted guests can be matched. The
		/// referrer is loaded only when ReferrerId has a value, and it is passed to ToDto together
		/// with the guest and the wallet DTOs.
		/// </summary>
		private static UserWalletsResult GetUserWalletsInternal(ISession session, UserWalletsRequest request)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (request == null)
				throw new ArgumentNullException("request");
			var walletOperator = new QuarimexPosWalletOperator(session);
			var organizationSettings = session.GetSingleton<OrganizationSettings>();
			Log.DebugFormat("GetUserWallets, {0} ({1})", request.AuthData.Credential, request.AuthData.SearchScope);
			var guest = GuestsHelper.AuthorizeGuest(
				session,
				request.AuthData,
				organizationSettings.GuestsCheckinMode.HasFlag(GuestsCheckinMode.IncludeDeleted),
				organizationSettings.CultureName).Guest;
			var userWallets = walletOperator.GetUserWallets(guest.Id, false);
			var referrer = guest.ReferrerId.HasValue ? Repositories.Guest.GetById(session, guest.ReferrerId.Value) : null;

			var result = new UserWalletsResult(
				guest.ToDto(referrer),
				userWallets.Select(uw => uw.ToDto()));
			Log.InfoFormat("GetUserWallets, {0} ({1}): {2}", request.AuthData.Credential, request.AuthData.SearchScope, result);
			return result;
		}

		/// <summary>
		/// Looks up the guest by the certificate number in the Certificate search scope, with
		/// deleted guests excluded. If that lookup fails, guest stays null and the certificate is
		/// still reported. The method returns null only when no certificate has that number.
		/// </summary>
		private static CertificateInfoResult GetCertificateInfoInternal(ISession session, CertificateInfoRequest request)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (request == null)
				throw new ArgumentNullException("request");
			var organizationSettings = session.GetSingleton<OrganizationSettings>();
			Log.Debug(string.Format("{0}, {1}", "GetCertificateInfo", request.Number));
			var loginData = new AuthData(request.Number, UserSearchScope.Certificate);
			var authGuestResult = GuestsHelper.TryAuthorizeGuest(session, loginData, false, organizationSettings.CultureName);
			Guest guest = null;
			if (authGuestResult.Success)
				guest = authGuestResult.Guest;

			var certificate = Repositories.Certificate.TryGetByNumber(session, request.Number);
			if (certificate == null)
			{
				Log.Info(string.Format("{0}, {1}: certificate not found", "GetCertificateInfo", request.Number));
				return null;
			}
			// The holder name is "LastName Name" and is then trimmed. With no guest, both parts
			// format as empty, so " " trims to "".
			var dto = certificate.ToCardDataExternalDto(string.Format("{0} {1}", guest?.LastName, guest?.Name).Trim());
			var result = new CertificateInfoResult(guest?.ToDto(null), certificate.Balance, dto);
			Log.Info(string.Format("{0}, {1}: {2}", "GetCertificateInfo", request.Number, result));
			return result;
		}

		/// <summary>
		/// Needs at least a phone or a card. The guest is resolved by card first, by track and then
		/// by number. The phone is used only if the card gives no guest. When nothing matches, a
		/// new guest is created, plus a card if one was given. When a guest is found, the method
		/// only refuses deleted guests and updates a changed name. In that case no card is added
		/// and the phone is not stored.
		/// </summary>
		private static void RegisterGuestInternal(ISession session, RegisterGuestRequest request)
		{
			if (session == null)
				throw new ArgumentNullException("session");
			if (request == null)
				throw new ArgumentNullException("request");
			if (request.PhoneNumber.IsNullOrWhiteSpace()
				&& request.CardNumber.IsNullOrWhiteSpace())
				throw new InvalidOperationException("Can not register guest without PhoneNumber and CardNumber");

			// Validation and normalization apply only when a phone is given, so a card-only
			// registration skips PhoneUtils entirely.
			if (!request.PhoneNumber.IsNullOrWhiteSpace())
			{
				var organizationSettings = session.GetSingleton<OrganizationSettings>();
				if (!PhoneUtils.IsMatch(request.PhoneNumber))
					throw new InvalidOperationException("Customer phone number is invalid");
				request.PhoneNumber = PhoneUtils.Normalize(request.PhoneNumber, organizationSettings.CultureName);
			}

			Log.DebugFormat("RegisterGuest, {0}, Phone={1}, CardNumber={2}",
				string.Format("{0} {1}", request.Name, request.Surname).Trim(),
				request.PhoneNumber,
				request.CardNumber);
			Guest guest = null;
			Guid? guestId = null;
			if (!request.CardNumber.IsNullOrWhiteSpace())
			{
				var guestIdByTrack = Repositories.MagnetCard.TryGetGuestIdByTrack(session, request.CardNumber, true);
				// A track match wins. Otherwise the first guest id among those found by number is
				// taken, or null when the list is empty.
				guestId = guestIdByTrack != null
					? guestIdByTrack.GuestId
					: Repositories.MagnetCard.GetGuestIdsByNumber(session, request.CardNumber, true)
						.FirstOrDefault()?.GuestId;
			}
			// The phone lookup is skipped once the card has resolved a guest id. For example, a
			// known card plus an unknown phone resolves to the card's guest.
			if (!request.PhoneNumber.IsNullOrWhiteSpace() && !guestId.HasValue)
				guest = Repositories.Guest.TryGetByPhone(session, request.PhoneNumber, true);
			// Nothing matched, so this branch creates the guest and returns early; the
			// existing-guest handling below never sees a guest created here.
			if (guest == null && !guestId.HasValue)
			{
				var newGuest = Repositories.Guest.CreateNewGuest(session, request.PhoneNumber, request.Name, request.Surname);
				if (!request.CardNumber.IsNullOrWhiteSpace())
				{
					var card = new MagnetCard(request.CardNumber, request.CardNumber, newGuest);
					Repositories.MagnetCard.Add(session, card);
				}

				return;
			}

			var existingGuest = guestId.HasValue
				? Repositories.Guest.GetById(session, guestId.Value)
				: guest;
			// A guest found through either path is refused when deleted, with the DeletedEntity
			// fault reason.
			if (existingGuest.IsDeleted)
				throw new BraratroNetException(
					string.Format("Guest with phone '{0}' is deleted)", existingGuest.Phone),
					string.Format(Resources.GuestIsDeleted, existingGuest.Phone),
					BraratroNetFaultReason.DeletedEntity);
			// The comparison is ordinal string equality, so a change of letter case or a null name
			// in the request also triggers UpdateGuestName.
			if (request.Name != existingGuest.Name
				|| request.Surname != existingGuest.LastName)
				Repositories.Guest.UpdateGuestName(session, existingGuest, request.Name, request.Surname);
			Log.DebugFormat("Guest {0} already exists with id {1} (MainServerId {2}).", request.PhoneNumber, existingGuest.Id, existingGuest.MainServerId);
		}

		/// <summary>
		/// When the lookup result has no guest, ToDto is skipped and the AuthorizeResult carries a
		/// null guest, along with the card track and number from the lookup.
		/// </summary>
		private AuthorizeResult TryFindGuestInternal(ISession session, AuthData authData)
		{
			var result = TryFindGuestInternalAndReturnAuthGuestResult(session, authData);
			return new AuthorizeResult(result.Guest?.ToDto(null), result.CardTrack, result.CardNumber);
		}

		/// <summary>
		/// Shared by TryFindGuest and ActivateCertificate. It passes the organization's
		/// IncludeDeleted flag and culture to GuestsHelper.AuthorizeGuest and returns the raw
		/// AuthGuestResult, so callers can check Success themselves.
		/// </summary>
		private AuthGuestResult TryFindGuestInternalAndReturnAuthGuestResult(ISession session, AuthData authData)
		{
			if (authData == null)
				throw new ArgumentNullException("authData");
			Log.DebugFormat(string.Format("Try find guest, authData {0} (searchScope {1})", authData.Credential, authData.SearchScope));
			var organizationSettings = session.GetSingleton<OrganizationSettings>();
			return GuestsHelper.AuthorizeGuest(
					session,
					authData,
					organizationSettings.GuestsCheckinMode.HasFlag(GuestsCheckinMode.IncludeDeleted),
					organizationSettings.CultureName);
		}

		/// <summary>
		/// First finds any guest that already holds this FindFace id, then authorizes the target
		/// guest. The call is refused if the id belongs to a different guest. Re-sending the id for
		/// the same guest is allowed, and the guest is written only when the stored id actually
		/// differs.
		/// </summary>
		private static void SetGuestFindFaceIdInternal(CallContext context, SetGuestFindFaceIdRequest request)
		{
			if (context == null)
			{
				throw new ArgumentNullException("session");
			}
			if (request == null)
			{
				throw new ArgumentNullException("request");
			}

			var findFaceId = request.FindFaceId;
			Log.DebugFormat("SetGuestFindFaceId, {0}, {1}", findFaceId, request.GuestAuthData);
			var guest = Repositories.Guest.TryGetByFindFaceId(context.Session, findFaceId);
			var result = GuestsHelper.TryAuthorizeGuest(
				context.Session,
				request.GuestAuthData,
				context.OrganizationSettings.GuestsCheckinMode.HasFlag(GuestsCheckinMode.IncludeDeleted),
				context.OrganizationSettings.CultureName);
			if (!result.Success)
			{
				throw new BusinessProcessException(
					string.Format("Guest was not found by '{0}'", request.GuestAuthData),
					result.ErrorMessage);
			}

			var guestToUpdate = result.Guest;
			// A null guest means the id is free. An equal guest means the id is already bound to
			// the target, which is not an error.
			if (guest != null && !guest.Equals(guestToUpdate))
				throw new BusinessProcessException(
					string.Format("FindFace id {0} already bound to guest with phone {1}.", findFaceId, guest.Phone),
					string.Format(Resources.SetGuestFindFaceIdFailedIdExists, guest.Phone));

			if (guestToUpdate.FindFaceId != findFaceId)
			{
				guestToUpdate.FindFaceId = findFaceId;
				Repositories.Guest.Update(context.Session, guestToUpdate);
			}
		}

		/// <summary>
		/// Returns false when the guest is not found or when the guest's FindFace id is null or
		/// empty; it throws nothing for a missing guest.
		/// </summary>
		private static bool CheckGuestHasFindFaceIdInternal(CallContext context, AuthData authData)
		{
			var result = GuestsHelper.TryAuthorizeGuest(
				context.Session,
				authData,
				context.OrganizationSettings.GuestsCheckinMode.HasFlag(GuestsCheckinMode.IncludeDeleted),
				context.OrganizationSettings.CultureName);
			return result.Success && !string.IsNullOrEmpty(result.Guest.FindFaceId);
		}

		/// <summary>
		/// Authorizes the guest first, so every path needs an existing guest. A null referrer list
		/// clears ReferrerId and returns null. Otherwise each referrer credential is tried in
		/// order, and the first success wins. The referrer is then stored unless it is already set,
		/// and its name, phone and email are returned.
		/// </summary>
		private static ReferrerInfo SetReferrerInternal(CallContext context, SetReferrerRequest request)
		{
			if (context == null)
				throw new ArgumentNullException("session");
			if (request == null)
				throw new ArgumentNullException("request");

			Log.DebugFormat("SetReferrer, {0}, {1}", request.GuestAuthData, request.ReferrerAuthData);

			var existingGuestResult = GuestsHelper.TryAuthorizeGuest(
				context.Session,
				request.GuestAuthData,
				context.OrganizationSettings.GuestsCheckinMode.HasFlag(GuestsCheckinMode.IncludeDeleted),
				context.OrganizationSettings.CultureName);
			if (!existingGuestResult.Success)
			{
				throw new BusinessProcessException(
					string.Format("Guest was not found by '{0}'", request.GuestAuthData),
					existingGuestResult.ErrorMessage);
			}

			if (request.ReferrerAuthData == null)
			{
				existingGuestResult.Guest.ReferrerId = null;
				Repositories.Guest.Update(context.Session, existingGuestResult.Guest);
				return null;
			}

			AuthGuestResult referrerGuestResult = null;
			// The referrer lookup passes false instead of the organization's include-deleted flag.
			// An empty list leaves referrerGuestResult null, which the check below turns into an
			// error.
			foreach (var authData in request.ReferrerAuthData)
			{
				referrerGuestResult = GuestsHelper.TryAuthorizeGuest(
					context.Session,
					authData,
					false,
					context.OrganizationSettings.CultureName);
				if (referrerGuestResult.Success)
					break;
			}

			if (referrerGuestResult == null || !referrerGuestResult.Success)
				throw new BusinessProcessException(
					string.Format(
						"Referrer was not found by '{0}'",
						EnumerableExtensions.AsString(request.ReferrerAuthData)),
					referrerGuestResult?.ErrorMessage ?? existingGuestResult.ErrorMessage);

			var existingGuest = existingGuestResult.Guest;
			// The self-referral check runs only when the value changes. For example, guest A with
			// a null ReferrerId and referrer A is rejected, while referrer B sets ReferrerId to B.
			if (existingGuest.ReferrerId != referrerGuestResult.Guest.Id)
			{
				if (existingGuest.Id == referrerGuestResult.Guest.Id)
				{
					throw new BusinessProcessException("Guest can't be own referrer", Resources.GuestCannotBeOwnReferrer);
				}
				existingGuest.ReferrerId = referrerGuestResult.Guest.Id;
				Repositories.Guest.Update(context.Session, existingGuest);
			}
			else
			{
				Log.Info("Referrer id is already set to the same value.");
			}

			// Unlike GetCertificateInfoInternal, the name here is "Name LastName" and is not
			// trimmed.
			return new ReferrerInfo(
				string.Format("{0} {1}", referrerGuestResult.Guest.Name, referrerGuestResult.Guest.LastName),
				referrerGuestResult.Guest.Phone,
				referrerGuestResult.Guest.Email);
		}

		/// <summary>
		/// Throws when the guest is not found and returns null when the guest has no referrer. The
		/// referrer's phone is returned only if it is non-null and matches PhoneUtils; otherwise it
		/// is an empty string, while the email is returned as stored.
		/// </summary>
		private static ReferrerInfo GetReferrerInfoInternal(CallContext context, AuthData authData)
		{
			var authResult = GuestsHelper.TryAuthorizeGuest(
				context.Session,
				authData,
				context.OrganizationSettings.GuestsCheckinMode.HasFlag(GuestsCheckinMode.IncludeDeleted),
				context.OrganizationSettings.CultureName);
			if (!authResult.Success)
			{
				throw new BusinessProcessException(string.Format("Guest was not found by '{0}'", authData), authResult.ErrorMessage);
			}
			if (!authResult.Guest.ReferrerId.HasValue)
			{
				return null;
			}
			var referrer = Repositories.Guest.GetById(context.Session, authResult.Guest.ReferrerId.Value);
			return new ReferrerInfo(
				string.Format("{0} {1}", referrer.Name, referrer.LastName),
				referrer.Phone != null && PhoneUtils.IsMatch(referrer.Phone) ? referrer.Phone : string.Empty,
				referrer.Email);
		}

		/// <summary>
		/// The certificate number is required. A guest is optional, but when AuthData is given the
		/// guest must be found. The certificate must exist and be neither deleted, blocked nor
		/// activated, in that order. It is then marked activated and bound to the guest, or to no
		/// guest. It may be linked to an order, then saved, and an activation transaction is
		/// recorded.
		/// </summary>
		private void ActivateCertificateInternal(ISession session, ActivateCertificateRequest request)
		{
			if (session == null)
			{
				throw new ArgumentNullException(nameof(session));
			}
			if (request == null)
			{
				throw new ArgumentNullException(nameof(request));
			}
			if (string.IsNullOrEmpty(request.CertificateNumber))
			{
				throw new ArgumentNullException(nameof(request.CertificateNumber));
			}

			Guest guest = null;
			if (request.AuthData != null)
			{
				var guestResult = TryFindGuestInternalAndReturnAuthGuestResult(session, request.AuthData);
				if (!guestResult.Success)
				{
					throw new BusinessProcessException($"Card with credentials {request.AuthData.Credential} not found.", Resources.GuestNotFound);
				}
				guest = guestResult.Guest;
			}
			Log.DebugFormat("Activate certificate {0} and bind to guest '{1}'.", request.CertificateNumber, guest);

			var certificate = Repositories.Certificate.TryGetByNumber(session, request.CertificateNumber);
			if (certificate == null)
			{
				throw new BusinessProcessException($"Certificate {request.CertificateNumber} not found.", string.Format(Resources.CertificateWithNumberNotFound, request.CertificateNumber));
			}
			if (certificate.IsDeleted)
			{
				throw new BusinessProcessException($"Certificate {request.CertificateNumber} is deleted.", Resources.CertificateIsDeleted);
			}
			if (certificate.IsBlocked)
			{
				throw new BusinessProcessException($"Certificate {certificate} was blocked on {certificate.BlockDate} with reason {certificate.BlockReason}.", string.Format(Resources.CertificateIsBlockedWithReason, certificate.Number, certificate.BlockDate, certificate.BlockReason));
			}
			if (certificate.IsActivated)
			{
				throw new BusinessProcessException($"Certificate {certificate} is already activated.", string.Format(Resources.CertificateIsAlreadyActivated, certificate.Number));
			}

			certificate.ActivationDate = SystemTime.NowOffset;
			certificate.Status = CertificateStatus.Activated;
			// Without AuthData the certificate is activated with a null GuestId.
			certificate.GuestId = guest?.Id;

			// The Order repository calls below take no session argument, unlike the other
			// repository calls in this file.
			PosOrder order = null;
			if (request.OrderId.HasValue)
			{
				order = Repositories.Order.TryGetById(request.OrderId.Value);
				if (order == null)
				{
					throw new BusinessProcessException($"Order {request.OrderId.Value} not found.", Resources.OrderNotFound);
				}
				// An order gets this certificate only if it has none yet. If it already has one,
				// the order is dropped so that the transaction below is not linked to it.
				if (!order.CertificateId.HasValue)
				{
					order.CertificateId = certificate.Id;
					Repositories.Order.Update(order);
				}
				else
				{
					Log.Warn($"Certificate {order.CertificateId} was payed by another certificate {certificate.Id} in order {order.Id}.");
					order = null;
				}
			}
			// The certificate is updated after the order handling, so an unknown OrderId throws
			// before this update or the transaction is reached.
			Repositories.Certificate.Update(session, certificate);

			// The transaction is stamped with DateTime.Now, local time, while ActivationDate above
			// uses SystemTime.NowOffset.
			Repositories.Transaction.Add(
				session,
				new CertificateActivationTransaction(certificate, order?.Id, guest, DateTime.Now));
		}
	}
}
