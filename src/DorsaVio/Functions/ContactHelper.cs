/*
 * Copies a .vcd contact file into the VCards folder below __applicationEMailPath after asking the
 * user. The file comes either from a given path or from the single attachment of a stored email
 * read through EMailOperationHelper._loadEMailAttachments. Both methods name the target after the
 * source file, do nothing if that target already exists, confirm through Question dialogs, which
 * stay visible even when only error dialogs are enabled, and report the copy result in a message
 * box. Exceptions are logged, not rethrown.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using static DorsaVio.Functions.RunTime;

namespace DorsaVio.Functions
{
    public static class ContactHelper
    {
        public static void _importContactVCD(string vcdFilePath)
        {
            try
            {
                if (vcdFilePath != null && IO._existFile(vcdFilePath))
                {
                    // The extension check ignores case, so "Contact.VCD" is accepted; any other
                    // extension ends the method without a prompt.
                    if (System.IO.Path.GetExtension(vcdFilePath).Equals(".vcd", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string path = System.IO.Path.Combine(__applicationEMailPath, "VCards", System.IO.Path.GetFileName(vcdFilePath));
                        // Turns forward slashes into backslashes, then collapses each doubled
                        // backslash pair into one.
                        path = path.Replace("/", @"\").Replace(@"\\", @"\");

                        // The existence check runs first, so an already imported contact never
                        // produces a prompt; OK comes back only when the user picks the first
                        // button.
                        if (!IO._existFile(path) && MessageBoxHelper._showMessageBox(MessageBoxType.Question, "Achtung!", "ContactVCDHinzufügen", true, true, "Ja", "Nein") == DialogResult.OK)
                        {
                            // "Private" (OK) keeps the plain VCards target; "Business" or closing
                            // the dialog moves the target into VCards\Business.
                            if (MessageBoxHelper._showMessageBox(MessageBoxType.Question, "Achtung!", "ContactVCDHinzufügenPrivateBusiness", true, true, "Private", "Business") != DialogResult.OK)
                            {
                                path = System.IO.Path.Combine(__applicationEMailPath, "VCards", "Business", System.IO.Path.GetFileName(vcdFilePath));
                                path = path.Replace("/", @"\").Replace(@"\\", @"\");
                            }

                            if (IO._copyFile(vcdFilePath, path, false))
                            {
                                MessageBoxHelper._showMessageBox(MessageBoxType.Information, "Achtung!", "VorgangErfolgreich");
                            }
                            else
                            {
                                MessageBoxHelper._showMessageBox(MessageBoxType.Error, "Achtung!", "VorgangGescheitert");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("ContactHelper", "_importContactVCD", ex);
            }
        }

        public static void _checkZENLATECConnectInvitation(string eMailFilePath)
        {
            try
            {
                var attachments = EMailOperationHelper._loadEMailAttachments(eMailFilePath);
                // Only an email with exactly one attachment is handled; a null list, zero or
                // several attachments end the method silently.
                if (attachments != null && attachments.Count == 1)
                {
                    if (System.IO.Path.GetExtension(attachments[0]).Equals(".vcd", StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Unlike the import above, there is no private/business choice here: the
                        // target is always VCards directly.
                        string path = System.IO.Path.Combine(__applicationEMailPath, "VCards", System.IO.Path.GetFileName(attachments[0]));
                        path = path.Replace("/", @"\").Replace(@"\\", @"\");

                        if (!IO._existFile(path) && MessageBoxHelper._showMessageBox(MessageBoxType.Question, "Achtung!", "ZenlatecConnectEinladungHinzufügen", true, true, "Ja", "Nein") == DialogResult.OK)
                        {
                            if (IO._copyFile(attachments[0], path, false))
                            {
                                MessageBoxHelper._showMessageBox(MessageBoxType.Information, "Achtung!", "VorgangErfolgreich");
                            }
                            else
                            {
                                MessageBoxHelper._showMessageBox(MessageBoxType.Error, "Achtung!", "VorgangGescheitert");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged under the file name "StartupFunctions", so the entry lands in that log
                // file.
                ErrorHandling._writeToLogFile("StartupFunctions", "_checkZENLATECConnectInvitation", ex);
            }
        }
    }
}
