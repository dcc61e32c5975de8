// Stand-in for Mail.dll's FolderInfo (Limilabs.Client.IMAP), which no registry serves; written from
// EMailFolderHelper's calls: a server folder with its name, its parent and its flags.
using System.Collections.Generic;

namespace Limilabs.Client.IMAP
{
    public class FolderInfo
    {
        public FolderInfo(string name, FolderInfo parent, params string[] flags)
        {
            Name = name;
            Parent = parent;
            Flags = new List<string>(flags);
        }

        public string Name { get; private set; }

        public FolderInfo Parent { get; private set; }

        /// <summary>
        /// The folder's flags as the server lists them, such as \Sent or \Trash.
        /// </summary>
        public List<string> Flags { get; private set; }
    }
}
