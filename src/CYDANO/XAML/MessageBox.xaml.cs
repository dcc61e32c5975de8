/*
 * Shows a themed modal message window: the caller fills the public fields, and Window_Loaded reads
 * them to build the whole view. If the config manager initialises, the load step picks a skin
 * theme and falls back to a default theme when its .cfg file is missing. It then colours and sizes
 * the texts, sets which buttons show and their labels, adds a YouTube column of video tiles when
 * IDs are given, and may read the message aloud. If it does not initialise, only the texts are
 * filled and sized. OK or Enter closes with DialogResult true, and Cancel or Escape closes with
 * false.
 */
using FRAMEWORK.Xaml;
using DorsaVio.Functions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Collections.Generic;

namespace CYDANO.XAML {

    #region MessageBox

    /// <summary>
    /// Interaction logic for MessageBox.xaml
    /// </summary>
    public partial class MessageBox : Window {

        #region Variables

        /// <summary>
        /// Window_Loaded reads these fields, so they must be set before the window is shown.
        /// __title fills both the window caption and the title text block.
        /// </summary>
        public string __title;
        public string __message;
        public string __errorText;
        /// <summary>
        /// Both buttons show unless the caller turns them off.
        /// </summary>
        public bool __showOK = true;
        public bool __showCancel = true;
        /// <summary>
        /// The two button texts are language keys: they pass through _getText and are not shown as
        /// given. An empty or null key keeps the label from the XAML.
        /// </summary>
        public string __buttonOkText;
        public string __buttonCancelText;
        /// <summary>
        /// A non-empty list widens the window and fills the side column with one YouTubeControl per
        /// entry.
        /// </summary>
        public List<YoutTubeControlElement> __youTubeIDs;

        #endregion

        #region MessageBox

        public MessageBox() {
            this.InitializeComponent();
            // The background media starts fully transparent; the load step later hands it to
            // ControlsHelper._refreshWindowWithBackgroundMedia.
            this.MediaElementMainBackground.Opacity = 0;
        }

        #endregion

        #region Window_Loaded

