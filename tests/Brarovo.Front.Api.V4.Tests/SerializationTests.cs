/*
 * Covers three kinds of serialization. Rollback data is stored in a payment context as XML text.
 * Cheque and DTO classes survive a BinaryFormatter round trip through Fake.RoundTrip. Typed
 * exceptions keep their extra data across serialization. Context is a minimal payment context that
 * only keeps the last string it was given. Product is a serializable product whose only stored
 * data are Id and Name.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Linq;
using Brarovo.Front.Api.V4.Data.Assortment;
using Brarovo.Front.Api.V4.Data.Cheques;
using Brarovo.Front.Api.V4.Data.DataTransferObjects;
using Brarovo.Front.Api.V4.Exceptions;
using Brarovo.Front.Api.V4.Extensions;
using Xunit;

namespace Brarovo.Front.Api.V4.Tests
{
    public class SerializationTests
    {
        /// <summary>
        /// One public field, which becomes the content of the XML text.
        /// </summary>
        public class Rollback { public string Card; }

        private sealed class Context : IPaymentDataContext
        {
            public string Data;
            public void SetInfoForReports(string cardNumber, string cardType) { }
            /// <summary>
            /// Keeps the raw string; the generic extension methods do the serializing and call
            /// through this.
            /// </summary>
            public void SetRollbackData(string serializedData) { Data = serializedData; }
            public string GetRollbackData() => Data;
        }

        [Fact]
        public void RollbackDataRoundTripsAsXmlUpTo5000Characters()
        {
            var context = new Context();
            // Nothing has been stored yet, so reading gives null.
            Assert.Null(context.GetRollbackData<Rollback>());
            context.SetRollbackData(new Rollback { Card = "1234" });
            // The stored text is XML whose root element is named after the class.
            Assert.StartsWith("<Rollback", context.Data);
            Assert.Equal("1234", context.GetRollbackData<Rollback>().Card);
            // A 5000-character card pushes the serialized text past the limit, which is expected
            // to raise ArgumentException.
            Assert.Throws<ArgumentException>(() => context.SetRollbackData(new Rollback { Card = new string('x', 5000) }));
            // The failed set left the earlier value in place.
            Assert.Equal("1234", context.GetRollbackData<Rollback>().Card);
            // Setting null clears the stored string to null.
            context.SetRollbackData<Rollback>(null);
            Assert.Null(context.Data);
        }

        [Fact]
        public void ChequesAndDtosRoundTrip()
        {
            // An XElement inside a cheque survives the copy, and an unset one stays null.
            var cheque = Fake.RoundTrip(new BillCheque { BeforeHeader = new XElement("b", "x") });
            Assert.Equal("<b>x</b>", cheque.BeforeHeader.ToString());
            Assert.Null(cheque.AfterFooter);
            var address = Fake.RoundTrip(new AddressDto { StreetId = Guid.NewGuid(), House = "12" });
            Assert.Equal("12", address.House);
            Assert.NotEqual(Guid.Empty, address.StreetId);
        }

        [Fact]
        public void TypedExceptionsKeepTheirDataAcrossSerialization()
        {
            var id = Guid.NewGuid();
            var notFound = Fake.RoundTrip(new EntityNotFoundException(id, typeof(IProduct)));
            Assert.Equal(id, notFound.EntityId);
            // The message is built from the entity type's name and the id.
            Assert.Equal($"IProduct with id {id} not found.", notFound.Message);
            Assert.Equal(id, Fake.RoundTrip(new PaymentTypeConfigurationException(id, "m")).PaymentTypeId);
            // The exception carries the product across serialization, so Product must itself be
            // serializable.
            Assert.Equal("p", Fake.RoundTrip(new CannotAddInactiveProductException(new Product(id, "p"))).Product.Name);
        }

        [Serializable]
        private sealed class Product : IProduct
        {
            public Product(Guid id, string name) { Id = id; Name = name; }
            /// <summary>
            /// The deserialization constructor reads back the two values that GetObjectData writes,
            /// under the same names.
            /// </summary>
            private Product(SerializationInfo info, StreamingContext context) : this((Guid)info.GetValue("Id", typeof(Guid)), info.GetString("Name")) { }
            public void GetObjectData(SerializationInfo info, StreamingContext context) { info.AddValue("Id", Id); info.AddValue("Name", Name); }
            public Guid Id { get; }
            public string Name { get; }
            /// <summary>
            /// The remaining members return fixed values and are not serialized.
            /// </summary>
            public string FullName => Name;
            public string Description => null;
            public string ForeignName => null;
            public string DescriptionForeign => null;
            public string KitchenName => null;
            public decimal FoodValueFat => 0;
            public decimal FoodValueProtein => 0;
            public decimal FoodValueCarbohydrate => 0;
            public decimal FoodValueCaloricity => 0;
            public decimal Price => 0;
            public ProductType Type => ProductType.Dish;
            public IProductCategory Category => null;
            public bool IsActive => false;
            public int MenuIndex => 0;
            public string Number => null;
            public TimeSpan? ExpirationTime => null;
        }
    }
}
