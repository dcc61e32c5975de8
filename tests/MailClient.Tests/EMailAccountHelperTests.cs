/*
 * Saves an EMailAccountState to emailaccountstate.ifo in the account's folder under the e-mail
 * path and loads it back; Dispose deletes that folder, whose name is unique per test.
 */
using System;
using System.IO;
using DorsaVio.Functions;
using FRAMEWORK.Helper;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Save and load an account's state.
    /// </summary>
    public class EMailAccountHelperTests : IDisposable
    {
        private readonly string _address = "state-" + Guid.NewGuid().ToString("N") + "@example.org";

        public void Dispose()
        {
            string folder = Path.Combine(RunTime.__applicationEMailPath, _address);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void StateRoundTrips()
        {
            var state = new EMailAccountState { __eMailAccountAddress = _address, __errorDescription = "Zeitüberschreitung", __state = EMailAccountState.State.Error };
            Assert.True(EMailAccountHelper._saveState(state));

            var loaded = EMailAccountHelper._loadState(_address);
            Assert.Equal(EMailAccountState.State.Error, loaded.__state);
            Assert.Equal("Zeitüberschreitung", loaded.__errorDescription);
            // The creation time survives the round trip unchanged.
            Assert.Equal(state.__creationDateTime, loaded.__creationDateTime);
            // The state enum is written as its name, "Error", not as a number.
            Assert.Contains("\"Error\"", File.ReadAllText(Path.Combine(RunTime.__applicationEMailPath, _address, "emailaccountstate.ifo")));
        }

        [Fact]
        public void InvalidAddressOrMissingStateGivesFalseAndNull()
        {
            // An address that isn't valid, or a null state, makes saving return false; loading
            // such an address, or one never saved, gives null.
            Assert.False(EMailAccountHelper._saveState(new EMailAccountState { __eMailAccountAddress = "keine adresse" }));
            Assert.False(EMailAccountHelper._saveState(null));
            Assert.Null(EMailAccountHelper._loadState("keine adresse"));
            Assert.Null(EMailAccountHelper._loadState(_address));
        }
    }
}
