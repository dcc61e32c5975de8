/*
 * Shows the application's dialog windows and turns their outcome into a WinForms DialogResult.
 * Titles, messages and button texts are passed through _languageManager._getText before display,
 * and a dialog returning true maps to OK while anything else stays Cancel. The overloads that take
 * a MessageBoxType hide information and warning dialogs when _configManager.__showOnlyErrorDialogs
 * is set. Every entry point logs its exceptions and returns Cancel or null instead of throwing.
 */
using DorsaVio;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using static DorsaVio.Functions.RunTime;

namespace DorsaVio.Functions
{
    /// <summary>
    /// Carries a dialog result plus extra values; __resultObjects stays null unless the dialog was
    /// confirmed.
    /// </summary>
    public class DialogResultExtend
    {
        public DialogResult __dialogResult { get; set; }
        public List<object> __resultObjects { get; set; }
    }

    public static class MessageBoxHelper
    {
        /// <summary>
        /// Shows a modal dialog and returns OK only when ShowDialog returns true; false, null, an
        /// empty message (no dialog is shown) or an exception all give Cancel.
        /// </summary>
        public static DialogResult _showMessageBox(string title, string message, bool showOK = true, bool showCancel = false, string buttonOkText = null, string buttonCancelText = null, bool topMost = false, Exception ex = null, List<YoutTubeControlElement> youtTubeIDs = null)
        {
            DialogResult _returnValue = DialogResult.Cancel;
            CYDANO.XAML.MessageBox dialog = null;
            try
            {
                if (!string.IsNullOrEmpty(message))
                {
                    // The German defaults go through _getText like caller-supplied texts.
                    if (string.IsNullOrEmpty(buttonCancelText))
                    {
                        buttonCancelText = "Abbrechen";
                    }

                    if (string.IsNullOrEmpty(buttonOkText))
                    {
                        buttonOkText = "Weiter";
                    }

                    dialog = new CYDANO.XAML.MessageBox();

                    dialog.__title = _languageManager._getText(title, local: true);
                    dialog.__message = _languageManager._getText(message, local: true);
                    dialog.__showCancel = showCancel;
                    dialog.__buttonCancelText = _languageManager._getText(buttonCancelText, local: true);
                    dialog.__buttonOkText = _languageManager._getText(buttonOkText, local: true);
                    dialog.__showOK = showOK;
                    dialog.__youTubeIDs = youtTubeIDs;

                    // The exception message is shown as extra error text in the dialog.
                    if (ex != null && !string.IsNullOrEmpty(ex.Message))
                    {
                        dialog.__errorText = ex.Message;
                    }

                    dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    dialog.Icon = null;
                    dialog.ShowInTaskbar = true;
                    dialog.Topmost = topMost;
                    dialog.Focusable = true;
                    dialog.Focus();

                    var result = dialog.ShowDialog();
                    if (result == true)
                    {
                        _returnValue = DialogResult.OK;
                    }
                }
            }
            catch (Exception ex1)
            {
                ErrorHandling._writeToLogFile("MessageBoxHelper", "MessageBoxHelper._showMessageBox", ex1);
            }
            
            return _returnValue;
        }

