/*
 * Fixed English message texts the host returns to the front. Texts with {0}, {1} or {2} are
 * composite format strings filled with string.Format. The arguments passed must cover every
 * placeholder, or formatting throws a FormatException.
 */
namespace Quarimex.Pos.Host.Properties
{
	/// <summary>
	/// Messages the service returns to the front.
	/// </summary>
	internal static class Resources
	{
		internal const string PosSettingsNotSet = "The POS is not configured: save its settings first.";
		/// <summary>
		/// TryAuthorizeGuest fills {0} with the raw credential as it came from the till, before any
		/// phone normalization.
		/// </summary>
		internal const string GuestNotFoundBy = "Guest '{0}' not found.";
		internal const string GuestNotFound = "Guest not found.";
		internal const string GuestIsDeleted = "Guest with phone {0} is deleted.";
		internal const string GuestCannotBeOwnReferrer = "A guest cannot be his own referrer.";
		/// <summary>
		/// Two arguments, in order: the card, then the phone.
		/// </summary>
		internal const string BindCardToPhoneFailed = "Failed to bind card {0} to phone {1}.";
		internal const string BindCardToPhoneFailedCardTrackExists = "A card with track {0} already exists.";
		internal const string BindCardToPhoneFailedCardNumberExists = "A card with number {0} already exists.";
		internal const string GetUserWalletsFailed = "Failed to get the wallets of guest {0}.";
		internal const string GetCertificateInfoFailed = "Failed to get certificate {0}.";
		/// <summary>
		/// Two arguments, in order: the guest, then the phone.
		/// </summary>
		internal const string RegisterGuestFailed = "Failed to register guest {0} (phone {1}).";
		internal const string TryGetGuestOperationFailed = "Failed to find the guest.";
		internal const string SetGuestFindFaceIdFailed = "Failed to set the guest's FindFace id.";
		internal const string SetGuestFindFaceIdFailedIdExists = "This FindFace id is already bound to the guest with phone {0}.";
		internal const string CheckGuestHasFindFaceIdFailed = "Failed to check the FindFace id of guest {0}.";
		internal const string SetReferrerFailed = "Failed to set referrer {0} of guest {1}.";
		internal const string GetReferrerInfoFailed = "Failed to get the referrer of guest {0}.";
		internal const string ActivateCertificateFailed = "Failed to activate certificate {0} for guest {1}.";
		internal const string CertificateWithNumberNotFound = "Certificate {0} not found.";
		internal const string CertificateIsDeleted = "The certificate is deleted.";
		/// <summary>
		/// Three arguments, in order: certificate number, block date and block reason. A reason
		/// that already ends in a full stop gives a text ending in two.
		/// </summary>
		internal const string CertificateIsBlockedWithReason = "Certificate {0} was blocked on {1}: {2}.";
		internal const string CertificateIsAlreadyActivated = "Certificate {0} is already activated.";
		internal const string OrderNotFound = "Order not found.";
	}
}
