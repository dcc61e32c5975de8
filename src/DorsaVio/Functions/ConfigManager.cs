/*
 * Keeps the user's preferences as properties and stores them in three encrypted key=value files.
 * _init resets every property through _reset, makes sure zenlatec.cfg exists and applies its few
 * application keys. _loadUserConfig calls _init, applies usersettings.cfg on top, then reads
 * windowState.cfg into a list of lines. _saveUserConfig writes the properties back, and
 * _addDefaultDraft reloads, edits the draft list and saves. Each reader decrypts the file, splits
 * it into lines and matches the lower-cased text before the first '=' against known keys, so a
 * later line overwrites an earlier one. Exceptions are logged and end in a false or empty result.
 */
namespace DorsaVio.Functions
{
    #region Using

    using System;
    using System.Collections.Generic;
    using System.IO;

    #endregion

    /// <summary>
    /// Holds the user's preferences in memory and maps them to and from three encrypted key=value
    /// files under RunTime.__applicationConfigPath: zenlatec.cfg for the application settings,
    /// usersettings.cfg for the user preferences and windowState.cfg for the window layout. Every
    /// load first restores the defaults from _reset, so any key missing from a file keeps its
    /// default value.
    /// </summary>
    public class ConfigManager
    {
        #region EditorMode

        /// <summary>
        /// Stored in usersettings.cfg under the key editormode by member name. _saveUserConfig
        /// writes the enum's ToString, such as HTML, and _loadUserConfig parses it with Enum.Parse
        /// ignoring case. Renaming a member makes files that are already written fail to parse.
        /// Changing the numbers does not affect name-based entries.
        /// </summary>
        public enum EditorMode
        {
            /// <summary>
            /// The numbers are set explicitly. Files hold names, so the numbers only come into play
            /// when a file holds a digit instead, which Enum.Parse also accepts.
            /// </summary>
            HTML = 0,
            RTF = 1
        }

        /// <summary>
        /// Stored under the key zenlatecmode by member name, and _reset picks MainWindow. A value
        /// that is neither a member name nor a number makes Enum.Parse throw. That ends the reading
        /// of usersettings.cfg at that line.
        /// </summary>
        public enum ZENLATECMode
        {
            ClassicWindow = 0,
            MainWindow = 1,
            BigSizeWindow = 2,
            ModernWindow = 3,
            BusinessWindow = 4,
        }

        #endregion

        #region Member

        /// <summary>
        /// Backing list for __windowState. It is null after _reset and at the start of
        /// _loadUserConfig. It is then replaced by the list _loadWindowState returns, which may be
        /// empty but is never null. It stays null only if the load throws before reaching that
        /// call.
        /// </summary>
        private List<string> ___windowState;

        #endregion

        #region Properties

        public EditorMode __editorMode
        {
            get; set;
        }

        public ZENLATECMode __zenlaTecMode
        {
            get; set;
        }

        /// <summary>
        /// Returns the field itself, so every caller sees the same list and any change to it.
        /// Before the first _loadUserConfig it is null.
        /// </summary>
        public List<string> __windowState
        {
            get
            {
                return ___windowState;
            }
        }

        /// <summary>
        /// Persisted under the key fontsize in both directions rather than under a key named after
        /// the property. _reset sets 11, and a fontsize line in usersettings.cfg replaces it.
        /// </summary>
        public int __scaleFactor
        {
            get; set;
        }

        public string __defaultEMailAttachmentPath { get; set; }

        public string __contactsView
        {
            get; set;
        }

        public string __unreadEMailsColor
        {
            get; set;
        }

        public string __answerEMailsColor
        {
            get; set;
        }

        public bool __enableImageResizeDialog
        {
            get; set;
        }

        public bool __backgroundServiceVisible { get; set; }

        public bool __setupEMailAccountColumns { get; set; }

        public bool __useAmPm { get; set; }

        public bool __collapseEMailFolder { get; set; }

        public bool __assistentStayEndless { get; set; }

        public bool __questionDialogsEnableItemSaveDraft { get; set; }

        public bool __questionDialogsEnableItemDeleteFiles { get; set; }

        public bool __questionDialogsEnableItemDeleteEMails { get; set; }

        public bool __questionDialogsEnableItemClose { get; set; }

        public bool __questionDialogsEnableChangeTemplate { get; set; }

        public string __eMailTemplate { get; set; }

        public string __liveViewText { get; set; }

        public string __eMailAccountStartview { get; set; }

        public string __eMailAccountStandard { get; set; }

        public bool __startWithWindows { get; set; }

        public bool __startMinimize { get; set; }

        public bool __enableStartCONNECT { get; set; }

        public bool __closeCONNECTWithZENLATEC { get; set; }

        /// <summary>
        /// Holds draft file paths, each followed by '|', as maintained by _addDefaultDraft, for
        /// example "C:\a\x.txt|C:\b\y.txt|". A lone path without '|' is also accepted there. It is
        /// null after _reset.
        /// </summary>
        public string __defaultDraft { get; set; }

        public string __themeName { get; set; }

        public string __themeIconSet { get; set; }

        public string __themeBackground { get; set; }

        /// <summary>
        /// Set by both _init and _loadUserConfig from a language line, with Enum.Parse ignoring
        /// case. A value that names no member and is not a number throws, which aborts the rest of
        /// the load it appears in.
        /// </summary>
        public RunTime.__languages __language { get; set; }

        public bool __toolsExecuteAdminDisable { get; set; }

        public bool __autoCollapsInactiveEMailAccounts { get; set; }

        /// <summary>
        /// Has no setter and always returns true. A file therefore cannot change it:
        /// _loadUserConfig matches the updatecheckonstart key but assigns nothing.
        /// </summary>
        public bool __upDateCheckOnStart
        {
            get
            {
                return true;
            }
        }

        public bool __expandFavoritesFolder
        {
            get; set;
        }

        public bool __expandLocaleFolder
        {
            get; set;
        }

        public bool __openEMailEditMode
        {
            get; set;
        }

        public bool __showInBrowser
        {
            get; set;
        }

        public bool __eMailsManuallyReadingCommit
        {
            get; set;
        }

        public bool __restoreControlState { get; set; }

        public bool __restoreControlStateEMailAccount
        {
            get; set;
        }

        public string __webServiceURL { get; set; }

        public string __mailHilfeURL { get; set; }

        public string __assistentName { get; set; }

        public bool __assistentReadoutReceiver { get; set; }

        public bool __disableAssistentSound { get; set; }

        public bool __disableAssistent { get; set; }

        public bool __randomAssistent { get; set; }

        /// <summary>
        /// _reset does not assign this. _loadUserConfig gives it 100 before reading the file, and a
        /// windowstartupsize value that Validation._isNumeric rejects leaves that 100 in place.
        /// </summary>
        public int __windowStartupSize { get; set; }

        public int __eMailZoomLevel { get; set; }

        public int __autoEMailInterval { get; set; }

        public bool __enableTextToSpeak { get; set; }

        public bool __enableTextToSpeakDialogs { get; set; }

        public string __textToSpeakName { get; set; }

        public bool __enableTypeWriter { get; set; }

        public bool __disableInfoStateAnimation { get; set; }

        public int __eMailStateProgressbar { get; set; }

        public bool __callEMailAccountsAllEMailsComplete { get; set; }

        public string __signatureEMailNew { get; set; }

        public string __signatureEMailAnswer { get; set; }

        public bool __includeAutoCompleteEMailSendingReceiver { get; set; }

        public int __hideEMailsOlderThanMonths { get; set; }

        public int __maxEMailGridViewPaging { get; set; }

        public bool __onlineShopExternalBrowser { get; set; }

        public bool __showOnlyErrorDialogs { get; set; }

        public bool __disableMediaCenterAutoSync { get; set; }

        public int __soundVolume { get; set; }

        public string __startSequenceText { get; set; }

        public bool __extendSettingsEnabled { get; set; }

        public bool __extendSettingsForegroundColorEnabled { get; set; }

        public bool __extendSettingsBackgroundColorEnabled { get; set; }

        public string __extendSettingsBackgroundColor { get; set; }

        public string __extendSettingsForegroundColor { get; set; }

        public bool __extendSettingsColorGradientEnabled { get; set; }

        public string __extendSettingsColorGradientLeft { get; set; }

        public string __extendSettingsColorGradientRight { get; set; }

        public bool __extendSettingsBackgroundImageEnabled { get; set; }

