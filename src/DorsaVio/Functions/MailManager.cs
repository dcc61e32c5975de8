namespace DorsaVio.Functions
{
    public class MailManager
    {
        /// <summary>
        /// The kind of a mail folder, stored by name in folderState.ifo and in the column settings.
        /// </summary>
        public enum EMailFolderType
        {
            Unknow,
            Account,
            InBox,
            OutBox,
            Sent,
            Draft,
            Trash,
            Spam,
            Archive,
            LocalOffline,
            LocalFavorites
        }
    }
}
