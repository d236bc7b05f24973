using System;
using System.Data.Common;
using NHibernate.Engine;
using NHibernate.SqlTypes;
using NHibernate.UserTypes;

namespace Quarimex.Pos.Dal.Hibernate.Sqlite
{
	/// <summary>
	/// SQLite has no DateTimeOffset column: the value is stored as its UTC ticks, so comparisons
	/// and sorting in SQL follow the instant; it is read back with a zero offset.
	/// </summary>
	[Serializable]
	public class DateTimeOffsetTicksType : IUserType
	{
		public SqlType[] SqlTypes => new[] { SqlTypeFactory.Int64 };

		public Type ReturnedType => typeof(DateTimeOffset);

		public bool IsMutable => false;

		public new bool Equals(object x, object y) => object.Equals(x, y);

		public int GetHashCode(object x) => x.GetHashCode();

		public object NullSafeGet(DbDataReader rs, string[] names, ISessionImplementor session, object owner)
		{
			var value = rs[names[0]];
			return value == DBNull.Value ? (object)null : new DateTimeOffset(Convert.ToInt64(value), TimeSpan.Zero);
		}

		public void NullSafeSet(DbCommand cmd, object value, int index, ISessionImplementor session)
		{
			cmd.Parameters[index].Value = value == null ? (object)DBNull.Value : ((DateTimeOffset)value).UtcTicks;
		}

		public object DeepCopy(object value) => value;

		public object Replace(object original, object target, object owner) => original;

		public object Assemble(object cached, object owner) => cached;

		public object Disassemble(object value) => value;
	}
}