        public string __extendSettingsBackgroundImage { get; set; }

        public bool __extendSettingsBackgroundImagesEnabled { get; set; }

        public string __extendSettingsBackgroundImages { get; set; }

        public int __extendSettingsBackgroundImagesInterval { get; set; }

        public bool __extendSettingsInfoPanelImageEnabled { get; set; }

        public string __extendSettingsInfoPanelImage { get; set; }

        public bool __extendSettingsStretchFill { get; set; }

        public bool __extendSettingsDisableShadows { get; set; }

        public int __extendSettingsBackgroundBlendOutInterval { get; set; }

        public bool __extendSettingsEnableFontFamily { get; set; }

        public string __extendSettingsFontFamily { get; set; }

        public int __extendSettingsFontSize { get; set; }

        public string __extendSettingsFontColorLabel { get; set; }

        public string __extendSettingsFontColorTree { get; set; }

        public string __extendSettingsFontColorGrid { get; set; }

        public bool __extendEMailOptions { get; set; }

        public bool __deleteEMailDirectly { get; set; }

        public bool __enableEMailPreview { get; set; }

        public string __eMailAccountColumnSettings { get; set; }

        public string __eMailAccountColumns { get; set; }

        public string __eMailAccountColumnSortOrder { get; set; }

        /// <summary>
        /// Besides usersettings.cfg, this is also set by _saveWindowState, on the
        /// RunTime._configManager instance, from a SelectedNodeFilePath= line. It reaches disk only
        /// with the next _saveUserConfig.
        /// </summary>
        public string __selectedNodeFilePath { get; set; }

        public bool __openHyperlinkExternBrowser { get; set; }

        public bool __webBrowserStartSiteFirstOpen { get; set; }

        public string __webBrowserStartSite { get; set; }

        public bool __assistentShowEMailSenderContact { get; set; }

        public bool __showEMailInformation { get; set; }

        public bool __showEMailAnswerInformation { get; set; }

        public bool __eMailAnswerBlanco { get; set; }

        public bool __eMailRepresentationSafe { get; set; }

        public bool __sendReadReceipt { get; set; }

        public bool __commitReadReceipt { get; set; }

        public int __cleanupOnWindowClosed { get; set; }

        public bool __cleanupOnWindowClosedAllWaste { get; set; }

        public bool __enableUnreadEMailTitleCounter { get; set; }

        public bool __enabledFilterByContact { get; set; }

        public bool __ConnectEnableDE_ENChannel { get; set; }

        public bool __ConnectShowPublicGroups { get; set; }

        public bool __ConnectSortOnlineContactsToTop { get; set; }

        public bool __ConnectStartPageEnabled { get; set; }

        public string __ConnectStartPageTitle { get; set; }

        public string __selectedWindowsFonts { get; set; }

        public bool __autoDetectEMailGridViewPaging { get; set; }

        public bool __outgoingEMailsWarning { get; set; }

        #endregion

        #region CreateConfigFile

