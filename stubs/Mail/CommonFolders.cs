// Stand-in for Mail.dll's CommonFolders (Limilabs.Client.IMAP), which no registry serves; written from
// EMailFolderHelper's calls: picks the special-use folders of a server's folder list by their flags.
using System;
using System.Collections.Generic;

namespace Limilabs.Client.IMAP
{
    public class CommonFolders
    {
        private readonly List<FolderInfo> _folders;

        public CommonFolders(List<FolderInfo> folders)
        {
            _folders = folders ?? new List<FolderInfo>();
        }

        /// <summary>
        /// The folder named INBOX, in any case; null when there is none.
        /// </summary>
        public FolderInfo Inbox
        {
            get { return _folders.Find(f => f != null && string.Equals(f.Name, "INBOX", StringComparison.OrdinalIgnoreCase)); }
        }

        public FolderInfo AllMail { get { return WithFlag(@"\All"); } }

        public FolderInfo Archive { get { return WithFlag(@"\Archive"); } }

        public FolderInfo Drafts { get { return WithFlag(@"\Drafts"); } }

        public FolderInfo Sent { get { return WithFlag(@"\Sent"); } }

        public FolderInfo Spam { get { return WithFlag(@"\Junk"); } }

        public FolderInfo Trash { get { return WithFlag(@"\Trash"); } }

        /// <summary>
        /// The first folder with the flag, in any case; null when there is none.
        /// </summary>
        private FolderInfo WithFlag(string flag)
        {
            return _folders.Find(f => f != null && f.Flags.Exists(x => string.Equals(x, flag, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
