/*
 * Tests the edit-session extension methods of the operation service against recording fakes. The
 * constructor wires three fakes together. The service answers CreateEditSession with the session
 * fake and every other call with a submitted-entities fake, which maps the new-reserve stub back
 * to the existing reserve. The session answers CreateReserve with that stub. Each test then reads
 * the recorded calls in order to check arguments and call counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Organization.Sections;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.Editors;
using Brarovo.Front.Api.V4.Editors.Stubs;
using Brarovo.Front.Api.V4.Extensions;
using Xunit;

namespace Brarovo.Front.Api.V4.Tests
{
    public class EditTests
    {
        private readonly Fake<IEditSession> session;
        private readonly Fake<IOperationService> service;
        private readonly ICredentials credentials = Fake.Of<ICredentials>();
        private readonly ITable table = Fake.Of<ITable>();
        private readonly INewReserveStub newReserve = new NewReserveStub(1, 1);
        private readonly IReserve reserve = Fake.Of<IReserve>(new { Id = Guid.NewGuid() });

        public EditTests()
        {
            // Only CreateReserve gets a real answer; other session calls return null or a default
            // value.
            session = new Fake<IEditSession>(c => c.MethodName == "CreateReserve" ? newReserve : null);
            // The lookup returns the reserve only when asked with the exact stub instance the
            // session handed out.
            var submitted = new Fake<ISubmittedEntities>(c => c.GetArg(0) == newReserve ? reserve : null);
            // The cast to object is needed because the two branches have different types with no
            // common one.
            service = new Fake<IOperationService>(c => c.MethodName == "CreateEditSession" ? (object)session.Object : submitted.Object);
        }

        [Fact]
        public void CreateReserveSubmitsOneSessionWithTheTableAndReturnsTheSubmittedReserve()
        {
            var client = Fake.Of<IClient>(new { Id = Guid.NewGuid(), Revision = 2 });
            Assert.Same(reserve, service.Object.CreateReserve(DateTime.Now, client, table, credentials));
            // The session must have received exactly one call, with the client stub at argument 1
            // and a one-table list at argument 2.
            var call = session.Calls.Single();
            Assert.Equal(client.Id, ((IExistingClientStub)call.GetArg(1)).Id);
            Assert.Same(table, ((List<ITable>)call.GetArg(2)).Single());
            // Calls[0] is CreateEditSession; Calls[1] must be the submit, taking the credentials
            // and then the session.
            Assert.Equal("SubmitChanges", service.Calls[1].MethodName);
            Assert.Same(credentials, service.Calls[1].GetArg(0));
            Assert.Same(session.Object, service.Calls[1].GetArg(1));
        }

        [Fact]
        public void ChangeReserveTableChangesTheReserveTablesToTheOneTable()
        {
            service.Object.ChangeReserveTable(table, reserve, credentials);
            var call = session.Calls.Single();
            Assert.Equal("ChangeReserveTables", call.MethodName);
            Assert.Same(table, ((List<ITable>)call.GetArg(0)).Single());
            Assert.Equal(reserve.Id, ((IExistingReserveStub)call.GetArg(1)).Id);
            // Exactly two service calls: creating the session and submitting it.
            Assert.Equal(2, service.Calls.Count);
        }

        [Fact]
        public void ToEntityStubKeepsIdRevisionAndParent()
        {
            var order = Fake.Of<IOrder>(new { Id = Guid.NewGuid(), Revision = 3 });
            var item = Fake.Of<IOrderItemProduct>(new { Id = Guid.NewGuid(), Order = order });
            // ToEntityStub maps a sequence to one stub per item, which keeps the item's Id and
            // builds a stub for its parent order.
            var stub = (IExistingOrderItemProductStub)new[] { item }.ToEntityStub().Single();
            Assert.Equal(item.Id, stub.Id);
            // The item fake has no Revision, so its stub has no Version, while the parent order's
            // Revision 3 becomes the parent stub's Version.
            Assert.Null(stub.Version);
            Assert.Equal(order.Id, stub.Order.Id);
            Assert.Equal(3, stub.Order.Version);
            // A null entity is expected to throw ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => ((IOrder)null).ToEntityStub());
        }
    }
}
