/*
 * Request and result contracts for the guest service: guest and wallet views, certificate info,
 * card binding, registration, search results, face id, referrers and certificate activation.
 * Requests have settable members that the caller fills. Results take their values through
 * constructors and keep private setters. Several requests name the guest by AuthData, a credential
 * plus the scope to search it in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quarimex.Pos.Contracts.Data.Guests
{
	[DataContract]
	public class GuestDto
	{
		[DataMember] public Guid Id { get; set; }
		[DataMember] public string Name { get; set; }
		[DataMember] public string LastName { get; set; }
		[DataMember] public string Phone { get; set; }
		[DataMember] public string Email { get; set; }
		[DataMember] public bool IsDeleted { get; set; }
		/// <summary>
		/// The referrer travels as a phone number here, while the stored Guest keeps only
		/// ReferrerId.
		/// </summary>
		[DataMember] public string ReferrerPhone { get; set; }

		public override string ToString() => $"{Id} {Name} {LastName} {Phone}";
	}

	[DataContract]
	public class UserWalletDto
	{
		[DataMember] public Guid WalletId { get; set; }
		/// <summary>
		/// A string here, while the domain Program has a typed ProgramType. ToString prints it
		/// before the balance, as "type:balance".
		/// </summary>
		[DataMember] public string ProgramType { get; set; }
		[DataMember] public decimal Balance { get; set; }

		public override string ToString() => $"{ProgramType}:{Balance}";
	}

	/// <summary>
	/// A certificate as the till shows it.
	/// </summary>
	[DataContract]
	public class CardDataExternal
	{
		[DataMember] public string Number { get; set; }
		[DataMember] public string Series { get; set; }
		[DataMember] public decimal Nominal { get; set; }
		[DataMember] public string Status { get; set; }
		[DataMember] public DateTimeOffset? ActivationDate { get; set; }
		[DataMember] public string OwnerName { get; set; }
	}

	[DataContract]
	public class BindCardToPhoneRequest
	{
		[DataMember] public string CardNumber { get; set; }
		[DataMember] public string PhoneNumber { get; set; }
	}

	[DataContract]
	public class RegisterGuestRequest
	{
		[DataMember] public string Name { get; set; }
		[DataMember] public string Surname { get; set; }
		[DataMember] public string PhoneNumber { get; set; }
		[DataMember] public string CardNumber { get; set; }
	}

	[DataContract]
	public class UserWalletsRequest
	{
		[DataMember] public AuthData AuthData { get; set; }
	}

	[DataContract]
	public class UserWalletsResult
	{
		public UserWalletsResult(GuestDto guest, IEnumerable<UserWalletDto> wallets)
		{
			Guest = guest;
			// Copies the wallets into a list at construction, so a lazy sequence is enumerated
			// once here. A null sequence makes ToList throw ArgumentNullException.
			Wallets = wallets.ToList();
		}

		[DataMember] public GuestDto Guest { get; private set; }
		[DataMember] public List<UserWalletDto> Wallets { get; private set; }

		/// <summary>
		/// A guest with two wallets logs as the guest's ToString followed by, for example, "X:150,
		/// Y:20".
		/// </summary>
		public override string ToString() => $"{Guest}: {string.Join(", ", Wallets)}";
	}

	[DataContract]
	public class CertificateInfoRequest
	{
		[DataMember] public string Number { get; set; }
	}

	[DataContract]
	public class CertificateInfoResult
	{
		public CertificateInfoResult(GuestDto guest, decimal balance, CardDataExternal certificate)
		{
			Guest = guest;
			Balance = balance;
			Certificate = certificate;
		}

		[DataMember] public GuestDto Guest { get; private set; }
		[DataMember] public decimal Balance { get; private set; }
		[DataMember] public CardDataExternal Certificate { get; private set; }

		/// <summary>
		/// The null-conditionals let a result without a certificate still log. A null Guest prints
		/// as empty inside the parentheses.
		/// </summary>
		public override string ToString() => $"{Certificate?.Number} {Certificate?.Status} {Balance} ({Guest})";
	}

	[DataContract]
	public class AuthorizeResult
	{
		/// <summary>
		/// Card track and number are returned beside the guest, matching MagnetCard's Track and
		/// Number.
		/// </summary>
		public AuthorizeResult(GuestDto guest, string cardTrack, string cardNumber)
		{
			Guest = guest;
			CardTrack = cardTrack;
			CardNumber = cardNumber;
		}

		[DataMember] public GuestDto Guest { get; private set; }
		[DataMember] public string CardTrack { get; private set; }
		[DataMember] public string CardNumber { get; private set; }
	}

	[DataContract]
	public class SetGuestFindFaceIdRequest
	{
		[DataMember] public string FindFaceId { get; set; }
		[DataMember] public AuthData GuestAuthData { get; set; }
	}

	[DataContract]
	public class SetReferrerRequest
	{
		[DataMember] public AuthData GuestAuthData { get; set; }

		/// <summary>
		/// Candidates for the referrer, tried in order; null clears the referrer.
		/// </summary>
		[DataMember] public List<AuthData> ReferrerAuthData { get; set; }
	}

	[DataContract]
	public class ReferrerInfo
	{
		/// <summary>
		/// Returned by both SetReferrer and GetReferrerInfo.
		/// </summary>
		public ReferrerInfo(string name, string phone, string email)
		{
			Name = name;
			Phone = phone;
			Email = email;
		}

		[DataMember] public string Name { get; private set; }
		[DataMember] public string Phone { get; private set; }
		[DataMember] public string Email { get; private set; }
	}

	[DataContract]
	public class ActivateCertificateRequest
	{
		[DataMember] public string CertificateNumber { get; set; }
		[DataMember] public AuthData AuthData { get; set; }
		/// <summary>
		/// Optional, as CertificateActivationTransaction's order id is, so a certificate can be
		/// activated without an order.
		/// </summary>
		[DataMember] public Guid? OrderId { get; set; }
	}
}
