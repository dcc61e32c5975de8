using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DorsaVio.Functions
{
    /// <summary>
    /// File and folder helpers that never throw: failures give false or null.
    /// </summary>
    public static class IO
    {
        public static bool              _existFile(string filePath)
        {
            try
            {
                return !string.IsNullOrEmpty(filePath) && File.Exists(filePath);
            }
            catch
            {
                return false;
            }
        }

        public static bool              _existFolder(string folderPath)
        {
            try
            {
                return !string.IsNullOrEmpty(folderPath) && Directory.Exists(folderPath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the folder with all missing parents. An existing folder counts as success only
        /// when existingIsValid is set.
        /// </summary>
        public static bool              _createFolder(string folderPath, bool existingIsValid)
        {
            try
            {
                if (_existFolder(folderPath))
                {
                    return existingIsValid;
                }

                Directory.CreateDirectory(folderPath);

                return _existFolder(folderPath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the target's folder when it is missing. An existing target is kept, and false
        /// returned, unless overwrite is set.
        /// </summary>
        public static bool              _copyFile(string sourceFilePath, string targetFilePath, bool overwrite)
        {
            try
            {
                if (!_existFile(sourceFilePath) || (!overwrite && _existFile(targetFilePath)))
                {
                    return false;
                }

                _createFolder(Path.GetDirectoryName(targetFilePath), true);
                File.Copy(sourceFilePath, targetFilePath, overwrite);

                return _existFile(targetFilePath);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the text as UTF-8: appended to the file when append is set, else the file is
        /// replaced.
        /// </summary>
        public static bool              _createTextFile(string filePath, string text, bool append)
        {
            try
            {
                if (append)
                {
                    File.AppendAllText(filePath, text ?? "");
                }
                else
                {
                    File.WriteAllText(filePath, text ?? "");
                }

                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// The whole text of the file, read as UTF-8 (or as its byte order mark says) when no
        /// encoding is given; null when the file is missing or unreadable.
        /// </summary>
        public static string            _getFileStream(string filePath, Encoding encoding = null)
        {
            try
            {
                if (!_existFile(filePath))
                {
                    return null;
                }

                return encoding == null ? File.ReadAllText(filePath) : File.ReadAllText(filePath, encoding);
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The key=value lines of a UTF-8 text file, keys and values trimmed and keys compared
        /// with the comparer; null when the file is missing or unreadable.
        /// </summary>
        internal static Dictionary<string, string>  _readKeyValueFile(string filePath, StringComparer comparer)
        {
            string                          content = _getFileStream(filePath, Encoding.UTF8);
            Dictionary<string, string>      values = null;

            if (content != null)
            {
                values = new Dictionary<string, string>(comparer);

                foreach (string line in content.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.IndexOf("=") > 0)
                    {
                        values[line.Substring(0, line.IndexOf("=")).Trim()] = line.Substring(line.IndexOf("=") + 1).Trim();
                    }
                }
            }

            return values;
        }
    }
}
