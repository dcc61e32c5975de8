/*
 * Holds the enabled columns, sort column and sort order for one mail folder type. The second
 * constructor loads them from a JSON array of such records, taking the record whose folder type
 * matches. When the text is empty, cannot be parsed or has no matching record, all three stay
 * empty strings.
 */
using System.Collections.Generic;
using System.Linq;

using Newtonsoft.Json;

namespace DorsaVio.Functions
{
	public class ColumnSettings
	{
		public ColumnSettings()
		{
			__enabledColumns = "";
			__sortColumn = "";
			__sortOrder = "";
			__folderType = MailManager.EMailFolderType.Account;
		}
		public ColumnSettings(MailManager.EMailFolderType folderType, string columnsSettingsJson)
		{
			__enabledColumns = "";
			__sortColumn = "";
			__sortOrder = "";
			__folderType = folderType;

			if (!string.IsNullOrEmpty(columnsSettingsJson))
			{
				try
				{
					var jsonData = JsonConvert.DeserializeObject<List<ColumnSettings>>(columnsSettingsJson);
					if (jsonData != null)
					{
						if (jsonData.Count > 0)
						{
							// FirstOrDefault takes the first record for the folder type, so any
							// later duplicates for the same type are ignored.
							var folderSettings = jsonData.Where(x => x.__folderType == folderType).FirstOrDefault();
							if (folderSettings != null)
							{
								__enabledColumns = folderSettings.__enabledColumns;
								__sortColumn = folderSettings.__sortColumn;
								__sortOrder = folderSettings.__sortOrder;
							}
						}
					}
				}
				catch { }
			}
		}

		public MailManager.EMailFolderType __folderType { get; set; }
		public string __enabledColumns { get; set; }
		public string __sortColumn { get; set; }
		public string __sortOrder { get; set; }
	}
}
