/*
 * Resolves the guest behind a till credential. TryAuthorizeGuest picks the repository lookup for
 * the search scope and records how the guest was found. It then drops a deleted guest unless
 * includeDeleted is set, and fills the not-found message. AuthorizeGuest calls it and turns a miss
 * into a BusinessProcessException. Every lookup runs in the caller's NHibernate session.
 */
using System.Linq;
using braratroNet.Common;
using NHibernate;
using Quarimex.Pos.Contracts.Data;
using Quarimex.Pos.Host.Properties;
using PhoneUtils = Brarovo.Framework.Common.PhoneUtils;

namespace Quarimex.Pos.Domain.BO.Guests
{
	/// <summary>
	/// The guest found by the till's credential, how he was found, or why not.
	/// </summary>
	public class AuthGuestResult
	{
		/// <summary>
		/// True exactly when a guest was set; ErrorMessage is filled only when it is false.
		/// </summary>
		public bool Success => Guest != null;
		public Guest Guest { get; set; }
		public string AuthCredential { get; set; }
		public AuthType AuthType { get; set; }
		public string CardTrack { get; set; }
		public string CardNumber { get; set; }
		public string ErrorMessage { get; set; }
	}

	/// <summary>
	/// Finds a guest by card (track, then number), phone, FindFace id, certificate or e-mail.
	/// Deleted guests are found only with includeDeleted.
	/// </summary>
	public static class GuestsHelper
	{
		public static AuthGuestResult AuthorizeGuest(ISession session, AuthData authData, bool includeDeleted, string cultureName)
		{
			var result = TryAuthorizeGuest(session, authData, includeDeleted, cultureName);
			if (!result.Success)
				throw new BusinessProcessException($"Guest was not found by '{authData}'", result.ErrorMessage);
			return result;
		}

		public static AuthGuestResult TryAuthorizeGuest(ISession session, AuthData authData, bool includeDeleted, string cultureName)
		{
			var credential = authData.Credential;
			var result = new AuthGuestResult { AuthCredential = credential };
			// A scope with no case here leaves Guest null, so the call ends as not found.
			switch (authData.SearchScope)
			{
				case UserSearchScope.Card:
					var byTrack = Repositories.MagnetCard.TryGetGuestIdByTrack(session, credential, includeDeleted);
					// A track match wins; otherwise the first guest with that card number is
					// taken. For example, a credential that is only the printed number misses by
					// track and is found here.
					var card = byTrack ?? Repositories.MagnetCard.GetGuestIdsByNumber(session, credential, includeDeleted).FirstOrDefault();
					// CardNumber is also reported when neither lookup matched.
					result.AuthType = byTrack != null ? AuthType.CardTrack : AuthType.CardNumber;
					result.CardTrack = card?.Card.Track;
					result.CardNumber = card?.Card.Number;
					result.Guest = card == null ? null : Repositories.Guest.GetById(session, card.GuestId);
					break;
				case UserSearchScope.Phone:
					result.AuthType = AuthType.Phone;
					// A credential that PhoneUtils does not accept as a phone skips the query; any
					// other is normalized for the culture before the lookup.
					result.Guest = PhoneUtils.IsMatch(credential)
						? Repositories.Guest.TryGetByPhone(session, PhoneUtils.Normalize(credential, cultureName), includeDeleted)
						: null;
					break;
				case UserSearchScope.FindFaceId:
					result.AuthType = AuthType.FindFaceId;
					result.Guest = Repositories.Guest.TryGetByFindFaceId(session, credential);
					break;
				case UserSearchScope.Certificate:
					result.AuthType = AuthType.Certificate;
					var guestId = Repositories.Certificate.TryGetByNumber(session, credential)?.GuestId;
					result.Guest = guestId.HasValue ? Repositories.Guest.GetById(session, guestId.Value) : null;
					break;
				case UserSearchScope.Email:
					result.AuthType = AuthType.Email;
					result.Guest = Repositories.Guest.TryGetByEmail(session, credential);
					break;
			}
			// Applies the deleted filter again for lookups that take no includeDeleted flag:
			// FindFace id, certificate, e-mail and the card owner's GetById.
			if (result.Guest != null && result.Guest.IsDeleted && !includeDeleted)
				result.Guest = null;
			if (result.Guest == null)
				result.ErrorMessage = string.Format(Resources.GuestNotFoundBy, credential);
			return result;
		}
	}
}
