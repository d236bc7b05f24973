/*
 * Finds and creates Guest rows through NHibernate queries. A guest is matched either by its local
 * Id or by MainServerId, which is null for guests created here. Try methods return null, or a
 * dictionary holding only what was found. Their Get counterparts turn an absence into a
 * DataAccessException built by NotFound. Export by revision throws NotSupportedException, because
 * guests carry no revision here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using braratroNet.Common;
using braratroNet.Common.Hibernate.DAL;
using braratroNet.Common.Hibernate.Exceptions;
using NHibernate;
using NHibernate.Criterion;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.Dal;

namespace Quarimex.Pos.Dal.Hibernate
{
	public class GuestRepository : Repository<Guest>, IGuestRepository
	{
		/// <summary>
		/// Guests keep no revision here, so there is nothing to export by revision.
		/// </summary>
		public IList<Guest> GetNotSentToMainEntities(ISession session, long revision, int lastModifiedHash, Guid? lastKnownId, int? count)
		{
			throw new NotSupportedException("Guests keep no revision on this POS.");
		}

		public Guest TryGetByMainServerId(ISession session, Guid mainServerGuestId)
		{
			// Take(1) caps the result, so duplicate main server ids yield one of the guests
			// instead of an exception.
			return session.QueryOver<Guest>().Where(g => g.MainServerId == mainServerGuestId).Take(1).SingleOrDefault();
		}

		public IDictionary<Guid, Guest> GetByMainServerIds(ISession session, ISet<Guid> mainServerGuestIds)
		{
			var guests = TryGetByMainServerIds(session, mainServerGuestIds);
			var missing = mainServerGuestIds.Where(id => !guests.ContainsKey(id)).ToList();
			// Every requested id must be found. For example, asking for {A, B} when only A is
			// stored throws, and the message names B. When several ids are missing, the message
			// lists them all, separated by commas.
			return missing.Count == 0 ? guests : throw NotFound("Guests with main server ids {0} not found", string.Join(", ", missing));
		}

		public IDictionary<Guid, Guest> TryGetByMainServerIds(ISession session, ISet<Guid> mainServerGuestIds)
		{
			// ToDictionary throws if two guests share a main server id. Reading MainServerId.Value
			// works here because a null column never matches the IN list.
			return session.QueryOver<Guest>().WhereRestrictionOn(g => g.MainServerId).IsIn(mainServerGuestIds.ToArray()).List()
				.ToDictionary(g => g.MainServerId.Value);
		}

		public Guest GetByMainServerId(ISession session, Guid mainServerGuestId)
		{
			return TryGetByMainServerId(session, mainServerGuestId) ?? throw NotFound("Guest with main server id {0} not found", mainServerGuestId);
		}

		public Guid GetMainServerId(ISession session, Guid posGuestId)
		{
			// GetById comes from the base repository. A guest that exists but has a null
			// MainServerId is reported as not known to main.
			return GetById(session, posGuestId).MainServerId ?? throw NotFound("Guest {0} is not known to main", posGuestId);
		}

		public IDictionary<Guid, Guid?> GetMainServerIds(ISession session, ISet<Guid> guestIds)
		{
			// Ids with no stored guest are absent from the result. Guests not yet known to main
			// map to null.
			return session.QueryOver<Guest>().WhereRestrictionOn(g => g.Id).IsIn(guestIds.ToArray()).List()
				.ToDictionary(g => g.Id, g => g.MainServerId);
		}

		/// <summary>
		/// A live guest comes before a deleted one with the same phone.
		/// </summary>
		public Guest TryGetByPhone(ISession session, string phone, bool includeDeleted = false)
		{
			var query = session.QueryOver<Guest>().Where(g => g.Phone == phone);
			if (!includeDeleted)
			{
				query = query.Where(g => !g.IsDeleted);
			}
			// Ascending order on IsDeleted puts false first. With includeDeleted set, a live guest
			// therefore wins over a deleted one that has the same phone.
			return query.OrderBy(g => g.IsDeleted).Asc.Take(1).SingleOrDefault();
		}

		public Guest TryGetByFindFaceId(ISession session, string findFaceId)
		{
			// Deleted guests are excluded, with no option to include them, unlike TryGetByPhone.
			return session.QueryOver<Guest>().Where(g => g.FindFaceId == findFaceId && !g.IsDeleted).Take(1).SingleOrDefault();
		}

		public Guest TryGetByEmail(ISession session, string email)
		{
			return session.QueryOver<Guest>().Where(g => g.Email == email && !g.IsDeleted).Take(1).SingleOrDefault();
		}

		public Guest GetByPhone(ISession session, string phone)
		{
			// Only live guests are searched, because includeDeleted keeps its default of false.
			return TryGetByPhone(session, phone) ?? throw NotFound("Guest with phone {0} not found", phone);
		}

		public Guest CreateNewGuest(ISession session, string phoneNumber, string name, string lastName)
		{
			// The new guest has a fresh local Id and no MainServerId, so GetNewGuestsPhones lists
			// it until a main id is stored.
			var guest = new Guest { Id = Guid.NewGuid(), Phone = phoneNumber, Name = name, LastName = lastName };
			Add(session, guest);
			return guest;
		}

		public void UpdateGuestName(ISession session, Guest guest, string name, string lastName)
		{
			guest.Name = name;
			guest.LastName = lastName;
			Update(session, guest);
		}

		public IList<Guid> GetAllMainServerIds(ISession session)
		{
			// Only guests already known to main are included, so every entry is a plain Guid.
			return session.QueryOver<Guest>().Where(g => g.MainServerId != null).Select(g => g.MainServerId).List<Guid>();
		}

		/// <summary>
		/// Guests created here and not yet known to main.
		/// </summary>
		public IList<string> GetNewGuestsPhones(ISession session)
		{
			return session.QueryOver<Guest>().Where(g => g.MainServerId == null).Select(g => g.Phone).List<string>();
		}

		internal static DataAccessException NotFound(string format, params object[] args)
		{
			// The same formatted message fills both arguments of DataAccessException.
			var message = Util.GetMessage(format, args);
			return new DataAccessException(message, message);
		}
	}
}
