/*
 * Finds magnet cards and the guests they belong to through NHibernate. Most lookups go through
 * Query, which drops deleted cards unless includeDeleted is true. GetCardsForGuests queries
 * directly and so returns deleted cards too. Export by revision throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using braratroNet.Common.Hibernate.DAL;
using NHibernate;
using NHibernate.Criterion;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.Dal;

namespace Quarimex.Pos.Dal.Hibernate
{
	public class MagnetCardRepository : Repository<MagnetCard>, IMagnetCardRepository
	{
		/// <summary>
		/// Cards keep no revision here, so there is nothing to export by revision.
		/// </summary>
		public IList<MagnetCard> GetNotSentToMainEntities(ISession session, long revision, int lastModifiedHash, Guid? lastKnownId, int? count)
		{
			throw new NotSupportedException("Cards keep no revision on this POS.");
		}

		public GuestIdWithCard TryGetGuestIdByTrack(ISession session, string cardTrack, bool includeDeleted = false)
		{
			var card = Query(session, includeDeleted).Where(c => c.Track == cardTrack).Take(1).SingleOrDefault();
			// Every matched card must reference a guest, since card.Guest is read without a check.
			// The result pairs that guest's id with the card.
			return card == null ? null : new GuestIdWithCard(card.Guest.Id, card);
		}

		public Guid? TryGetGuestIdByTrackList(ISession session, string[] cardTracks, bool includeDeleted = false)
		{
			// Any card matching any of the tracks decides, with no ordering among several matches.
			// No match gives null.
			return Query(session, includeDeleted).WhereRestrictionOn(c => c.Track).IsIn(cardTracks).Take(1).SingleOrDefault()?.Guest.Id;
		}

		public IList<GuestIdWithCard> GetGuestIdsByNumber(ISession session, string cardNumber, bool includeDeleted = false)
		{
			// One number can belong to several cards, so every match is returned, each paired with
			// its guest's id.
			return Query(session, includeDeleted).Where(c => c.Number == cardNumber).List()
				.Select(c => new GuestIdWithCard(c.Guest.Id, c)).ToList();
		}

		public IList<MagnetCard> GetActiveCardsByGuest(ISession session, Guid guestId)
		{
			return Query(session, false).Where(c => c.Guest.Id == guestId).List();
		}

		public IList<MagnetCard> GetCardsForGuests(ISession session, Guid[] guestIds)
		{
			// Deleted cards are included here, because this skips Query's filter.
			return session.QueryOver<MagnetCard>().WhereRestrictionOn(c => c.Guest.Id).IsIn(guestIds).List();
		}

		private static IQueryOver<MagnetCard, MagnetCard> Query(ISession session, bool includeDeleted)
		{
			var query = session.QueryOver<MagnetCard>();
			return includeDeleted ? query : query.Where(c => !c.IsDeleted);
		}
	}
}
