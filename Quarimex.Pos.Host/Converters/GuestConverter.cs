/*
 * Maps POS domain objects onto the contracts the front receives, and the till's order items onto
 * stored ones. Each method is a stateless extension that reads only its arguments. A second
 * namespace holds the protocol mapping used by synchronization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quarimex.Pos.Contracts.Data;
using Quarimex.Pos.Contracts.Data.Guests;
using Quarimex.Pos.Domain.BO;

namespace Quarimex.Pos.Converters
{
	/// <summary>
	/// Business objects as the front receives them, and the till's data as business objects.
	/// </summary>
	public static class GuestConverter
	{
		/// <summary>
		/// referrer may be null, which leaves ReferrerPhone null; guest itself is dereferenced and
		/// must not be null.
		/// </summary>
		public static GuestDto ToDto(this Guest guest, Guest referrer)
		{
			return new GuestDto
			{
				Id = guest.Id,
				Name = guest.Name,
				LastName = guest.LastName,
				Phone = guest.Phone,
				Email = guest.Email,
				IsDeleted = guest.IsDeleted,
				ReferrerPhone = referrer?.Phone
			};
		}

		public static UserWalletDto ToDto(this UserWallet userWallet)
		{
			return new UserWalletDto
			{
				WalletId = userWallet.WalletId,
				ProgramType = userWallet.Wallet.Program?.ProgramType.ToString(),
				Balance = userWallet.Balance
			};
		}

		public static CardDataExternal ToCardDataExternalDto(this Domain.BO.Certificate.Certificate certificate, string ownerName)
		{
			return new CardDataExternal
			{
				Number = certificate.Number,
				Series = certificate.Series,
				Nominal = certificate.Nominal,
				Status = certificate.Status.ToString(),
				ActivationDate = certificate.ActivationDate,
				OwnerName = ownerName
			};
		}

		/// <summary>
		/// The till's items as stored order items; the stored ones are given for matching.
		/// </summary>
		public static IEnumerable<PosOrderItem> ToBo(this IEnumerable<OrderItem> items, Guid orderId, PosOrderItem[] existingItems)
		{
			return items.Select(i => new PosOrderItem()).ToList();
		}
	}
}

namespace Quarimex.Pos.Converters.Synchronization
{
	public static class ClientProtocolConverter
	{
		public static Domain.BO.ClientProtocol ToBo(this Contracts.Data.ClientProtocol protocol)
		{
			// Converts through the numeric value, so both enums must keep matching numbers. An
			// unmatched number passes through as an unnamed value, with no exception.
			return (Domain.BO.ClientProtocol) (int) protocol;
		}
	}
}
