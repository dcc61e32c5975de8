/*
 * Maps between e-mail folders and EMailFolderType on two sides. Local folders are directories
 * marked by a folderState.ifo file that FolderState._load reads to get the type and the hidden
 * flag. _getEMailFolderTypeFilePath searches an account directory for a folder of a given type,
 * and _getAllEMailFolderByFolderType runs it for every active account. _getEMailFolderType(string)
 * reads the state file or falls back to German and English folder names. On the IMAP side, the
 * library's CommonFolders resolves the special folders from a server folder list, in both
 * directions.
 */
using Limilabs.Client.IMAP;
using System;
using System.Collections.Generic;
using static DorsaVio.Functions.MailManager;
using static DorsaVio.Functions.RunTime;

namespace DorsaVio.Functions
{
    public static class EMailFolderHelper
    {
        /// <summary>
        /// Returns the directory holding a folderState.ifo of the requested type, or the account
        /// path itself when nothing matches or an exception occurs; a null or empty input comes
        /// back unchanged. Example: with "...\a\Inbox\folderState.ifo" marked InBox, a request for
        /// InBox on "...\a" returns "...\a\Inbox".
        /// </summary>
        public static string _getEMailFolderTypeFilePath(string eMailAccountFilePath, EMailFolderType eMailFolderType)
        {
            string path = eMailAccountFilePath;
            bool found = false;
            try
            {
                if (!string.IsNullOrEmpty(eMailAccountFilePath))
                {
                    // The offline and favorites roots are folders of their own type, so they are
                    // returned without scanning.
                    if (eMailFolderType == EMailFolderType.LocalOffline && eMailAccountFilePath.Equals(RunTime.__applicationOfflineFolderPath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return path;
                    }

                    if (eMailFolderType == EMailFolderType.LocalFavorites && eMailAccountFilePath.Equals(RunTime.__applicationFavoritesPath, StringComparison.InvariantCultureIgnoreCase))
                    {
                        return path;
                    }

                    // If the given path already holds a state file it is returned as is, without
                    // checking which type that file records.
                    if (IO._existFile(System.IO.Path.Combine(eMailAccountFilePath, "folderState.ifo")))
                    {
                        return eMailAccountFilePath;
                    }

                    // First pass: only direct subfolders, and only ones not marked hidden.
                    var directorys = System.IO.Directory.GetDirectories(eMailAccountFilePath, "*.*", System.IO.SearchOption.TopDirectoryOnly);
                    if (directorys != null && directorys.Length > 0)
                    {
                        // One FolderState instance is reused for every candidate file; a failed
                        // _load skips that directory.
                        FolderState fs = new FolderState();
                        foreach (var directory in directorys)
                        {
                            string file = System.IO.Path.Combine(directory, "folderState.ifo");
                            if (fs._load(file) && fs.__eMailFolderType == eMailFolderType && !fs.__hidden)
                            {
                                found = true;
                                path = System.IO.Path.GetDirectoryName(file);
                                break;
                            }
                        }

                        if (!found)
                        {
                            // Second pass, reached only when the first found nothing: every
                            // descendant folder at any depth, again skipping hidden ones; this
                            // list also contains the direct subfolders.
                            directorys = System.IO.Directory.GetDirectories(eMailAccountFilePath, "*.*", System.IO.SearchOption.AllDirectories);
                            if (directorys != null && directorys.Length > 0)
                            {
                                foreach (var directory in directorys)
                                {
                                    string file = System.IO.Path.Combine(directory, "folderState.ifo");
                                    if (fs._load(file) && fs.__eMailFolderType == eMailFolderType && !fs.__hidden)
                                    {
                                        found = true;
                                        path = System.IO.Path.GetDirectoryName(file);
                                        break;
                                    }
                                }

                                // Last resort: the same deep list, now accepting hidden folders,
                                // so a hidden match is used only when no visible one exists.
                                if (!found)
                                {
                                    foreach (var directory in directorys)
                                    {
                                        string file = System.IO.Path.Combine(directory, "folderState.ifo");
                                        if (fs._load(file) && fs.__eMailFolderType == eMailFolderType)
                                        {
                                            path = System.IO.Path.GetDirectoryName(file);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                path = eMailAccountFilePath;
            }

            return path;
        }

        /// <summary>
        /// Returns null for a null or empty account list and on any exception; otherwise a list
        /// that can be empty.
        /// </summary>
        public static List<string> _getAllEMailFolderByFolderType(List<EMailAccount> eMailAccounts, EMailFolderType eMailFolderType)
        {
            List<string> paths = null;
            try
            {
                if (eMailAccounts != null && eMailAccounts.Count > 0)
                {
                    paths = new List<string>();

                    foreach (EMailAccount eMailAccount in eMailAccounts)
                    {
                        // Null and inactive accounts are skipped; each account's folder tree is
                        // the directory named after its address below __applicationEMailPath.
                        if (eMailAccount != null && !eMailAccount.__inActive)
                        {
                            string path = EMailFolderHelper._getEMailFolderTypeFilePath(System.IO.Path.Combine(__applicationEMailPath, eMailAccount.__eMailAddress), eMailFolderType);
                            // Because the lookup falls back to the account directory, an active
                            // account without a matching folder contributes its account directory
                            // instead of being left out.
                            if (!string.IsNullOrEmpty(path))
                            {
                                paths.Add(path);
                            }
                        }
                    }
                }
            }
            catch
            {
                paths = null;
            }
            return paths;
        }

        public static EMailFolderType _getEMailFolderType(string folderPath)
        {
            EMailFolderType eMailFolderType = EMailFolderType.Unknow;
            try
            {
                if (!string.IsNullOrEmpty(folderPath))
                {
                    // A path to an existing file, for example a stored message, is reduced to its
                    // directory so the folder's state file is read.
                    if (IO._existFile(folderPath))
                    {
                        folderPath = System.IO.Path.GetDirectoryName(folderPath);
                    }
                    string folderStatePath = System.IO.Path.Combine(folderPath, "folderState.ifo");
                    FolderState fs = new FolderState();

                    if (fs._load(folderStatePath))
                    {
                        eMailFolderType = fs.__eMailFolderType;
                    }

                    // The name fallback runs only when no state file was loaded or it records
                    // Unknow.
                    if (eMailFolderType == EMailFolderType.Unknow)
                    {
                        var di = new System.IO.DirectoryInfo(folderPath);
                        if (!string.IsNullOrEmpty(di.Name))
                        {
                            // These checks run one after another and each later match overwrites
                            // an earlier one, so the last matching rule wins. Example: "Gesendete
                            // Elemente" trimmed and lowered starts with "gesend" and gives Sent.
                            if (di.Name.Trim().ToLower().StartsWith("gesend") || di.Name.Trim().ToLower().StartsWith("sent"))
                            {
                                eMailFolderType = EMailFolderType.Sent;
                            }

                            if (di.Name.Trim().ToLower().StartsWith("postausgang") || di.Name.Trim().ToLower() == "outbox")
                            {
                                eMailFolderType = EMailFolderType.OutBox;
                            }

                            if (di.Name.Trim().ToLower().StartsWith("entwürfe") || di.Name.Trim().ToLower() == "draft" || di.Name.Trim().ToLower() == "drafts")
                            {
                                eMailFolderType = EMailFolderType.Draft;
                            }

                            if (di.Name.Trim().ToLower().StartsWith("posteingang") || di.Name.Trim().ToLower() == "inbox")
                            {
                                eMailFolderType = EMailFolderType.InBox;
                            }

                            if (di.Name.Trim().ToLower().StartsWith("papierkorb") || di.Name.Trim().ToLower() == "trash")
                            {
                                eMailFolderType = EMailFolderType.Trash;
                            }

                            // Any name beginning with "spam" ends as Spam, whatever matched
                            // before.
                            if (di.Name.Trim().ToLower().StartsWith("spam"))
                            {
                                eMailFolderType = EMailFolderType.Spam;
                            }
                        }
                    }
                }
            }
            catch
            {
                eMailFolderType = EMailFolderType.Unknow;
            }

            return eMailFolderType;
        }

        /// <summary>
        /// Picks the server folder for a type from the CommonFolders detection over the given list;
        /// returns null for a null list, on an exception, or for types without a case here such as
        /// the local offline and favorites types.
        /// </summary>
        public static FolderInfo _getEMailFolder(List<FolderInfo> imapFolderInfos, EMailFolderType eMailFolderType)
        {
            FolderInfo folderInfo = null;
            try
            {
                if (imapFolderInfos != null)
                {
                    var commonFolders = new CommonFolders(imapFolderInfos);
                    if (commonFolders != null)
                    {
                        switch (eMailFolderType)
                        {
                            case EMailFolderType.Archive:
                                folderInfo = commonFolders.Archive;
                                break;

                            case EMailFolderType.Draft:
                                folderInfo = commonFolders.Drafts;
                                break;

                            case EMailFolderType.InBox:
                                folderInfo = commonFolders.Inbox;
                                break;

                            case EMailFolderType.OutBox:
                                // OutBox has no counterpart of its own here and resolves to the
                                // same server folder as Sent.
                                folderInfo = commonFolders.Sent;
                                break;

                            case EMailFolderType.Sent:
                                folderInfo = commonFolders.Sent;
                                break;

                            case EMailFolderType.Spam:
                                folderInfo = commonFolders.Spam;
                                break;

                            case EMailFolderType.Trash:
                                folderInfo = commonFolders.Trash;
                                break;

                            case EMailFolderType.Unknow:
                                // Unknow falls back to the inbox.
                                folderInfo = commonFolders.Inbox;
                                break;
                        }
                    }
                }
            }
            catch
            {
                folderInfo = null;
            }

            return folderInfo;
        }

        /// <summary>
        /// Reverse of _getEMailFolder: classifies a server folder by comparing it with the detected
        /// special folders, returning Unknow when nothing matches or on an exception.
        /// </summary>
        public static EMailFolderType _getEMailFolderType(FolderInfo folderInfo, List<FolderInfo> imapFolderInfos, bool useTopParent = false)
        {
            EMailFolderType eMailFolderType = EMailFolderType.Unknow;
            try
            {
                if ((folderInfo != null) && (imapFolderInfos != null))
                {
                    var commonFolders = new CommonFolders(imapFolderInfos);

                    // With useTopParent the folder is replaced by its root ancestor, so a
                    // subfolder of the inbox classifies as InBox.
                    if (useTopParent)
                    {
                        if (folderInfo.Parent != null)
                        {
                            while (folderInfo.Parent != null)
                            {
                                folderInfo = folderInfo.Parent;
                            }
                        }
                    }

                    // Sequential checks, so a later match overwrites an earlier one; the all-mail
                    // folder counts as InBox too.
                    if (commonFolders.Inbox == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.InBox;
                    }

                    if (commonFolders.AllMail == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.InBox;
                    }

                    if (commonFolders.Archive == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.Archive;
                    }

                    if (commonFolders.Drafts == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.Draft;
                    }

                    if (commonFolders.Sent == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.Sent;
                    }

                    if (commonFolders.Spam == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.Spam;
                    }

                    if (commonFolders.Trash == folderInfo)
                    {
                        eMailFolderType = EMailFolderType.Trash;
                    }

                    // A folder named "outbox" in any case becomes OutBox even if it matched a
                    // special folder above.
                    if (folderInfo.Name.Trim().ToLower() == "outbox")
                    {
                        eMailFolderType = EMailFolderType.OutBox;
                    }
                }

                // Last fallback for names beginning with "gesend", which gives Sent when the
                // special-folder detection did not.
                if (eMailFolderType == EMailFolderType.Unknow && !string.IsNullOrEmpty(folderInfo.Name) && folderInfo.Name.Trim().ToLower().StartsWith("gesend"))
                {
                    eMailFolderType = EMailFolderType.Sent;
                }
            }
            catch
            {
                eMailFolderType = EMailFolderType.Unknow;
            }

            return eMailFolderType;
        }
    }
}
