using System;
using System.Collections.Generic;
using System.IO;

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
                    ___texts = IO._readKeyValueFile(Path.Combine(RunTime.__applicationLanguagePath, ___language.ToString() + ".lng"), StringComparer.Ordinal) ?? new Dictionary<string, string>();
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
    }
}
