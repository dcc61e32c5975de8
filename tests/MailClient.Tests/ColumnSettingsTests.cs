/*
 * Builds ColumnSettings from a folder type plus a JSON list of entries and checks that the fields
 * of the entry with that type are taken, while a type without an entry, or text that is not JSON,
 * leaves the fields as empty strings.
 */
using System.Collections.Generic;
using DorsaVio.Functions;
using Newtonsoft.Json;
using Xunit;
using static DorsaVio.Functions.MailManager;

namespace MailClient.Tests
{
    /// <summary>
    /// List-column settings per folder type.
    /// </summary>
    public class ColumnSettingsTests
    {
        [Fact]
        public void EntryOfFolderTypeIsPickedAndBadJsonKeepsEmptyDefaults()
        {
            string json = JsonConvert.SerializeObject(new List<ColumnSettings>
            {
                new ColumnSettings { __folderType = EMailFolderType.InBox, __enabledColumns = "ColumnSender", __sortColumn = "ColumnSender", __sortOrder = "ASC" },
                new ColumnSettings { __folderType = EMailFolderType.Sent, __enabledColumns = "ColumnReceiver|ColumnSubject", __sortColumn = "ColumnSendDate", __sortOrder = "DESC" }
            });

            var sent = new ColumnSettings(EMailFolderType.Sent, json);
            Assert.Equal("ColumnReceiver|ColumnSubject", sent.__enabledColumns);
            Assert.Equal("ColumnSendDate", sent.__sortColumn);
            Assert.Equal("DESC", sent.__sortOrder);

            // Trash has no entry in the list, so its enabled columns stay empty.
            var trash = new ColumnSettings(EMailFolderType.Trash, json);
            Assert.Equal("", trash.__enabledColumns);
            // Unparseable JSON still keeps the folder type given to the constructor.
            var bad = new ColumnSettings(EMailFolderType.Sent, "{kein json");
            Assert.Equal("", bad.__sortColumn);
            Assert.Equal(EMailFolderType.Sent, bad.__folderType);
        }
    }
}
