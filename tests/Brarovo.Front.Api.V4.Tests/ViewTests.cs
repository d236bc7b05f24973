/*
 * Tests two view extensions. ShowChooserPopup is checked against a view manager fake whose every
 * call answers with the current choice. ReducedStringView is checked on addresses built from
 * fakes.
 */
using System.Collections.Generic;
using Brarovo.Front.Api.V4.Data.Brd;
using Brarovo.Front.Api.V4.Extensions;
using Brarovo.Front.Api.V4.UI;
using Xunit;

namespace Brarovo.Front.Api.V4.Tests
{
    public class ViewTests
    {
        [Fact]
        public void ShowChooserPopupShowsNamesAndReturnsTheChosenItem()
        {
            var choice = 1;
            // The lambda captures choice, so changing the variable changes later answers.
            var view = new Fake<IViewManager>(c => choice);
            var items = new[] { 10, 20, 30 };
            // Item 30 sits at index 2, so the popup is asked to preselect 2; the answer 1 maps
            // back to item 20.
            Assert.Equal(20, view.Object.ShowChooserPopup("t", items, i => "#" + i, 30));
            Assert.Equal(new[] { "#10", "#20", "#30" }, (IList<string>)view.Calls[0].GetArg(1));
            Assert.Equal(2, view.Calls[0].GetArg(2));
            choice = -1;
            // Item 99 is not in the list, so -1 is passed; an answer of -1 is expected to give the
            // default 0.
            Assert.Equal(0, view.Object.ShowChooserPopup("t", items, i => "", 99));
            Assert.Equal(-1, view.Calls[1].GetArg(2));
            // An empty list returns 0 without calling the view, so the call count stays at 2.
            Assert.Equal(0, view.Object.ShowChooserPopup("t", new int[0], i => "", 0));
            Assert.Equal(2, view.Calls.Count);
        }

        [Fact]
        public void ReducedStringViewJoinsTheGivenParts()
        {
            var street = Fake.Of<IStreet>(new { Name = "Lenina", City = Fake.Of<ICity>(new { Name = "Tver" }) });
            Assert.Equal("Tver, Lenina, 12, apt. 4", Fake.Of<IAddress>(new { Street = street, House = "12", Flat = "4" }).ReducedStringView());
            Assert.Equal("Tver, Lenina bld. 2", Fake.Of<IAddress>(new { Street = street, Building = "2" }).ReducedStringView());
            // An address without a street gives an empty string, even though it has a house
            // number.
            Assert.Equal("", Fake.Of<IAddress>(new { House = "12" }).ReducedStringView());
        }
    }
}
