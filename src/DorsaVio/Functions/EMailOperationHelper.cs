using System;
using System.Collections.Generic;
using System.IO;
using MimeKit;

namespace DorsaVio.Functions
{
    public static class EMailOperationHelper
    {
        /// <summary>
        /// Saves each attachment of the stored mail (.eml) under its own file name in a new folder
        /// under the temp path and returns their paths; null when the file is missing or
        /// unreadable.
        /// </summary>
        public static List<string>      _loadEMailAttachments(string eMailFilePath)
        {
            List<string>                paths = null;

            try
            {
                if (IO._existFile(eMailFilePath))
                {
                    MimeMessage         message = MimeMessage.Load(eMailFilePath);
                    string              folderPath = Path.Combine(RunTime.__applicationTempPath, Guid.NewGuid().ToString("N"));

                    paths = new List<string>();

                    foreach (MimeEntity attachment in message.Attachments)
                    {
                        MimePart        part = attachment as MimePart;

                        if (part != null && part.Content != null)
                        {
                            IO._createFolder(folderPath, true);
                            string      path = Path.Combine(folderPath, Path.GetFileName(part.FileName ?? "attachment.dat"));

                            using (FileStream stream = File.Create(path))
                            {
                                part.Content.DecodeTo(stream);
                            }

                            paths.Add(path);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("EMailOperationHelper", "_loadEMailAttachments", ex);
                paths = null;
            }

            return paths;
        }
    }
}