        /// <summary>
        /// Confirmation variant whose dialog is always topmost; after a confirmed close, the
        /// dialog's __confirmText is read back and returned as the only result object.
        /// </summary>
        public static DialogResultExtend _showMessageBoxConfirm(string title, string message, string confirmText, bool showOK = true, bool showCancel = false, string buttonOkText = null, string buttonCancelText = null, List<YoutTubeControlElement> youtTubeIDs = null)
        {
            DialogResultExtend dialogResultExtend = new DialogResultExtend();

            dialogResultExtend.__dialogResult = DialogResult.Cancel;
            dialogResultExtend.__resultObjects = null;

            CYDANO.XAML.MessageBoxConfirm dialog = null;
            try
            {
                if (!string.IsNullOrEmpty(message))
                {
                    if (string.IsNullOrEmpty(buttonCancelText))
                    {
                        buttonCancelText = "Abbrechen";
                    }

                    if (string.IsNullOrEmpty(buttonOkText))
                    {
                        buttonOkText = "Weiter";
                    }

                    dialog = new CYDANO.XAML.MessageBoxConfirm();

                    dialog.__title = _languageManager._getText(title, local: true);
                    dialog.__message = _languageManager._getText(message, local: true);
                    dialog.__showCancel = showCancel;
                    dialog.__buttonCancelText = _languageManager._getText(buttonCancelText, local: true);
                    dialog.__buttonOkText = _languageManager._getText(buttonOkText, local: true);
                    dialog.__showOK = showOK;
                    dialog.__youTubeIDs = youtTubeIDs;
                    dialog.__confirmText = confirmText;

                    dialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                    dialog.Icon = null;
                    dialog.ShowInTaskbar = true;
                    dialog.Topmost = true;
                    dialog.Focusable = true;
                    dialog.Focus();

                    var result = dialog.ShowDialog();
                    if (result == true)
                    {
                        dialogResultExtend.__resultObjects = new List<object>() { dialog.__confirmText };
                        dialogResultExtend.__dialogResult = DialogResult.OK;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("MessageBoxHelper", "MessageBoxHelper._showMessageBoxConfirm", ex);
            }

            return dialogResultExtend;
        }

        /// <summary>
        /// Opens the progress window without blocking and returns it so the caller can update and
        /// close it; returns null if construction fails.
        /// </summary>
        public static CYDANO.XAML.ProgressBarDialog _showProgressBarDialog(string title, string message, string stateText, int stateValue)
        {
            CYDANO.XAML.ProgressBarDialog progressBarDialog = null;
            try
            {
                progressBarDialog = new CYDANO.XAML.ProgressBarDialog();
                progressBarDialog.Name = "ProgressBarDialog";

                progressBarDialog.__title = _languageManager._getText(title, local: true);
                progressBarDialog.__message = _languageManager._getText(message, local: true);
                progressBarDialog.__stateText = _languageManager._getText(stateText, local: true);
                progressBarDialog.__stateValue = stateValue;

                progressBarDialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                progressBarDialog.Topmost = true;
                progressBarDialog.ShowInTaskbar = true;

                // The synchronous Invoke at Render priority makes the dispatcher process pending
                // work at that priority and above first, so the window is drawn before the caller
                // continues on the UI thread.
                progressBarDialog.Show();
                progressBarDialog.BringIntoView();
                progressBarDialog.UpdateLayout();
                progressBarDialog.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Render, _emptyDelegate);
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("MessageBoxHelper", "_showProgressBarDialog", ex);
            }

            return progressBarDialog;
        }

        /// <summary>
        /// Always topmost and OK-only; the result is Cancel whenever the dialog was suppressed.
        /// </summary>
        public static DialogResult _showMessageBox(MessageBoxType messageBoxType, string title, string message, List<YoutTubeControlElement> youtTubeIDs)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            try
            {
                // When __showOnlyErrorDialogs is set, information and warning dialogs are
                // suppressed and Cancel is returned; errors and questions still show.
                if (messageBoxType == MessageBoxType.Error || messageBoxType == MessageBoxType.Question || !_configManager.__showOnlyErrorDialogs)
                {
                    dialogResult = _showMessageBox(title, message, true, false, null, null, true, null, youtTubeIDs);
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("MessageBoxHelper", "MessageBoxHelper._showMessageBox", ex);
            }
            finally
            {
                // DoEvents runs even after a suppressed dialog or an exception, pumping pending
                // messages before control returns.
                System.Windows.Forms.Application.DoEvents();
            }
            
            return dialogResult;
        }

        public static DialogResult _showMessageBox(MessageBoxType messageBoxType, string title, string message, bool showOK = true, bool showCancel = false, string buttonOkText = null, string buttonCancelText = null, List<YoutTubeControlElement> youtTubeIDs = null)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            try
            {
                if (messageBoxType == MessageBoxType.Error || messageBoxType == MessageBoxType.Question || !_configManager.__showOnlyErrorDialogs)
                {
                    // Error dialogs are not topmost while all other types are; Question dialogs
                    // pass the filter, which lets callers rely on them for yes/no choices.
                    dialogResult = _showMessageBox(title, message, showOK, showCancel, buttonOkText, buttonCancelText, messageBoxType != MessageBoxType.Error, null, youtTubeIDs);
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("MessageBoxHelper", "MessageBoxHelper._showMessageBox", ex);
            }
            finally
            {
                System.Windows.Forms.Application.DoEvents();
            }
            
            return dialogResult;
        }

        /// <summary>
        /// Shows the exception's message in the dialog, is never topmost and skips the only-errors
        /// filter, so it always displays when a message is given.
        /// </summary>
        public static DialogResult _showExceptionMessageBox(string title, string message, Exception ex, List<YoutTubeControlElement> youtTubeIDs = null)
        {
            DialogResult dialogResult = DialogResult.Cancel;
            try
            {
                dialogResult = _showMessageBox(title, message, true, false, null, null, false, ex, youtTubeIDs);
            }
            catch (Exception ex1)
            {
                ErrorHandling._writeToLogFile("MessageBoxHelper", "_showExceptionMessageBox", ex1);
            }
            finally
            {
                System.Windows.Forms.Application.DoEvents();
            }
            
            return dialogResult;
        }
    }
}
