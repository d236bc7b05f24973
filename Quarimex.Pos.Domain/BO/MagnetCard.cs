using System;
using braratroNet.Common.Domain.BO.DB;

namespace Quarimex.Pos.Domain.BO
{
	/// <summary>
	/// A guest's card, found by the track it reads or the number printed on it.
	/// </summary>
	public class MagnetCard : BaseEntity, ILogicallyDeletable
	{
		protected MagnetCard()
		{
		}

		public MagnetCard(string track, string number, Guest guest)
		{
			Id = Guid.NewGuid();
			Track = track;
			Number = number;
			Guest = guest;
		}

		public virtual string Track { get; set; }

		public virtual string Number { get; set; }

		public virtual Guest Guest { get; set; }

		public virtual bool IsDeleted { get; set; }

		public virtual DateTime? WhenDeleted { get; set; }
	}

	/// <summary>
	/// The owner's id found by a card lookup, with that card.
	/// </summary>
	public class GuestIdWithCard
	{
		public GuestIdWithCard(Guid guestId, MagnetCard card)
		{
			GuestId = guestId;
			Card = card;
		}

		public Guid GuestId { get; }

		public MagnetCard Card { get; }
	}
}