        private void Window_Loaded(object sender, RoutedEventArgs e) {
            if (RunTime._configManager._init()) {
                RunTime._configManager._loadUserConfig();
                string themeName = RunTime._configManager.__themeName;
                // The theme name may carry a folder prefix separated by backslashes; only the last
                // segment names the .cfg file, e.g. "~ZenlaTec\\Klassisch" gives "Klassisch.cfg".
                if (themeName.IndexOf("\\") > -1) {
                    themeName = themeName.Split('\\')[themeName.Split('\\').Length - 1];
                }
                // The .cfg file is looked for inside the folder of the full theme name. If it is
                // missing, the theme name in the shared config manager is reset to the built-in
                // default before the skin manager loads it.
                if (!IO._existFile(System.IO.Path.Combine(RunTime.__applicationThemeSkinPath + "\\" + RunTime._configManager.__themeName, themeName.Replace("\u0081", "") + ".cfg"))) {
                    RunTime._configManager.__themeName = "~ZenlaTec\\Klassisch";
                }
                if (RunTime._skinManager._init(RunTime._configManager.__themeName)) {
                    // The skin is applied under the "MainWindow" key. The label colour on the next
                    // line is read from the skin manager whether or not _init succeeded.
                    RunTime._skinManager._setTheme(this, "MainWindow", null, RunTime._configManager.__themeName);
                }
                this.TextBlockTitle.Foreground = new System.Windows.Media.SolidColorBrush(RunTime._skinManager.__defaultLabelColor);
                // The message and error texts share the title's brush. The YouTube tiles later
                // take the message's brush, so every text in the window matches.
                this.TextBlockMessage.Foreground = this.TextBlockTitle.Foreground;
                this.TextBlockError.Foreground = this.TextBlockTitle.Foreground;
                this.Title = this.__title;
                this.TextBlockTitle.Text = this.__title;
                this.TextBlockMessage.Text = this.__message;
                // The error block is cleared first and filled only when __errorText is set. The
                // translate button shows only in that case.
                this.TextBlockError.Text = "";
                this.TextBlockYouTube.Text = RunTime._languageManager._getText("HilfeVideosYoutTube");
                if (!string.IsNullOrEmpty(this.__errorText)) {
                    this.TextBlockError.Text = this.__errorText;
                    this.TextBlockError.Visibility = Visibility.Visible;
                    this.ButtonTranslate.Visibility = Visibility.Visible;
                    this.ButtonTranslate.Content = RunTime._languageManager._getText("Übersetzen");                    
                } else {
                    this.TextBlockError.Visibility = Visibility.Hidden;
                    this.ButtonTranslate.Visibility = Visibility.Hidden;
                }
                ControlsHelper._setTextBlockMaxFontSize(this.TextBlockTitle, 40, 20);
                ControlsHelper._setTextBlockMaxFontSize(this.TextBlockMessage, 40, 16);
                ControlsHelper._setTextBlockMaxFontSize(this.TextBlockError, 40, 16);
                // IsVisible is still false while loading even for a Visible block, so the row
                // is collapsed by the Visibility set above.
                if (this.TextBlockError.Visibility != Visibility.Visible) {
                    this.RowDefinitionError.Height = new System.Windows.GridLength(0);
                }
                // Hidden, unlike Collapsed, keeps the button's layout space, so the remaining
                // button stays in place.
                if (this.__showCancel) {
                    this.ButtonCancel.Visibility = Visibility.Visible;
                } else {
                    this.ButtonCancel.Visibility = Visibility.Hidden;
                }
                if (!string.IsNullOrEmpty(this.__buttonCancelText)) {
                    this.ButtonCancel.Content = RunTime._languageManager._getText(this.__buttonCancelText);
                }
                if (this.__showOK) {
                    this.ButtonOK.Visibility = Visibility.Visible;
                } else {
                    this.ButtonOK.Visibility = Visibility.Hidden;
                }
                if (!string.IsNullOrEmpty(this.__buttonOkText)) {
                    this.ButtonOK.Content = RunTime._languageManager._getText(this.__buttonOkText);
                }
                // Any exception while building the tiles falls back to the narrow 580 layout with
                // a zero-width column. Tiles added before the failure stay in the panel, but they
                // get no width.
                try {
                    if (this.__youTubeIDs != null && this.__youTubeIDs.Count > 0) {
                        // With videos, the window is 820 wide and the side column is 250. Without
                        // videos, it is 580 wide and the column is 0.
                        this.Width = 820;
                        this.ColumnDefinitionYouTube.Width = new System.Windows.GridLength(250);
                        foreach (YoutTubeControlElement youTubeControlEntry in this.__youTubeIDs) {
                            this.StackPanelYouTubeControl.Children.Add(new YouTubeControl(youTubeControlEntry.ID, youTubeControlEntry.Title, this.TextBlockMessage.Foreground));
                        }
                    } else {
                        this.Width = 580;
                        this.ColumnDefinitionYouTube.Width = new System.Windows.GridLength(0);
                    }
                } catch {
                    this.Width = 580;
                    this.ColumnDefinitionYouTube.Width = new System.Windows.GridLength(0);
                }
                RunTime._skinManager._setUserSkinSettings(this, true);                
                ControlsHelper._refreshWindowWithBackgroundMedia(this, this.MediaElementMainBackground);
                // The message is spoken only when dialog speech is on in the config and the
                // message text is not empty. It is spoken at the configured sound volume.
                if (RunTime._configManager.__enableTextToSpeakDialogs && !string.IsNullOrEmpty(this.TextBlockMessage.Text)) {
                    RunTime._speakManager._speakAsync(this.TextBlockMessage.Text, RunTime._configManager.__soundVolume, SpeakManager.SpeakState.speak);
                }
            } else {
                // This branch runs when the config manager fails to initialise. No theme, button
                // setup, YouTube column or speech is applied. When an error is given, the
                // translate button's visibility is left as the XAML sets it.
                this.Title = this.__title;
                this.TextBlockTitle.Text = this.__title;
                this.TextBlockMessage.Text = this.__message;
                this.TextBlockError.Text = "";
                if (!string.IsNullOrEmpty(this.__errorText)) {
                    this.TextBlockError.Text = this.__errorText;
                    this.TextBlockError.Visibility = Visibility.Visible;
                } else {
                    this.TextBlockError.Visibility = Visibility.Hidden;
                    this.ButtonTranslate.Visibility = Visibility.Hidden;
                }
                ControlsHelper._setTextBlockMaxFontSize(this.TextBlockTitle, 40, 20);
                ControlsHelper._setTextBlockMaxFontSize(this.TextBlockMessage, 40, 16);
                ControlsHelper._setTextBlockMaxFontSize(this.TextBlockError, 40, 16);
            }
        }

        #endregion

        #region ButtonCancel_Click

        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            // WPF throws when DialogResult is set on a window not opened with ShowDialog, so this
            // handler expects a modal window.
            this.DialogResult = false;
            this.Close();
        }

        #endregion

        #region ButtonOK_Click

        private void ButtonOK_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
            this.Close();
        }

        #endregion

        #region ButtonTranslate_Click

        /// <summary>
        /// The trimmed error text is passed through Format._removeInvalidChars, then URL-escaped
        /// and opened in Google Translate as English to German. Any exception shows an error
        /// message box instead.
        /// </summary>
        private void ButtonTranslate_Click(object sender, RoutedEventArgs e) {
            try {
                if (!string.IsNullOrEmpty(this.TextBlockError.Text)) {
                    string phrase = this.TextBlockError.Text.Trim();
                    phrase = Format._removeInvalidChars(phrase, "?&+-.'\"/");
                    SystemFunctionsHelper._execute("https://translate.google.de/?sl=en&tl=de&text=" + Uri.EscapeDataString(phrase) + "&op=translate");
                }
            } catch {
                MessageBoxHelper._showMessageBox(RunTime.MessageBoxType.Error, "Achtung!", "ÜbersetzungNichtVerfügbar", true);
            }
        }

        #endregion

        #region Window_KeyUp

        /// <summary>
        /// Enter and Escape act even when the OK or Cancel button is hidden. The handlers ignore
        /// their arguments, so passing null is enough.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e) {
            switch (e.Key) {
                case Key.Enter:
                    this.ButtonOK_Click(null, null);
                    break;
                case Key.Escape:
                    this.ButtonCancel_Click(null, null);
                    break;
            }
        }

        #endregion

    }

    #endregion

}
