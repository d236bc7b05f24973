/*
 * Checks two kinds of rules. WriteoffOptions factories should accept or refuse a removal type by
 * its WriteoffType flags and by whether the user's session is open. PluginSettings lookups go by
 * key and by setting type. Removal builds a removal-type fake with a given combination of flags.
 */
using System;
using System.Collections.Generic;
using Brarovo.Front.Api.V4.Data.Orders;
using Brarovo.Front.Api.V4.Data.Security;
using Brarovo.Front.Api.V4.Data.Settings;
using Brarovo.Front.Api.V4.Exceptions;
using Xunit;

namespace Brarovo.Front.Api.V4.Tests
{
    public class RulesTests
    {
        private static IRemovalType Removal(WriteoffType type) => Fake.Of<IRemovalType>(new { Name = "r", WriteoffType = type });

        [Fact]
        public void WriteoffOptionsFollowTheRemovalTypeFlags()
        {
            var user = Fake.Of<IUser>(new { Name = "u", IsSessionOpen = true });
            // Allowed because the User flag is set and the user's session is open.
            var toUser = WriteoffOptions.WriteoffToUser(Removal(WriteoffType.User | WriteoffType.Cafe), user);
            Assert.Equal(WriteoffOptions.Type.WriteoffToUser, toUser.WriteoffType);
            Assert.Same(user, toUser.User);
            Assert.Equal(WriteoffOptions.Type.WriteoffToCafe, WriteoffOptions.WriteoffToCafe(Removal(WriteoffType.Cafe | WriteoffType.Waiter)).WriteoffType);
            // Auto with User and Cafe set, but no user given, yields options without a user.
            Assert.Null(WriteoffOptions.Auto(Removal(WriteoffType.User | WriteoffType.Cafe)).User);
            // With only the Cafe flag, asking for no writeoff, a waiter writeoff or a user
            // writeoff is each refused with ConstraintViolationException.
            Assert.Throws<ConstraintViolationException>(() => WriteoffOptions.WithoutWriteoff(Removal(WriteoffType.Cafe)));
            Assert.Throws<ConstraintViolationException>(() => WriteoffOptions.WriteoffToWaiter(Removal(WriteoffType.Cafe)));
            Assert.Throws<ConstraintViolationException>(() => WriteoffOptions.WriteoffToUser(Removal(WriteoffType.Cafe), user));
            Assert.Throws<ArgumentNullException>(() => WriteoffOptions.WriteoffToCafe(null));
        }

        [Fact]
        public void WriteoffToAUserNeedsAUserWithAnOpenSession()
        {
            var closed = Fake.Of<IUser>(new { Name = "u", IsSessionOpen = false });
            // A closed session is refused both directly and through Auto, and Auto with only the
            // User flag and no user at all is refused too.
            Assert.Throws<ConstraintViolationException>(() => WriteoffOptions.WriteoffToUser(Removal(WriteoffType.User), closed));
            Assert.Throws<ConstraintViolationException>(() => WriteoffOptions.Auto(Removal(WriteoffType.User), closed));
            Assert.Throws<ConstraintViolationException>(() => WriteoffOptions.Auto(Removal(WriteoffType.User)));
        }

        [Fact]
        public void PluginSettingsLookUpByKeyAndType()
        {
            var settings = new PluginSettings(Guid.NewGuid(), null, 1, new List<ISetting>
            {
                new CheckBox("on", true, "On", false), new TextBox("name", "bar", "Name", false, 10)
            });
            // A key and setting type that match yield the typed value.
            Assert.True(settings.TryGetValue<CheckBox, bool>("on"));
            Assert.Equal("bar", settings.TryGetValue<string>("name"));
            Assert.Equal(10, settings.TryGetSetting<TextBox>("name").MaxLength);
            // The key exists but its setting has another type, so the result is null.
            Assert.Null(settings.TryGetSetting<CheckBox>("name"));
            Assert.Null(settings.TryGetValue<string>("missing"));
            // No bool setting under "name", so the result is the default false.
            Assert.False(settings.TryGetValue<bool>("name"));
            // The list returned by GetSettings is the one lookups use: after a second "on" setting
            // is added, the lookup is expected to throw because the key is no longer unique.
            settings.GetSettings().Add(new CheckBox("on", false, "Again", false));
            Assert.Throws<InvalidOperationException>(() => settings.TryGetValue<bool>("on"));
        }
    }
}
