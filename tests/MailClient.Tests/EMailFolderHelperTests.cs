/*
 * Tests how EMailFolderHelper finds a folder type. For local folders the type comes from the JSON
 * in folderState.ifo or else from the folder name; for IMAP FolderInfo lists it comes from flags,
 * names and, on request, the top parent. Local folders are built under the shared e-mail path for
 * two unique account addresses, which Dispose removes. Path results are compared through Unified
 * because the separators differ.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DorsaVio.Functions;
using Limilabs.Client.IMAP;
using Xunit;
using static DorsaVio.Functions.MailManager;

namespace MailClient.Tests
{
    /// <summary>
    /// Local folders of a type, and server folders matched to types.
    /// </summary>
    public class EMailFolderHelperTests : IDisposable
    {
        private readonly string _address = "folders-" + Guid.NewGuid().ToString("N") + "@example.org";
        private readonly string _inactive = "inactive-" + Guid.NewGuid().ToString("N") + "@example.org";

        public void Dispose()
        {
            foreach (string address in new[] { _address, _inactive })
            {
                if (Directory.Exists(Path.Combine(RunTime.__applicationEMailPath, address)))
                {
                    Directory.Delete(Path.Combine(RunTime.__applicationEMailPath, address), true);
                }
            }
        }

        /// <summary>
        /// Creates the folder with any missing parents and, if state text is given, writes it
        /// unchanged as folderState.ifo; the text need not be valid JSON.
        /// </summary>
        private string Folder(string account, string relativePath, string state = null)
        {
            string path = Path.Combine(RunTime.__applicationEMailPath, account, relativePath);
            Directory.CreateDirectory(path);
            if (state != null)
            {
                File.WriteAllText(Path.Combine(path, "folderState.ifo"), state);
            }
            return path;
        }

        /// <summary>
        /// Under Mono the folders found come back with '/' where the RunTime paths have '\'.
        /// </summary>
        private static string Unified(string path)
        {
            return path.Replace('\\', '/');
        }

        [Fact]
        public void VisibleFolderOfTypeWinsOverHiddenAndInactiveAccountsAreSkipped()
        {
            string account = Path.Combine(RunTime.__applicationEMailPath, _address);
            Folder(_address, "Alt", "{\"__eMailFolderType\":\"Sent\",\"__hidden\":true}");
            Folder(_address, "Kaputt", "kein json");
            // The visible Sent folder sits one level deeper than the hidden Alt, and Kaputt's
            // state is not JSON.
            string sent = Folder(_address, Path.Combine("Ordner", "Gesendet"), "{\"__eMailFolderType\":\"Sent\",\"__hidden\":false}");
            string trash = Folder(_address, "Papierkorb", "{\"__eMailFolderType\":\"Trash\",\"__hidden\":true}");
            Folder(_inactive, "Gesendet", "{\"__eMailFolderType\":\"Sent\"}");

            Assert.Equal(Unified(sent), Unified(EMailFolderHelper._getEMailFolderTypeFilePath(account, EMailFolderType.Sent)));
            // A hidden folder is still found when it is the only one of its type.
            Assert.Equal(Unified(trash), Unified(EMailFolderHelper._getEMailFolderTypeFilePath(account, EMailFolderType.Trash)));
            // With no Spam folder, the account path given is returned.
            Assert.Equal(Unified(account), Unified(EMailFolderHelper._getEMailFolderTypeFilePath(account, EMailFolderType.Spam)));
            // The given path is returned too when no InBox folder lies under it.
            Assert.Equal(Unified(sent), Unified(EMailFolderHelper._getEMailFolderTypeFilePath(sent, EMailFolderType.InBox)));

            // The inactive account and the null entry are skipped, so only the active account's
            // visible Sent folder is found.
            var paths = EMailFolderHelper._getAllEMailFolderByFolderType(new List<EMailAccount>
            {
                new EMailAccount { __eMailAddress = _address },
                new EMailAccount { __eMailAddress = _inactive, __inActive = true },
                null
            }, EMailFolderType.Sent);
            Assert.Equal(Unified(sent), Unified(Assert.Single(paths)));
            // An empty account list gives null, not an empty result.
            Assert.Null(EMailFolderHelper._getAllEMailFolderByFolderType(new List<EMailAccount>(), EMailFolderType.Sent));
        }

        [Fact]
        public void FolderTypeFromStateOrName()
        {
            // Without a state file the type comes from the name; a name with both Spam and Sent
            // gives Spam, and an unknown name gives Unknow.
            Assert.Equal(EMailFolderType.Sent, EMailFolderHelper._getEMailFolderType(Folder(_address, "Gesendete Elemente")));
            Assert.Equal(EMailFolderType.Spam, EMailFolderHelper._getEMailFolderType(Folder(_address, "Spam Sent")));
            Assert.Equal(EMailFolderType.OutBox, EMailFolderHelper._getEMailFolderType(Folder(_address, "Outbox")));
            Assert.Equal(EMailFolderType.Unknow, EMailFolderHelper._getEMailFolderType(Folder(_address, "Urlaub")));
            string archive = Folder(_address, "Posteingang", "{\"__eMailFolderType\":\"Archive\"}");
            File.WriteAllText(Path.Combine(archive, "mail.eml"), "");
            // For a file path, the containing folder's state decides, here Archive.
            Assert.Equal(EMailFolderType.Archive, EMailFolderHelper._getEMailFolderType(Path.Combine(archive, "mail.eml")));
        }

        [Fact]
        public void ServerFoldersAreMatchedByFlagsNamesAndTopParent()
        {
            var inbox = new FolderInfo("Inbox", null);
            // The third argument gives the IMAP flags; 2026 is a child of Sent Items.
            var sent = new FolderInfo("Sent Items", null, @"\Sent");
            var sentYear = new FolderInfo("2026", sent);
            var all = new FolderInfo("All Mail", null, @"\All");
            var junk = new FolderInfo("Junk", null, @"\Junk");
            var outbox = new FolderInfo("Outbox", null, @"\Drafts");
            var gesendet = new FolderInfo("Gesendet", null);
            var folders = new List<FolderInfo> { inbox, sent, sentYear, all, junk, outbox, gesendet };

            Assert.Equal(EMailFolderType.InBox, EMailFolderHelper._getEMailFolderType(inbox, folders));
            // The \All flag counts as InBox and \Junk as Spam.
            Assert.Equal(EMailFolderType.InBox, EMailFolderHelper._getEMailFolderType(all, folders));
            Assert.Equal(EMailFolderType.Spam, EMailFolderHelper._getEMailFolderType(junk, folders));
            // The child folder 2026 takes its top parent's type only when the third argument is
            // true.
            Assert.Equal(EMailFolderType.Sent, EMailFolderHelper._getEMailFolderType(sentYear, folders, true));
            Assert.Equal(EMailFolderType.Unknow, EMailFolderHelper._getEMailFolderType(sentYear, folders));
            // Named Outbox but flagged \Drafts, the folder is OutBox; Gesendet without flags is
            // Sent by name.
            Assert.Equal(EMailFolderType.OutBox, EMailFolderHelper._getEMailFolderType(outbox, folders));
            Assert.Equal(EMailFolderType.Sent, EMailFolderHelper._getEMailFolderType(gesendet, folders));
            Assert.Equal(EMailFolderType.Unknow, EMailFolderHelper._getEMailFolderType(null, folders));

            // Asked for OutBox the lookup returns Sent Items, for Unknow the inbox and for Draft
            // the \Drafts-flagged folder.
            Assert.Same(sent, EMailFolderHelper._getEMailFolder(folders, EMailFolderType.OutBox));
            Assert.Same(inbox, EMailFolderHelper._getEMailFolder(folders, EMailFolderType.Unknow));
            Assert.Same(outbox, EMailFolderHelper._getEMailFolder(folders, EMailFolderType.Draft));
            // No folder matches Archive, and a null list also gives null.
            Assert.Null(EMailFolderHelper._getEMailFolder(folders, EMailFolderType.Archive));
            Assert.Null(EMailFolderHelper._getEMailFolder(null, EMailFolderType.InBox));
        }
    }
}
