using System;
using System.Linq;
using braratroNet.Common.Domain.BO.DB;
using NHibernate.Cfg.MappingSchema;
using NHibernate.Mapping.ByCode;
using Quarimex.Pos.Dal.Hibernate.Sqlite;
using Quarimex.Pos.Domain.BO;
using Quarimex.Pos.Domain.BO.ExchangeState;
using Quarimex.Pos.Domain.BO.Transaction;

namespace Quarimex.Pos.Dal.Hibernate
{
	/// <summary>
	/// Mappings by convention: a table per hierarchy named after its root (kind in "dtype", the
	/// class name), assigned Guid ids, references in "&lt;Name&gt;Id" columns except the
	/// transactions' "Wallet", which the raw SQL reads.
	/// </summary>
	internal static class PosMapping
	{
		private static readonly Type[] Roots =
		{
			typeof(Transaction), typeof(TransactionUnconfirmed), typeof(TransactionExchangeState), typeof(ExchangeState),
			typeof(Guest), typeof(Wallet), typeof(Program), typeof(UserWallet), typeof(Domain.BO.Certificate.Certificate),
			typeof(MagnetCard), typeof(PosSettings), typeof(OrganizationSettings), typeof(DBVersion)
		};

		public static HbmMapping Create()
		{
			var mapper = new ConventionModelMapper();
			mapper.IsRootEntity((type, declared) => Roots.Contains(type));
			mapper.IsTablePerClassHierarchy((type, declared) => true);
			mapper.BeforeMapClass += (inspector, type, map) =>
			{
				map.Table("`" + type.Name + "`");
				map.Id(id => id.Generator(Generators.Assigned));
			};
			mapper.BeforeMapSubclass += (inspector, type, map) => map.DiscriminatorValue(type.Name);
			mapper.BeforeMapManyToOne += (inspector, member, map) =>
				map.Column(member.LocalMember.Name == "Wallet" ? "Wallet" : member.LocalMember.Name + "Id");
			mapper.BeforeMapProperty += (inspector, member, map) =>
			{
				var type = member.LocalMember.GetPropertyOrFieldType();
				if (type == typeof(DateTimeOffset) || type == typeof(DateTimeOffset?))
				{
					map.Type<DateTimeOffsetTicksType>();
				}
			};
			mapper.Class<Transaction>(c =>
			{
				c.Lazy(false);
				c.Discriminator(d => d.Column("dtype"));
				// SQLite's own row number gives the order of creation beside the Guid key.
				c.Property(t => t.AutoId, p => p.Formula("rowid"));
			});
			mapper.Class<TransactionUnconfirmed>(c => c.Discriminator(d => d.Column("dtype")));
			mapper.Class<ExchangeState>(c => c.Discriminator(d => d.Column("dtype")));
			var types = Roots.SelectMany(root => root.Assembly.GetTypes().Where(root.IsAssignableFrom)).Distinct();
			return mapper.CompileMappingFor(types);
		}
	}
}
