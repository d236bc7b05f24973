/*
 * Kitchen view of an order: its number, table, waiter and the product items to cook, each item
 * carrying its own nested modifier list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Brarovo.Front.Api.V4.Data.Common;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Security;

namespace Brarovo.Front.Api.V4.Data.Kitchen
{
	public interface IKitchenOrder : ISerializable, IEntity
	{
		int Number { get; }
		ITable Table { get; }
		IUser Waiter { get; }
		List<IKitchenOrderItemProduct> Items { get; }
	}
}