        /// <summary>
        /// Makes sure the application config folder exists, then writes zenlatec.cfg with built-in
        /// defaults when the flag below ends up true. Any exception is logged and swallowed, so
        /// _init continues either way.
        /// </summary>
        private void _createConfigFile()
        {
            try
            {
                // Starts true, so a missing file, a read of ten characters or fewer, a failed
                // decryption or a text without a newline past index 0 all lead to the defaults
                // being written. Only the check further down can turn it off.
                bool createFileDefaultSettings = true;
                // The folder must exist before IO._createTextFile writes zenlatec.cfg below. _init
                // then reads from the same path.
                IO._createFolder(RunTime.__applicationConfigPath, true);

                // existConfigFile if yes load the settings
                if (IO._existFile(Path.Combine(RunTime.__applicationConfigPath, "zenlatec.cfg")))
                {
                    string appConfigSettings = IO._getFileStream(Path.Combine(RunTime.__applicationConfigPath, "zenlatec.cfg"));

                    // A null read, or content of ten characters or fewer, counts as no usable
                    // file. The flag stays true and the file is rewritten with defaults.
                    if (appConfigSettings != null && appConfigSettings.Length > 10)
                    {
                        // The file is kept encrypted. A null result from decryption is treated
                        // like a missing file and keeps the flag true.
                        appConfigSettings = Crypt._deCryptZenlaTecData(appConfigSettings);

                        if (appConfigSettings != null)
                        {
                            if (appConfigSettings.IndexOf(Environment.NewLine) > 0)
                            {
                                // Once the content decrypts to several lines, the flag becomes
                                // whether the lower-case text webserviceurl occurs after the first
                                // character. The search is case-sensitive. The defaults below
                                // contain webserviceURL, which does not match, so a file written
                                // by this method is kept on later runs. A file containing the
                                // lower-case text is overwritten with the defaults.
                                createFileDefaultSettings = appConfigSettings.IndexOf("webserviceurl") > 0;
                            }
                        }
                    }
                }

                if (createFileDefaultSettings)
                {
                    string defaultSettings = "";
                    // Each setting is one key=value line ending in Environment.NewLine, the same
                    // shape _init parses. The language line carries the enum name of
                    // RunTime.__languages.de.
                    defaultSettings = defaultSettings + "theme=klassisch" + Environment.NewLine;
                    // assistentname appears twice in this text, the second time with capitals in
                    // the key. _init lower-cases keys, so both lines hit the same case and the
                    // later line's value is the one kept.
                    defaultSettings = defaultSettings + "assistentname=~zenlatec/hansi" + Environment.NewLine;
                    defaultSettings = defaultSettings + "language=" + RunTime.__languages.de.ToString() + Environment.NewLine;
                    // _init has no case for updatecheckonstart or enablestartassistent. These
                    // lines still make _init return true but set no property.
                    defaultSettings = defaultSettings + "updatecheckonstart=0" + Environment.NewLine;
                    defaultSettings = defaultSettings + "enablestartassistent=1" + Environment.NewLine;
                    // The value contains no '=', so _init's Split('=')[1] returns the whole
                    // address. The capital letters in the key do not matter to _init's lower-cased
                    // match.
                    defaultSettings = defaultSettings + "webserviceURL=https://www.service.example/aspx/windowsclientHandler.aspx" + Environment.NewLine;
                    defaultSettings = defaultSettings + "mailhilfeURL=https://www.help.example/mail" + Environment.NewLine;
                    defaultSettings = defaultSettings + "assistentName=Hansi" + Environment.NewLine;
                    // The whole text is encrypted as one string and then written. The readers
                    // decrypt before they split it into lines.
                    IO._createTextFile(Path.Combine(RunTime.__applicationConfigPath, "zenlatec.cfg"), Crypt._enCryptZenlaTecData(defaultSettings), false);
                }
            }
            catch (Exception ex)
            {
                // A failure is only logged. _init still goes on to read whatever zenlatec.cfg
                // holds, if anything.
                ErrorHandling._writeToLogFile("ConfigManager", "ConfigManager", ex);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Resets every property to its default, makes sure zenlatec.cfg exists, then applies the
        /// application-level keys from it. Returns true only if at least one key=value line was
        /// found, whether or not its key is known. On a missing or unreadable file, or on an
        /// exception, it returns false and the _reset defaults stay in place.
        /// </summary>
        public bool _init()
        {
            bool result = false;

            try
            {
                // Resetting first gives every property _reset assigns its start value, so a key
                // missing from the file keeps that value and does not carry one over from an
                // earlier load. Creating the file next makes sure there is something to read
                // below.
                _reset();
                _createConfigFile();
                // This theme wins only when zenlatec.cfg has no "theme" line. A "theme" line
                // replaces it.
                __themeName = "default";

                // Checked again after _createConfigFile. If that step failed, the file may still
                // be missing, and the method returns false with only the _reset values and
                // "default" as the theme.
                if (IO._existFile(Path.Combine(RunTime.__applicationConfigPath, "zenlatec.cfg")))
                {
                    string appConfigSettings = IO._getFileStream(Path.Combine(RunTime.__applicationConfigPath, "zenlatec.cfg"));

                    if (appConfigSettings != null && appConfigSettings.Length > 10)
                    {
                        appConfigSettings = Crypt._deCryptZenlaTecData(appConfigSettings);

                        if (appConfigSettings != null)
                        {
                            // Text that has no newline, or whose only newline is at index 0, is
                            // skipped entirely. A one-line file therefore sets nothing and the
                            // result stays false.
                            if (appConfigSettings.IndexOf(Environment.NewLine) > 0)
                            {
                                // The split uses the characters of NewLine, not the string. Where
                                // NewLine is "\r\n", that leaves an empty entry between '\r' and
                                // '\n': "a=1\r\nb=2" becomes "a=1", "", "b=2". The check below
                                // drops the empty entries.
                                string[] settings = appConfigSettings.Split(Environment.NewLine.ToCharArray());

                                if (settings != null && settings.Length > 0)
                                {
                                    foreach (string setting in settings)
                                    {
                                        // IndexOf("=") > 0 requires a non-empty key, so "=x" and
                                        // lines without '=' are skipped and do not count toward
                                        // the result.
                                        if (!string.IsNullOrEmpty(setting) && setting.IndexOf("=") > 0)
                                        {
                                            // The key is the text before the first '=', trimmed
                                            // and lower-cased. Each value below is Split('=')[1],
                                            // the text between the first and second '=', so
                                            // "theme=a=b" yields "a".
                                            switch (setting.Split('=')[0].Trim().ToLower())
                                            {
                                                case "assistentname":
                                                    __assistentName = setting.Split('=')[1].Trim();
                                                    break;

                                                case "webserviceurl":
                                                    __webServiceURL = setting.Split('=')[1].Trim();
                                                    break;

                                                case "mailhilfeurl":
                                                    __mailHilfeURL = setting.Split('=')[1].Trim();
                                                    break;

                                                case "theme":
                                                    // A line "theme=" assigns an empty string here and
                                                    // replaces "default".
                                                    __themeName = setting.Split('=')[1].Trim();
                                                    break;

                                                case "language":
                                                    // Enum.Parse ignores case and also accepts a number,
                                                    // but it throws on any other text. The catch then
                                                    // ends the loop, so later lines are not applied and
                                                    // result keeps whatever it had reached.
                                                    __language = (RunTime.__languages)Enum.Parse(typeof(RunTime.__languages), setting.Split('=')[1].Trim(), true);
                                                    break;
                                            }

                                            // Any key=value line, even one with an unknown key,
                                            // makes the result true.
                                            result = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged only. The properties keep the _reset values plus any lines applied before
                // the failure.
                ErrorHandling._writeToLogFile("ConfigManager", "_init", ex);
            }

            return result;
        }

        /// <summary>
        /// Loads the user preferences. _init runs first, so this call also resets everything and
        /// re-reads zenlatec.cfg. Values held only in memory, including unsaved changes, are lost.
        /// Returns true only if usersettings.cfg had at least one key=value line. A missing file
        /// returns false even though the defaults and the window state are still loaded.
        /// </summary>
        public bool _loadUserConfig()
        {
            bool result = false;

            try
            {
                // _init's own result is ignored here. Its side effects are what this method needs:
                // defaults restored, zenlatec.cfg created if needed and its keys applied.
                _init();

                // set settings defaults
                __themeName = "klassisch";
                // _reset does not assign __windowStartupSize or __assistentName, so they get their
                // start values only here. Together with the theme line above, these assignments
                // overwrite what _init read from zenlatec.cfg. Of that file's keys, only
                // webserviceurl, mailhilfeurl and language stay in effect unless usersettings.cfg
                // sets them again.
                __windowStartupSize = 100;
                __assistentName = "Kuno";
                __autoEMailInterval = 10;
                __enableTypeWriter = false;
                __editorMode = EditorMode.HTML;
                // Cleared so that, if anything below throws before the window state is read,
                // __windowState is null rather than a list from an earlier load.
                ___windowState = null;

                // Without usersettings.cfg, the method still goes on to the window-state read
                // below and returns false.
                if (IO._existFile(Path.Combine(RunTime.__applicationConfigPath, "usersettings.cfg")))
                {
                    string userConfigSettings = IO._getFileStream(Path.Combine(RunTime.__applicationConfigPath, "usersettings.cfg"));

                    // The same 10-character minimum as for zenlatec.cfg applies.
                    if (userConfigSettings != null && userConfigSettings.Length > 10)
                    {
                        userConfigSettings = Crypt._deCryptZenlaTecData(userConfigSettings);

                        if (userConfigSettings != null)
                        {
                            if (userConfigSettings.IndexOf(Environment.NewLine) > 0)
                            {
                                // The same character split as in _init. The empty entries between
                                // '\r' and '\n' are dropped by the IsNullOrEmpty check that
                                // follows.
                                string[] settings = userConfigSettings.Split(Environment.NewLine.ToCharArray());

                                if (settings != null && settings.Length > 0)
                                {
                                    foreach (string setting in settings)
                                    {
                                        if (!string.IsNullOrEmpty(setting) && setting.IndexOf("=") > 0)
                                        {
                                            // Matching uses the trimmed, lower-cased key, so
                                            // letter case in the file does not matter. Each key
                                            // here must be the same text that _saveUserConfig
                                            // writes. If a key appears twice, its last line wins,
                                            // and lines with unknown keys are ignored but still
                                            // set the result.
                                            switch (setting.Split('=')[0].Trim().ToLower())
                                            {
                                                case "selectedwindowsfonts":
                                                    __selectedWindowsFonts = setting.Split('=')[1].Trim();
                                                    break;

                                                case "defaultemailattachmentpath":
                                                    __defaultEMailAttachmentPath = setting.Split('=')[1].Trim();
                                                    break;

                                                case "connectstartpagetitle":
                                                    __ConnectStartPageTitle = setting.Split('=')[1].Trim();
                                                    break;

                                                case "enablestartconnect":
                                                    // Boolean keys in this first group pass their text
                                                    // straight to Format._convertToBool. The keys
                                                    // guarded by Validation._isBool further down keep
                                                    // their previous value when that check fails.
                                                    __enableStartCONNECT = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "deleteemaildirectly":
                                                    __deleteEMailDirectly = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "enabledfilterbycontact":
                                                    __enabledFilterByContact = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "autodetectemailgridviewpaging":
                                                    __autoDetectEMailGridViewPaging = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "outgoingemailswarning":
                                                    __outgoingEMailsWarning = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "closeconnectwithzenlatec":
                                                    __closeCONNECTWithZENLATEC = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "connectsortonlinecontactstotop":
                                                    __ConnectSortOnlineContactsToTop = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "connectstartpageenabled":
                                                    __ConnectStartPageEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "connectshowpublicgroups":
                                                    __ConnectShowPublicGroups = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "connectenablede_enchannel":
                                                    __ConnectEnableDE_ENChannel = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "sendreadreceipt":
                                                    __sendReadReceipt = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "enableunreademailtitlecounter":
                                                    __enableUnreadEMailTitleCounter = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "commitreadreceipt":
                                                    __commitReadReceipt = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "emailrepresentationsafe":
                                                    __eMailRepresentationSafe = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "showemailinformation":
                                                    __showEMailInformation = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "showemailanswerinformation":
                                                    __showEMailAnswerInformation = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "emailanswerblanco":
                                                    __eMailAnswerBlanco = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "assistentshowemailsendercontact":
                                                    __assistentShowEMailSenderContact = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "webbrowserstartsite":
                                                    // This takes everything after the first '=' instead
                                                    // of Split('=')[1]. An address with a query such as
                                                    // "x?a=b" is kept whole here, while the Split form
                                                    // would keep only "x?a".
                                                    __webBrowserStartSite = setting.Substring(setting.IndexOf('=') + 1).Trim();
                                                    break;

                                                case "enableemailpreview":
                                                    __enableEMailPreview = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendemailoptions":
                                                    __extendEMailOptions = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "openhyperlinkexternbrowser":
                                                    __openHyperlinkExternBrowser = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "webbrowserstartsitefirstopen":
                                                    __webBrowserStartSiteFirstOpen = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "selectednodefilepath":
                                                    __selectedNodeFilePath = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailaccountcolumnsortorder":
                                                    __eMailAccountColumnSortOrder = setting.Split('=')[1].Trim();
                                                    break;

                                                case "contactsview":
                                                    __contactsView = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailaccountcolumns":
                                                    __eMailAccountColumns = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailaccountcolumnsettings":
                                                    __eMailAccountColumnSettings = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsfontfamily":
                                                    __extendSettingsFontFamily = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsfontsize":
                                                    // Integer keys in this group go to
                                                    // Format._convertToInt without the
                                                    // Validation._isNumeric check used for
                                                    // windowstartupsize and the other guarded keys
                                                    // further down.
                                                    __extendSettingsFontSize = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "cleanuponwindowclosed":
                                                    __cleanupOnWindowClosed = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "cleanuponwindowclosedallwaste":
                                                    __cleanupOnWindowClosedAllWaste = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsfontcolorgrid":
                                                    __extendSettingsFontColorGrid = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsfontcolorlabel":
                                                    __extendSettingsFontColorLabel = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsfontcolortree":
                                                    __extendSettingsFontColorTree = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsenablefontfamily":
                                                    __extendSettingsEnableFontFamily = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsstretchfill":
                                                    __extendSettingsStretchFill = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsdisableshadows":
                                                    __extendSettingsDisableShadows = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsenabled":
                                                    __extendSettingsEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsforegroundcolorenabled":
                                                    __extendSettingsForegroundColorEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsbackgroundcolorenabled":
                                                    __extendSettingsBackgroundColorEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsbackgroundcolor":
                                                    __extendSettingsBackgroundColor = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsforegroundcolor":
                                                    __extendSettingsForegroundColor = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingscolorgradientenabled":
                                                    __extendSettingsColorGradientEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingscolorgradientleft":
                                                    __extendSettingsColorGradientLeft = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingscolorgradientright":
                                                    __extendSettingsColorGradientRight = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsbackgroundimageenabled":
                                                    __extendSettingsBackgroundImageEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsbackgroundimage":
                                                    __extendSettingsBackgroundImage = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsbackgroundimagesenabled":
                                                    __extendSettingsBackgroundImagesEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsbackgroundimages":
                                                    __extendSettingsBackgroundImages = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsinfopanelimageenabled":
                                                    __extendSettingsInfoPanelImageEnabled = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsinfopanelimage":
                                                    __extendSettingsInfoPanelImage = setting.Split('=')[1].Trim();
                                                    break;

                                                case "extendsettingsbackgroundimagesinterval":
                                                    __extendSettingsBackgroundImagesInterval = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "extendsettingsbackgroundblendoutinterval":
                                                    __extendSettingsBackgroundBlendOutInterval = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "editormode":
                                                    // _saveUserConfig writes enum names, so a saved file
                                                    // parses. An unknown name throws, and the outer
                                                    // catch stops at this line: later lines are not
                                                    // applied and __windowState stays null.
                                                    __editorMode = (EditorMode)Enum.Parse(typeof(EditorMode), setting.Split('=')[1].Trim(), true);
                                                    break;

                                                case "zenlatecmode":
                                                    __zenlaTecMode = (ZENLATECMode)Enum.Parse(typeof(ZENLATECMode), setting.Split('=')[1].Trim(), true);
                                                    break;

                                                case "soundvolume":
                                                    __soundVolume = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "hideemailsolderthanmonths":
                                                    __hideEMailsOlderThanMonths = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "maxemailgridviewpaging":
                                                    __maxEMailGridViewPaging = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "fontsize":
                                                    __scaleFactor = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    break;

                                                case "openemaileditmode":
                                                    __openEMailEditMode = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "showinbrowser":
                                                    __showInBrowser = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "expandlocalefolder":
                                                    __expandLocaleFolder = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "expandfavoritesfolder":
                                                    __expandFavoritesFolder = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "includeautocompleteemailsendingreceiver":
                                                    __includeAutoCompleteEMailSendingReceiver = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "disablemediacenterautosync":
                                                    __disableMediaCenterAutoSync = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "showonlyerrordialogs":
                                                    __showOnlyErrorDialogs = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "startsequencetext":
                                                    __startSequenceText = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailtemplate":
                                                    __eMailTemplate = setting.Split('=')[1].Trim();
                                                    break;

                                                case "liveviewtext":
                                                    __liveViewText = setting.Split('=')[1].Trim();
                                                    break;

                                                case "unreademailscolor":
                                                    __unreadEMailsColor = setting.Split('=')[1].Trim();
                                                    break;

                                                case "answeremailscolor":
                                                    __answerEMailsColor = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailaccountstartview":
                                                    __eMailAccountStartview = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailaccountstandard":
                                                    __eMailAccountStandard = setting.Split('=')[1].Trim();
                                                    break;

                                                case "defaultdraft":
                                                    __defaultDraft = setting.Split('=')[1].Trim();
                                                    break;

                                                // The key text signatureemilnew must match the
                                                // string _saveUserConfig writes, letter for letter,
                                                // or the signature is lost on reload.
                                                case "signatureemilnew":
                                                    __signatureEMailNew = setting.Split('=')[1].Trim();
                                                    break;

                                                case "signatureemailanswer":
                                                    __signatureEMailAnswer = setting.Split('=')[1].Trim();
                                                    break;

                                                // This repeats a key that _init also reads. Because
                                                // it runs later, usersettings.cfg wins over
                                                // zenlatec.cfg for the assistant name.
                                                case "assistentname":
                                                    __assistentName = setting.Split('=')[1].Trim();
                                                    break;

                                                case "assistentreadoutreceiver":
                                                    // The value is applied only when Validation._isBool
                                                    // accepts it. Otherwise the property keeps its
                                                    // _reset value, so a malformed entry leaves it
                                                    // unchanged instead of reaching
                                                    // Format._convertToBool.
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __assistentReadoutReceiver = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "disableassistent":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __disableAssistent = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "disableassistentsound":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __disableAssistentSound = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "randomassistent":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __randomAssistent = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "onlineshopexternalbrowser":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __onlineShopExternalBrowser = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                // A theme line in usersettings.cfg overrides both
                                                // the "klassisch" start value set above and any
                                                // theme read by _init.
                                                case "theme":
                                                    __themeName = setting.Split('=')[1].Trim();
                                                    break;

                                                case "themeiconset":
                                                    __themeIconSet = setting.Split('=')[1].Trim();
                                                    break;

                                                case "themebackground":
                                                    __themeBackground = setting.Split('=')[1].Trim();
                                                    break;

                                                case "windowstartupsize":
                                                    // Numeric keys guarded this way keep their previous
                                                    // value when Validation._isNumeric rejects the text.
                                                    // For windowstartupsize, that is the 100 set at the
                                                    // top of this method.
                                                    if (Validation._isNumeric(setting.Split('=')[1].Trim()))
                                                    {
                                                        __windowStartupSize = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "autoemailinterval":
                                                    if (Validation._isNumeric(setting.Split('=')[1].Trim()))
                                                    {
                                                        __autoEMailInterval = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "emailzoomlevel":
                                                    if (Validation._isNumeric(setting.Split('=')[1].Trim()))
                                                    {
                                                        __eMailZoomLevel = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "language":
                                                    // As in _init, the value is parsed ignoring case.
                                                    // Because usersettings.cfg is read after
                                                    // zenlatec.cfg, its language wins.
                                                    __language = (RunTime.__languages)Enum.Parse(typeof(RunTime.__languages), setting.Split('=')[1].Trim(), true);
                                                    break;

                                                case "updatecheckonstart":
                                                    break;

                                                case "autocollapsinactiveemailaccounts":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __autoCollapsInactiveEMailAccounts = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "toolsexecuteadmindisable":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __toolsExecuteAdminDisable = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "startwithwindows":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __startWithWindows = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                // The file key startwithwindowsminimize maps to
                                                // __startMinimize. _saveUserConfig writes the same
                                                // pair, and both strings must change together.
                                                case "startwithwindowsminimize":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __startMinimize = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "questiondialogsenableitemclose":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __questionDialogsEnableItemClose = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "questiondialogsenableitemdeleteemails":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __questionDialogsEnableItemDeleteEMails = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "questiondialogsenableitemsavedraft":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __questionDialogsEnableItemSaveDraft = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "questiondialogsenablechangetemplate":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __questionDialogsEnableChangeTemplate = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "assistentstayendless":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __assistentStayEndless = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "collapseemailfolder":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __collapseEMailFolder = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "useampm":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __useAmPm = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "enableimageresizedialog":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __enableImageResizeDialog = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "backgroundservicevisible":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __backgroundServiceVisible = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "setupemailaccountcolumns":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __setupEMailAccountColumns = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "questiondialogsenableitemdeletefiles":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __questionDialogsEnableItemDeleteFiles = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "enabletypewriter":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __enableTypeWriter = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "restorecontrolstate":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __restoreControlState = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "restorecontrolstateemailaccount":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __restoreControlStateEMailAccount = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "enabletexttospeak":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __enableTextToSpeak = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "enableinfostateanimation":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        // The key enableinfostateanimation is read into
                                                        // __disableInfoStateAnimation. _saveUserConfig
                                                        // writes that same property back under the same key,
                                                        // so the stored value round-trips unchanged.
                                                        __disableInfoStateAnimation = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "enabletexttospeakdialogs":
                                                    // This key has no Validation._isBool guard, unlike
                                                    // its neighbour enabletexttospeak.
                                                    __enableTextToSpeakDialogs = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    break;

                                                case "texttospeakname":
                                                    __textToSpeakName = setting.Split('=')[1].Trim();
                                                    break;

                                                case "emailstateprogressbar":
                                                    if (Validation._isNumeric(setting.Split('=')[1].Trim()))
                                                    {
                                                        __eMailStateProgressbar = Format._convertToInt(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "emailsmanuallyreadingcommit":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __eMailsManuallyReadingCommit = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;

                                                case "callemailaccountsallemailscomplete":
                                                    if (Validation._isBool(setting.Split('=')[1].Trim()))
                                                    {
                                                        __callEMailAccountsAllEMailsComplete = Format._convertToBool(setting.Split('=')[1].Trim());
                                                    }

                                                    break;
                                            }

                                            // Set for every key=value line, whether or not its key
                                            // matched a case. This is what the method returns.
                                            result = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // load windows state settings
                ___windowState = _loadWindowState();
            }
            catch (Exception ex)
            {
                // After a failure, the result holds whatever was reached, and __windowState stays
                // null because the window-state read was skipped.
                ErrorHandling._writeToLogFile("ConfigManager", "_loadUserConfig", ex);
            }

            return result;
        }

        /// <summary>
        /// Writes every persisted property as a key=value line to usersettings.cfg, encrypted,
        /// replacing the previous file. Booleans go through Format._convertBoolToYesNo with "1" and
        /// "0", integers through ToString, and strings through Format._replaceIsNullOrEmpty with a
        /// fallback that is mostly empty. Line order does not matter to _loadUserConfig.
        /// zenlatec.cfg and windowState.cfg are not touched. Returns what IO._createTextFile
        /// returns, or false after a logged exception.
        /// </summary>
        public bool _saveUserConfig()
        {
            bool result = false;

            try
            {
                // The text is built in full before anything is written. An exception while
                // building it leaves the existing file as it was.
                string content = "";
                content = content + "enableemailpreview=" + Format._replaceIsNullOrEmpty(__enableEMailPreview, "") + Environment.NewLine;
                content = content + "selectedwindowsfonts=" + Format._replaceIsNullOrEmpty(__selectedWindowsFonts, "") + Environment.NewLine;
                content = content + "defaultemailattachmentpath=" + Format._replaceIsNullOrEmpty(__defaultEMailAttachmentPath, "") + Environment.NewLine;
                content = content + "connectstartpagetitle=" + Format._replaceIsNullOrEmpty(__ConnectStartPageTitle, "") + Environment.NewLine;
                content = content + "enablestartconnect=" + Format._convertBoolToYesNo(__enableStartCONNECT, "1", "0") + Environment.NewLine;
                content = content + "deleteemaildirectly=" + Format._convertBoolToYesNo(__deleteEMailDirectly, "1", "0") + Environment.NewLine;
                content = content + "enabledfilterbycontact=" + Format._convertBoolToYesNo(__enabledFilterByContact, "1", "0") + Environment.NewLine;
                content = content + "autodetectemailgridviewpaging=" + Format._convertBoolToYesNo(__autoDetectEMailGridViewPaging, "1", "0") + Environment.NewLine;
                content = content + "outgoingemailswarning=" + Format._convertBoolToYesNo(__outgoingEMailsWarning, "1", "0") + Environment.NewLine;
                content = content + "closeconnectwithzenlatec=" + Format._convertBoolToYesNo(__closeCONNECTWithZENLATEC, "1", "0") + Environment.NewLine;
                content = content + "connectsortonlinecontactstotop=" + Format._convertBoolToYesNo(__ConnectSortOnlineContactsToTop, "1", "0") + Environment.NewLine;
                content = content + "connectstartpageenabled=" + Format._convertBoolToYesNo(__ConnectStartPageEnabled, "1", "0") + Environment.NewLine;
                content = content + "connectshowpublicgroups=" + Format._convertBoolToYesNo(__ConnectShowPublicGroups, "1", "0") + Environment.NewLine;
                content = content + "connectenablede_enchannel=" + Format._convertBoolToYesNo(__ConnectEnableDE_ENChannel, "1", "0") + Environment.NewLine;
                content = content + "emailrepresentationsafe=" + Format._convertBoolToYesNo(__eMailRepresentationSafe, "1", "0") + Environment.NewLine;
                content = content + "enableunreademailtitlecounter=" + Format._convertBoolToYesNo(__enableUnreadEMailTitleCounter, "1", "0") + Environment.NewLine;
                content = content + "sendreadreceipt=" + Format._convertBoolToYesNo(__sendReadReceipt, "1", "0") + Environment.NewLine;
                content = content + "commitreadreceipt=" + Format._convertBoolToYesNo(__commitReadReceipt, "1", "0") + Environment.NewLine;
                content = content + "emailanswerblanco=" + Format._convertBoolToYesNo(__eMailAnswerBlanco, "1", "0") + Environment.NewLine;
                content = content + "showemailinformation=" + Format._convertBoolToYesNo(__showEMailInformation, "1", "0") + Environment.NewLine;
                content = content + "showemailanswerinformation=" + Format._convertBoolToYesNo(__showEMailAnswerInformation, "1", "0") + Environment.NewLine;
                content = content + "assistentshowemailsendercontact=" + Format._convertBoolToYesNo(__assistentShowEMailSenderContact, "1", "0") + Environment.NewLine;

                content = content + "extendemailoptions=" + Format._convertBoolToYesNo(__extendEMailOptions, "1", "0") + Environment.NewLine;

                content = content + "openhyperlinkexternbrowser=" + Format._convertBoolToYesNo(__openHyperlinkExternBrowser, "1", "0") + Environment.NewLine;
                content = content + "webbrowserstartsitefirstopen=" + Format._convertBoolToYesNo(__webBrowserStartSiteFirstOpen, "1", "0") + Environment.NewLine;
                content = content + "contactsview=" + Format._replaceIsNullOrEmpty(__contactsView, "") + Environment.NewLine;
                content = content + "webbrowserstartsite=" + Format._replaceIsNullOrEmpty(__webBrowserStartSite, "") + Environment.NewLine;
                content = content + "selectednodefilepath=" + Format._replaceIsNullOrEmpty(__selectedNodeFilePath, "") + Environment.NewLine;
                // These values have ToString() called on them before they reach the null
                // replacement. For the string properties, a null value throws, the catch logs it
                // and the file is not written. _reset gives each of them a non-null value.
                content = content + "emailaccountcolumnsettings=" + Format._replaceIsNullOrEmpty(__eMailAccountColumnSettings.ToString(), "") + Environment.NewLine;
                content = content + "emailaccountcolumns=" + Format._replaceIsNullOrEmpty(__eMailAccountColumns.ToString(), "") + Environment.NewLine;
                content = content + "emailaccountcolumnsortorder=" + Format._replaceIsNullOrEmpty(__eMailAccountColumnSortOrder.ToString(), "") + Environment.NewLine;
                content = content + "editormode=" + Format._replaceIsNullOrEmpty(__editorMode.ToString(), "") + Environment.NewLine;
                content = content + "unreademailscolor=" + Format._replaceIsNullOrEmpty(__unreadEMailsColor.ToString(), "") + Environment.NewLine;
                content = content + "answeremailscolor=" + Format._replaceIsNullOrEmpty(__answerEMailsColor.ToString(), "") + Environment.NewLine;
                content = content + "zenlatecmode=" + Format._replaceIsNullOrEmpty(__zenlaTecMode.ToString(), "") + Environment.NewLine;
                content = content + "liveviewtext=" + Format._replaceIsNullOrEmpty(__liveViewText, "") + Environment.NewLine;
                content = content + "emailtemplate=" + Format._replaceIsNullOrEmpty(__eMailTemplate, "") + Environment.NewLine;
                // An empty start view is written as "classic", the value _reset uses.
                content = content + "emailaccountstartview=" + Format._replaceIsNullOrEmpty(__eMailAccountStartview, "classic") + Environment.NewLine;
                content = content + "emailaccountstandard=" + Format._replaceIsNullOrEmpty(__eMailAccountStandard, "") + Environment.NewLine;
                // An empty assistant name is written as the same start value _loadUserConfig
                // assigns.
                content = content + "assistentname=" + Format._replaceIsNullOrEmpty(__assistentName, "Kuno") + Environment.NewLine;
                content = content + "disableassistent=" + Format._convertBoolToYesNo(__disableAssistent, "1", "0") + Environment.NewLine;
                content = content + "disableassistentsound=" + Format._convertBoolToYesNo(__disableAssistentSound, "1", "0") + Environment.NewLine;
                content = content + "assistentreadoutreceiver=" + Format._convertBoolToYesNo(__assistentReadoutReceiver, "1", "0") + Environment.NewLine;
                content = content + "randomassistent=" + Format._convertBoolToYesNo(__randomAssistent, "1", "0") + Environment.NewLine;
                content = content + "expandfavoritesfolder=" + Format._convertBoolToYesNo(__expandFavoritesFolder, "1", "0") + Environment.NewLine;
                content = content + "expandlocalefolder=" + Format._convertBoolToYesNo(__expandLocaleFolder, "1", "0") + Environment.NewLine;
                content = content + "openemaileditmode=" + Format._convertBoolToYesNo(__openEMailEditMode, "1", "0") + Environment.NewLine;
                content = content + "showinbrowser=" + Format._convertBoolToYesNo(__showInBrowser, "1", "0") + Environment.NewLine;
                content = content + "disablemediacenterautosync=" + Format._convertBoolToYesNo(__disableMediaCenterAutoSync, "1", "0") + Environment.NewLine;
                content = content + "setupemailaccountcolumns=" + Format._convertBoolToYesNo(__setupEMailAccountColumns, "1", "0") + Environment.NewLine;
                // Integers are written as ToString() text. On load, all of them go through
                // Format._convertToInt, and windowstartupsize, autoemailinterval, emailzoomlevel
                // and emailstateprogressbar are also checked with Validation._isNumeric first.
                content = content + "cleanuponwindowclosed=" + __cleanupOnWindowClosed.ToString() + Environment.NewLine;
                content = content + "cleanuponwindowclosedallwaste=" + Format._convertBoolToYesNo(__cleanupOnWindowClosedAllWaste, "1", "0") + Environment.NewLine;
                // An empty theme falls back to "klassisch", the same value _reset and
                // _loadUserConfig start with.
                content = content + "theme=" + Format._replaceIsNullOrEmpty(__themeName, "klassisch") + Environment.NewLine;
                content = content + "themeiconset=" + Format._replaceIsNullOrEmpty(__themeIconSet, "") + Environment.NewLine;
                content = content + "themebackground=" + Format._replaceIsNullOrEmpty(__themeBackground, "") + Environment.NewLine;
                content = content + "startsequencetext=" + Format._replaceIsNullOrEmpty(__startSequenceText, "") + Environment.NewLine;
                content = content + "signatureemilnew=" + Format._replaceIsNullOrEmpty(__signatureEMailNew, "") + Environment.NewLine;
                content = content + "signatureemailanswer=" + Format._replaceIsNullOrEmpty(__signatureEMailAnswer, "") + Environment.NewLine;
                // The enum is written through Format._replaceIsNullOrEmpty. _init and
                // _loadUserConfig parse the written text back with Enum.Parse.
                content = content + "language=" + Format._replaceIsNullOrEmpty(__language, "") + Environment.NewLine;
                // __upDateCheckOnStart always returns true, so this line carries the same value on
                // every save, and loading ignores it.
                content = content + "updatecheckonstart=" + Format._convertBoolToYesNo(__upDateCheckOnStart, "1", "0") + Environment.NewLine;
                content = content + "autocollapsinactiveemailaccounts=" + Format._convertBoolToYesNo(__autoCollapsInactiveEMailAccounts, "1", "0") + Environment.NewLine;
                content = content + "toolsexecuteadmindisable=" + Format._convertBoolToYesNo(__toolsExecuteAdminDisable, "1", "0") + Environment.NewLine;
                content = content + "startwithwindows=" + Format._convertBoolToYesNo(__startWithWindows, "1", "0") + Environment.NewLine;
                content = content + "startwithwindowsminimize=" + Format._convertBoolToYesNo(__startMinimize, "1", "0") + Environment.NewLine;
                content = content + "questiondialogsenableitemclose=" + Format._convertBoolToYesNo(__questionDialogsEnableItemClose, "1", "0") + Environment.NewLine;
                content = content + "questiondialogsenableitemdeleteemails=" + Format._convertBoolToYesNo(__questionDialogsEnableItemDeleteEMails, "1", "0") + Environment.NewLine;
                content = content + "useampm=" + Format._convertBoolToYesNo(__useAmPm, "1", "0") + Environment.NewLine;
                content = content + "enableimageresizedialog=" + Format._convertBoolToYesNo(__enableImageResizeDialog, "1", "0") + Environment.NewLine;
                content = content + "backgroundservicevisible=" + Format._convertBoolToYesNo(__backgroundServiceVisible, "1", "0") + Environment.NewLine;
                content = content + "collapseemailfolder=" + Format._convertBoolToYesNo(__collapseEMailFolder, "1", "0") + Environment.NewLine;
                content = content + "assistentstayendless=" + Format._convertBoolToYesNo(__assistentStayEndless, "1", "0") + Environment.NewLine;
                content = content + "questiondialogsenableitemsavedraft=" + Format._convertBoolToYesNo(__questionDialogsEnableItemSaveDraft, "1", "0") + Environment.NewLine;
                content = content + "questiondialogsenableitemdeletefiles=" + Format._convertBoolToYesNo(__questionDialogsEnableItemDeleteFiles, "1", "0") + Environment.NewLine;
                content = content + "questiondialogsenablechangetemplate=" + Format._convertBoolToYesNo(__questionDialogsEnableChangeTemplate, "1", "0") + Environment.NewLine;
                content = content + "restorecontrolstate=" + Format._convertBoolToYesNo(__restoreControlState, "1", "0") + Environment.NewLine;
                content = content + "restorecontrolstateemailaccount=" + Format._convertBoolToYesNo(__restoreControlStateEMailAccount, "1", "0") + Environment.NewLine;
                content = content + "enableinfostateanimation=" + Format._convertBoolToYesNo(__disableInfoStateAnimation, "1", "0") + Environment.NewLine;
                content = content + "emailsmanuallyreadingcommit=" + Format._convertBoolToYesNo(__eMailsManuallyReadingCommit, "1", "0") + Environment.NewLine;
                content = content + "windowstartupsize=" + __windowStartupSize.ToString() + Environment.NewLine;
                content = content + "autoemailinterval=" + __autoEMailInterval.ToString() + Environment.NewLine;
                content = content + "emailzoomlevel=" + __eMailZoomLevel.ToString() + Environment.NewLine;
                content = content + "enabletexttospeak=" + Format._convertBoolToYesNo(__enableTextToSpeak, "1", "0") + Environment.NewLine;
                content = content + "enabletexttospeakdialogs=" + Format._convertBoolToYesNo(__enableTextToSpeakDialogs, "1", "0") + Environment.NewLine;
                content = content + "enabletypewriter=" + Format._convertBoolToYesNo(__enableTypeWriter, "1", "0") + Environment.NewLine;
                content = content + "texttospeakname=" + Format._replaceIsNullOrEmpty(__textToSpeakName, "") + Environment.NewLine;
                content = content + "defaultdraft=" + Format._replaceIsNullOrEmpty(__defaultDraft, "") + Environment.NewLine;
                content = content + "soundvolume=" + __soundVolume.ToString() + Environment.NewLine;
                content = content + "fontsize=" + __scaleFactor.ToString() + Environment.NewLine;
                content = content + "hideemailsolderthanmonths=" + __hideEMailsOlderThanMonths.ToString() + Environment.NewLine;
                content = content + "maxemailgridviewpaging=" + __maxEMailGridViewPaging.ToString() + Environment.NewLine;
                content = content + "emailstateprogressbar=" + __eMailStateProgressbar.ToString() + Environment.NewLine;
                content = content + "callemailaccountsallemailscomplete=" + Format._convertBoolToYesNo(__callEMailAccountsAllEMailsComplete, "1", "0") + Environment.NewLine;
                content = content + "includeautocompleteemailsendingreceiver=" + Format._convertBoolToYesNo(__includeAutoCompleteEMailSendingReceiver, "1", "0") + Environment.NewLine;
                content = content + "onlineshopexternalbrowser=" + Format._convertBoolToYesNo(__onlineShopExternalBrowser, "1", "0") + Environment.NewLine;
                content = content + "showonlyerrordialogs=" + Format._convertBoolToYesNo(__showOnlyErrorDialogs, "1", "0") + Environment.NewLine;

                content = content + "extendsettingsbackgroundcolorenabled=" + Format._convertBoolToYesNo(__extendSettingsBackgroundColorEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsbackgroundcolor=" + Format._replaceIsNullOrEmpty(__extendSettingsBackgroundColor, "") + Environment.NewLine;
                content = content + "extendsettingsforegroundcolor=" + Format._replaceIsNullOrEmpty(__extendSettingsForegroundColor, "") + Environment.NewLine;
                content = content + "extendsettingscolorgradientenabled=" + Format._convertBoolToYesNo(__extendSettingsColorGradientEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingscolorgradientleft=" + Format._replaceIsNullOrEmpty(__extendSettingsColorGradientLeft, "") + Environment.NewLine;
                content = content + "extendsettingscolorgradientright=" + Format._replaceIsNullOrEmpty(__extendSettingsColorGradientRight, "") + Environment.NewLine;
                content = content + "extendsettingsbackgroundimageenabled=" + Format._convertBoolToYesNo(__extendSettingsBackgroundImageEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsbackgroundimage=" + Format._replaceIsNullOrEmpty(__extendSettingsBackgroundImage, "") + Environment.NewLine;
                content = content + "extendsettingsbackgroundimagesenabled=" + Format._convertBoolToYesNo(__extendSettingsBackgroundImagesEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsbackgroundimages=" + Format._replaceIsNullOrEmpty(__extendSettingsBackgroundImages, "") + Environment.NewLine;
                content = content + "extendsettingsinfopanelimageenabled=" + Format._convertBoolToYesNo(__extendSettingsInfoPanelImageEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsinfopanelimage=" + Format._replaceIsNullOrEmpty(__extendSettingsInfoPanelImage, "") + Environment.NewLine;
                content = content + "extendsettingsbackgroundimagesinterval=" + __extendSettingsBackgroundImagesInterval.ToString() + Environment.NewLine;
                content = content + "extendsettingsbackgroundblendoutinterval=" + __extendSettingsBackgroundBlendOutInterval.ToString() + Environment.NewLine;
                content = content + "extendsettingsenabled=" + Format._convertBoolToYesNo(__extendSettingsEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsforegroundcolorenabled=" + Format._convertBoolToYesNo(__extendSettingsForegroundColorEnabled, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsdisableshadows=" + Format._convertBoolToYesNo(__extendSettingsDisableShadows, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsstretchfill=" + Format._convertBoolToYesNo(__extendSettingsStretchFill, "1", "0") + Environment.NewLine;

                content = content + "extendsettingsenablefontfamily=" + Format._convertBoolToYesNo(__extendSettingsEnableFontFamily, "1", "0") + Environment.NewLine;
                content = content + "extendsettingsfontfamily=" + Format._replaceIsNullOrEmpty(__extendSettingsFontFamily, "") + Environment.NewLine;
                content = content + "extendsettingsfontsize=" + __extendSettingsFontSize.ToString() + Environment.NewLine;
                content = content + "extendsettingsfontcolorgrid=" + Format._replaceIsNullOrEmpty(__extendSettingsFontColorGrid, "") + Environment.NewLine;
                content = content + "extendsettingsfontcolorlabel=" + Format._replaceIsNullOrEmpty(__extendSettingsFontColorLabel, "") + Environment.NewLine;
                content = content + "extendsettingsfontcolortree=" + Format._replaceIsNullOrEmpty(__extendSettingsFontColorTree, "") + Environment.NewLine;
                if (!string.IsNullOrEmpty(content))
                {
                    // The whole text is encrypted as one string and written over usersettings.cfg.
                    // The method returns whatever IO._createTextFile reports.
                    result = IO._createTextFile(Path.Combine(RunTime.__applicationConfigPath, "usersettings.cfg"), Crypt._enCryptZenlaTecData(content), false);
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("ConfigManager", "_saveUserConfig", ex);
            }

            return result;
        }

        /// <summary>
        /// Stores caller-supplied layout lines in windowState.cfg, one per line, encrypted, for
        /// _loadWindowState to read back. Lines containing SelectedNodeFilePath= are not stored
        /// there. Their value goes to __selectedNodeFilePath on RunTime._configManager and is saved
        /// only by a later _saveUserConfig.
        /// </summary>
        public bool _saveWindowState(List<string> settings)
        {
            bool result = false;

            try
            {
                string content = "";

                if (settings != null && settings.Count > 0)
                {
                    foreach (string setting in settings)
                    {
                        // This is a case-sensitive substring test anywhere in the line. A null
                        // entry in the list throws here, and the catch abandons the whole save.
                        if (setting.IndexOf("SelectedNodeFilePath=") < 0)
                        {
                            content = content + setting + Environment.NewLine;
                        }
                        else
                        {
                            // Keeps the trimmed text between the first and second '='. It is
                            // assigned through RunTime._configManager rather than this, so it
                            // lands on whichever instance RunTime holds.
                            RunTime._configManager.__selectedNodeFilePath = setting.Split('=')[1].Trim();
                        }
                    }
                }

                // Nothing is written when no line remains. A null or empty list, or one holding
                // only SelectedNodeFilePath lines, returns false and leaves the previous file in
                // place.
                if (!string.IsNullOrEmpty(content))
                {
                    // Overwrites the previous windowState.cfg. The next _loadUserConfig reads it
                    // back through _loadWindowState.
                    result = IO._createTextFile(Path.Combine(RunTime.__applicationConfigPath, "windowState.cfg"), Crypt._enCryptZenlaTecData(content), false);
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("ConfigManager", "_saveWindowState", ex);
            }

            return result;
        }

        /// <summary>
        /// Returns the decrypted lines of windowState.cfg. The list is empty when the read returns
        /// null, decryption returns null, the text has no newline past index 0, or an exception is
        /// logged. Unlike the settings readers, this has no ten-character minimum and keeps every
        /// split entry, including empty ones.
        /// </summary>
        private List<string> _loadWindowState()
        {
            // Created before the try, so the method never returns null, even after an exception.
            List<string> result = new List<string>();

            try
            {
                // No existence check comes first. If the read returns null or throws for a missing
                // file, the result is an empty list either way.
                string settings = IO._getFileStream(Path.Combine(RunTime.__applicationConfigPath, "windowState.cfg"));

                if (settings != null)
                {
                    settings = Crypt._deCryptZenlaTecData(settings);

                    if (settings != null)
                    {
                        // Content without a newline after index 0 yields an empty list, even if it
                        // holds one line of text.
                        if (settings.IndexOf(Environment.NewLine) > 0)
                        {
                            // Splitting on each NewLine character keeps the empty entries: where
                            // NewLine is "\r\n", "a\r\nb\r\n" gives "a", "", "b", "", "". Callers
                            // of __windowState see those empty strings.
                            foreach (string setting in settings.Split(Environment.NewLine.ToCharArray()))
                            {
                                result.Add(setting);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("ConfigManager", "_loadWindowState", ex);
            }

            return result;
        }

        /// <summary>
        /// Records filePath as a default draft. The first stored draft that sits in the same
        /// directory as filePath is removed, and filePath is appended last. It reloads all settings
        /// through _loadUserConfig first, so in-memory changes not yet saved are discarded and then
        /// overwritten on disk by the save at the end. Returns false without saving when the reload
        /// returns false, for example when usersettings.cfg is missing.
        /// </summary>
        public bool _addDefaultDraft(string filePath)
        {
            bool result = false;

            try
            {
                // _loadUserConfig runs before the filePath check because && evaluates left to
                // right. Even an empty filePath therefore triggers a full reload that replaces
                // in-memory values.
                if (_loadUserConfig() && !string.IsNullOrEmpty(filePath))
                {
                    if (!string.IsNullOrEmpty(__defaultDraft))
                    {
                        // A single path without a '|' separator is turned into a one-entry list
                        // ("x" becomes "x|") if that file still exists, so the removal below can
                        // find it; otherwise it is dropped.
                        if (__defaultDraft.IndexOf("|") < 0)
                        {
                            if (IO._existFile(__defaultDraft))
                            {
                                __defaultDraft += "|";
                            }
                            else
                            {
                                __defaultDraft = "";
                            }
                        }

                        // Split always yields at least one entry. The trailing '|' adds a final
                        // empty string, which the IsNullOrEmpty test in the loop skips.
                        string[] drafts = __defaultDraft.Split('|');

                        if (drafts.Length > 0)
                        {
                            string sameFolderDraft = string.Empty;

                            foreach (string draft in drafts)
                            {
                                // Directories are compared with plain string equality, so a
                                // difference in letter case or separators makes two paths count as
                                // different folders. Only the first match is taken.
                                if (!string.IsNullOrEmpty(draft) && Path.GetDirectoryName(draft) == Path.GetDirectoryName(filePath))
                                {
                                    sameFolderDraft = draft;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(sameFolderDraft))
                            {
                                // Example: with drafts "C:\a\x.txt|C:\b\y.txt|" and filePath
                                // "C:\a\z.txt", the match is "C:\a\x.txt". Replace leaves
                                // "C:\b\y.txt|", and the append below gives
                                // "C:\b\y.txt|C:\a\z.txt|". Replace removes every occurrence of
                                // that path plus '|'.
                                __defaultDraft = __defaultDraft.Replace(sameFolderDraft + "|", "");
                            }
                        }
                    }

                    // When __defaultDraft is null, as after _reset with no defaultdraft key, C#
                    // concatenation treats it as empty, so the result is just filePath followed by
                    // '|'.
                    __defaultDraft = __defaultDraft + filePath + "|";
                    // Saving writes every setting, not only the draft list, and its result becomes
                    // this method's result.
                    result = _saveUserConfig();
                }
            }
            catch (Exception ex)
            {
                // If an exception comes after the reload, the in-memory settings are already the
                // reloaded values and nothing is saved.
                ErrorHandling._writeToLogFile("ConfigManager", "_addDefaultDraft", ex);
            }

            return result;
        }

        /// <summary>
        /// Sets the properties to their start values and is called by _init before each load. Some
        /// properties are not assigned here, among them __assistentName, __windowStartupSize,
        /// __selectedNodeFilePath, __backgroundServiceVisible and __extendSettingsForegroundColor.
        /// They keep their current value, or the type default on a new instance, unless
        /// _loadUserConfig or a file sets them.
        /// </summary>
        public void _reset()
        {
            // all settings
            __defaultEMailAttachmentPath = null;
            __deleteEMailDirectly = false;
            __enabledFilterByContact = true;
            __outgoingEMailsWarning = false;
            __autoDetectEMailGridViewPaging = false;
            __showInBrowser = false;
            __themeIconSet = null;
            __themeBackground = null;
            __enableStartCONNECT = true;
            __closeCONNECTWithZENLATEC = true;
            __selectedWindowsFonts = null;
            __ConnectStartPageTitle = null;
            __ConnectStartPageEnabled = false;
            __ConnectSortOnlineContactsToTop = true;
            __ConnectShowPublicGroups = true;
            __ConnectEnableDE_ENChannel = false;
            __enableUnreadEMailTitleCounter = true;
            __commitReadReceipt = false;
            __sendReadReceipt = false;
            __cleanupOnWindowClosed = 2;
            __cleanupOnWindowClosedAllWaste = false;
            __eMailRepresentationSafe = false;
            __eMailAnswerBlanco = false;
            __showEMailInformation = false;
            __showEMailAnswerInformation = true;
            __extendEMailOptions = true;
            __enableEMailPreview = false;
            __webBrowserStartSite = "https://www.shop.example";
            __contactsView = "Mode1";
            // Starts as an empty string rather than null, which lets the ToString() call in
            // _saveUserConfig go through.
            __eMailAccountColumnSettings = "";
            // A column name and a sort direction kept together as one string. It is saved and
            // loaded as is.
            __eMailAccountColumnSortOrder = "ColumnReceivedDate DESC";
            // Nine column names separated by '|', stored and read as a single string, so their
            // order is kept through a save and reload.
            __eMailAccountColumns = "ColumnSender|ColumnSenderName|ColumnSubject|ColumnReceiver|ColumnReceiverName|ColumnSendDate|ColumnReceivedDate|ColumnSize|ColumnAttachments";
            __zenlaTecMode = ZENLATECMode.MainWindow;
            __editorMode = EditorMode.HTML;
            // Cleared along with the other settings. _loadUserConfig fills it again from
            // windowState.cfg.
            ___windowState = null;
            __setupEMailAccountColumns = false;
            __enableImageResizeDialog = true;
            __scaleFactor = 11;
            __useAmPm = false;
            __collapseEMailFolder = false;
            __assistentStayEndless = false;
            __questionDialogsEnableItemDeleteFiles = true;
            __questionDialogsEnableItemDeleteEMails = true;
            __questionDialogsEnableItemSaveDraft = true;
            __questionDialogsEnableItemClose = true;
            __questionDialogsEnableChangeTemplate = true;
            __eMailZoomLevel = 100;
            __startWithWindows = false;
            __startMinimize = false;
            __eMailAccountStartview = "classic";
            __eMailAccountStandard = null;
            __liveViewText = "";
            __eMailTemplate = null;
            __defaultDraft = null;
            __toolsExecuteAdminDisable = false;
            __hideEMailsOlderThanMonths = 3;
            __maxEMailGridViewPaging = 300;
            __disableAssistent = false;
            __assistentReadoutReceiver = false;
            __disableAssistentSound = false;
            __randomAssistent = false;
            __disableInfoStateAnimation = true;
            __themeName = "klassisch";
            // Starts as de. _init then applies the language line of zenlatec.cfg, and the defaults
            // _createConfigFile writes also name de.
            __language = RunTime.__languages.de;
            // These stay empty until zenlatec.cfg supplies "webserviceurl" and "mailhilfeurl"
            // through _init.
            __mailHilfeURL = "";
            __autoCollapsInactiveEMailAccounts = false;
            __webServiceURL = "";
            __eMailStateProgressbar = 10;
            __eMailsManuallyReadingCommit = false;
            __autoEMailInterval = 10;
            __restoreControlState = false;
            __restoreControlStateEMailAccount = false;
            __enableTextToSpeak = false;
            __enableTextToSpeakDialogs = false;
            __textToSpeakName = null;
            __enableTypeWriter = false;
            __callEMailAccountsAllEMailsComplete = false;
            __includeAutoCompleteEMailSendingReceiver = false;
            __signatureEMailAnswer = null;
            __soundVolume = 5;
            __signatureEMailNew = null;
            __onlineShopExternalBrowser = false;
            __showOnlyErrorDialogs = false;
            __disableMediaCenterAutoSync = false;
            __startSequenceText = "";
            // Three semicolon-separated numbers, stored and read as plain strings. Neither loading
            // nor saving checks their format.
            __unreadEMailsColor = "0;0;0";
            __answerEMailsColor = "0;0;0";

            // extend settings
            __extendSettingsEnabled = false;
            __extendSettingsForegroundColorEnabled = false;
            __extendSettingsDisableShadows = false;
            __extendSettingsBackgroundColorEnabled = true;
            // Four semicolon-separated numbers, one more than the e-mail colours above, likewise
            // kept as text.
            __extendSettingsBackgroundColor = "255;255;255;255";
            __extendSettingsColorGradientEnabled = false;
            __extendSettingsColorGradientLeft = null;
            __extendSettingsColorGradientRight = null;
            __extendSettingsBackgroundImageEnabled = false;
            __extendSettingsBackgroundImage = null;
            __extendSettingsBackgroundImagesEnabled = false;
            __extendSettingsBackgroundImages = null;
            __extendSettingsBackgroundImagesInterval = 10;
            __extendSettingsInfoPanelImageEnabled = false;
            __extendSettingsInfoPanelImage = null;
            __extendSettingsStretchFill = true;
            __extendSettingsBackgroundBlendOutInterval = 30;
            __extendSettingsEnableFontFamily = false;
            __extendSettingsFontFamily = null;
            __extendSettingsFontSize = 0;
            __extendSettingsFontColorGrid = null;
            __extendSettingsFontColorLabel = null;
            __extendSettingsFontColorTree = null;
        }

        #endregion
    }
}
