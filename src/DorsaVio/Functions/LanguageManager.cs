using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DorsaVio.Functions
{
    /// <summary>
    /// Texts of one language from Languages\&lt;language&gt;.lng (key=value lines, UTF-8) under the
    /// application's language folder. The file is read on the first lookup.
    /// </summary>
    public class LanguageManager
    {
        private RunTime.__languages             ___language;
        private Dictionary<string, string>      ___texts = null;

        public LanguageManager(RunTime.__languages language)
        {
            ___language = language;
        }

        /// <summary>
        /// The text of the key; the key itself when the file or the key is missing, so a text
        /// that is passed through twice stays as it is.
        /// </summary>
        public string                           _getText(string key, bool local = false)
        {
            string                              value = key;

            try
            {
                if (___texts == null)
                {
                    ___texts = _loadTexts();
                }

                if (!string.IsNullOrEmpty(key) && ___texts.ContainsKey(key))
                {
                    value = ___texts[key];
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("LanguageManager", "_getText", ex);
            }

            return value;
        }

        private Dictionary<string, string>      _loadTexts()
        {
            Dictionary<string, string>          texts = new Dictionary<string, string>();
            string                              content = IO._getFileStream(Path.Combine(RunTime.__applicationLanguagePath, ___language.ToString() + ".lng"), Encoding.UTF8);

            if (content != null)
            {
                foreach (string line in content.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (line.IndexOf("=") > 0)
                    {
                        texts[line.Substring(0, line.IndexOf("=")).Trim()] = line.Substring(line.IndexOf("=") + 1).Trim();
                    }
                }
            }

            return texts;
        }
    }
}
