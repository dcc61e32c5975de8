/*
 * Tests the vCard import and the invitation check against the shared VCards folder under RunTime's
 * e-mail path, where a card would be stored under its own file name. xUnit makes a new instance
 * for each test, so each test gets a fresh temp folder and a unique card name from the field
 * initialisers and the constructor. Dispose removes them along with the stored card, the
 * MessageBoxHelper log and RunTime's temp folder. Whether a dialog was shown is read from that log
 * file.
 */
using System;
using System.IO;
using System.Linq;
using DorsaVio.Functions;
using MimeKit;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Contact cards. Under Mono the consent dialog cannot open and answers Cancel.
    /// </summary>
    public class ContactTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "contacts-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The unique name keeps StoredCard from pointing at a card that belongs to another test or
        /// run.
        /// </summary>
        private readonly string _cardName = "card-" + Guid.NewGuid().ToString("N") + ".vcd";

        public ContactTests()
        {
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            Directory.Delete(_folder, true);
            File.Delete(StoredCard());
            File.Delete(Path.Combine(RunTime.__applicationLogFilePath, "MessageBoxHelper.txt"));
            // Directory.Delete throws when the folder is missing, hence the check.
            if (Directory.Exists(RunTime.__applicationTempPath))
            {
                Directory.Delete(RunTime.__applicationTempPath, true);
            }
        }

        private string StoredCard()
        {
            return Path.Combine(RunTime.__applicationEMailPath, "VCards", _cardName);
        }

        private string Card(string name, string text)
        {
            string path = Path.Combine(_folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void CardIsNotCopiedWithoutConsent()
        {
            // The import asks for consent and Cancel is the answer here, so the card lands neither
            // in VCards nor in its Business subfolder.
            ContactHelper._importContactVCD(Card(_cardName, "BEGIN:VCARD\r\nFN:Anna\r\nEND:VCARD\r\n"));
            Assert.False(File.Exists(StoredCard()));
            Assert.False(File.Exists(Path.Combine(RunTime.__applicationEMailPath, "VCards", "Business", _cardName)));
        }

        [Fact]
        public void OnlyErrorDialogsHidesTheSuccessMessageButStillAsksAndShowsErrors()
        {
            string log = Path.Combine(RunTime.__applicationLogFilePath, "MessageBoxHelper.txt");
            File.Delete(log);
            // The setting lives on the shared config manager, so finally must reset it or later
            // tests would show no success dialogs.
            RunTime._configManager.__showOnlyErrorDialogs = true;
            try
            {
                // Under Mono every dialog that is shown fails and is logged.
                MessageBoxHelper._showMessageBox(RunTime.MessageBoxType.Information, "Achtung!", "VorgangErfolgreich");
                Assert.False(File.Exists(log));
                MessageBoxHelper._showMessageBox(RunTime.MessageBoxType.Error, "Achtung!", "VorgangGescheitert");
                Assert.True(File.Exists(log));
                File.Delete(log);
                // With only error dialogs on, the import's consent question still appears, which
                // the new log entry proves.
                ContactHelper._importContactVCD(Card(_cardName, "BEGIN:VCARD\r\nFN:Anna\r\nEND:VCARD\r\n"));
                Assert.True(File.Exists(log));
            }
            finally
            {
                RunTime._configManager.__showOnlyErrorDialogs = false;
            }
        }

        [Fact]
        public void OtherFilesAndStoredCardsAreLeftAlone()
        {
            // A .txt file with the card's base name is not taken as a card.
            string other = Card(Path.ChangeExtension(_cardName, ".txt"), "not a card");
            ContactHelper._importContactVCD(other);
            Assert.False(File.Exists(Path.Combine(RunTime.__applicationEMailPath, "VCards", Path.GetFileName(other))));

            Directory.CreateDirectory(Path.GetDirectoryName(StoredCard()));
            File.WriteAllText(StoredCard(), "stored");
            // An already stored card of the same name keeps its content.
            ContactHelper._importContactVCD(Card(_cardName, "new"));
            Assert.Equal("stored", File.ReadAllText(StoredCard()));
        }

        [Fact]
        public void InvitationCardIsSavedUnderTempButNotStoredWithoutConsent()
        {
            var message = new MimeMessage();
            message.From.Add(new MailboxAddress("Anna", "anna@example.org"));
            message.To.Add(new MailboxAddress("Bob", "bob@example.org"));
            message.Subject = "Einladung";
            var body = new BodyBuilder { TextBody = "Hallo Bob" };
            body.Attachments.Add(_cardName, System.Text.Encoding.UTF8.GetBytes("BEGIN:VCARD\r\nFN:Anna\r\nEND:VCARD\r\n"));
            message.Body = body.ToMessageBody();
            string eml = Path.Combine(_folder, "invitation.eml");
            message.WriteTo(eml);

            ContactHelper._checkZENLATECConnectInvitation(eml);

            // The attachment is saved somewhere under RunTime's temp folder; Single asserts that
            // exactly one file with the card's name is there.
            string saved = Directory.GetFiles(RunTime.__applicationTempPath, _cardName, SearchOption.AllDirectories).Single();
            Assert.Equal("BEGIN:VCARD\r\nFN:Anna\r\nEND:VCARD\r\n", File.ReadAllText(saved));
            Assert.False(File.Exists(StoredCard()));
        }
    }
}
