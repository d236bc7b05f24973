using System;

namespace braratroNet.Common.Domain.BO.DB
{
	/// <summary>
	/// Persisted entity with a Guid key; members are virtual for NHibernate proxies.
	/// </summary>
	public abstract class BaseEntity
	{
		public virtual Guid Id { get; set; }
	}

	/// <summary>
	/// Deleted entities stay in the database, marked with the flag and the time.
	/// </summary>
	public interface ILogicallyDeletable
	{
		bool IsDeleted { get; set; }

		DateTime? WhenDeleted { get; set; }
	}

	/// <summary>
	/// The database's version row; its Id also identifies the POS.
	/// </summary>
	public class DBVersion : BaseEntity, ILogicallyDeletable
	{
		public virtual bool IsDeleted { get; set; }

		public virtual DateTime? WhenDeleted { get; set; }
	}
}
