/*
 * Holds application-wide state as static members of RunTime: shared flags, counters and
 * timestamps, one instance of each manager, references to main-window controls, and paths derived
 * from the executable's startup folder or the user profile. The managers are created once during
 * type initialization. The license registration ID is created on first read and then kept. Path
 * properties rebuild their string on every read. Control references start null and must be
 * assigned before use, and the instance constructor does nothing because all state is static.
 */
using DorsaVio.UserInterface;
using Microsoft.Web.WebView2.Wpf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shell;

namespace DorsaVio.Functions
{
    public class RunTime
    {
        /// <summary>
        /// No explicit values are given, so members number from 0 in declaration order: OnlineNews
        /// is 0 and TaskInfoMessage is 1.
        /// </summary>
        public enum NewInformationType
        {
            OnlineNews,
            TaskInfoMessage,
        }

        /// <summary>
        /// Four members numbered 0 to 3 in the listed order, so Information is 0 and Question is 3.
        /// </summary>
        public enum MessageBoxType
        {
            Information,
            Error,
            Warning,
            Question,
        }

        public enum PanelInfoStateType
        {
            DateTime,
            EMailAccount,
            EMailAction,
            DialogInformation
        }

        public enum EMailMaxType
        {
            ThreeColumns,
            TwoColumns,
            Classic
        }

        public enum EMailMaxMode
        {
            Min,
            Max
        }

        /// <summary>
        /// Members are two-letter codes numbered from 0 in the listed order, so de is 0, en is 1
        /// and hu is 21; inserting or reordering members shifts the numbers of every member after
        /// the change.
        /// </summary>
        public enum __languages
        {
            de,
            en,
            bg,
            da,
            et,
            fi,
            fr,
            el,
            it,
            lv,
            lt,
            nl,
            pl,
            pt,
            ro,
            ru,
            sv,
            sk,
            sl,
            es,
            cs,
            hu
        }
        #region Klassenvariablen
        /// <summary>
        /// One list created at type initialization and shared by all code that reads this field; it
        /// starts empty.
        /// </summary>
        public static List<EMailGridObject> __eMailGridObjectsCache = new List<EMailGridObject>();
        public static int __webBrowserStartSiteFirstOpenCounter = 0;
        /// <summary>
        /// A do-nothing Action created once, so callers that need a placeholder delegate can reuse
        /// this instance instead of allocating a new one.
        /// </summary>
        public static Action _emptyDelegate = new Action(delegate { });
        public static bool __isenabledAutoConfigHideEMailsOlderThanMonths = true;
        public static bool __showFolderEMails = false;
        public static bool __isLicenceValidOrTestPeriodValid = false;
        public static bool __newInformationAvailable = false;
        public static bool __disabledDataGridSelectionChanged = false;
        public static bool __disableBackgroundTaskDispatcher = false;
        public static bool __showInfoPanelDateTime = true;

        /// <summary>
        /// Set when the type is initialized, so before any selection is recorded it holds that
        /// startup moment rather than a default date.
        /// </summary>
        public static DateTime __latestTreeViewSubItemSelected = DateTime.Now;
        /// <summary>
        /// Starts at DateTime.MinValue, which is earlier than any real timestamp.
        /// </summary>
        public static DateTime __disableSyncEMailFolderUntil = DateTime.MinValue;

        public static double __mousePositionX = 0;
        public static double __mousePositionY = 0;
        public static int __windowMouseMoveTimeout = 0;

        /// <summary>
        /// The managers are built during type initialization in declaration order, so a manager's
        /// constructor that reads RunTime fields sees those declared below it still at their
        /// default values.
        /// </summary>
        public static SkinManager _skinManager = new SkinManager();
        public static ConfigManager _configManager = new ConfigManager();
        public static AssistentManager _assistentManager = new AssistentManager();
        /// <summary>
        /// The language manager starts with de, the first __languages member.
        /// </summary>
        public static LanguageManager _languageManager = new LanguageManager(RunTime.__languages.de);
        public static LicenseManager _licenseManager = new LicenseManager();
        public static WebServiceManager _webServiceManager = new WebServiceManager();
        public static FormsManager _formsManager = new FormsManager();
        public static SpeakManager _speakManager = new SpeakManager();
        public static SpamRuleManager _spamRuleManager = new SpamRuleManager();
        public static SoundManager _soundManager = new SoundManager();
        #endregion

        #region Objekte der Benutzeroberfläche
        /// <summary>
        /// Every control reference starts null; members reached through them throw
        /// NullReferenceException until the field holds a live control.
        /// </summary>
        public static WebView2 __webBrowserNew = null;
        public static TaskbarItemInfo __taskbarItemInfo = null;
        public static DataGrid __dataGrid = null; //definierte DataGrid
        public static Slider __sliderEMails = null;
        public static Label __labelEMailReceive = null;
        public static Label __labelEMailSender = null;
        public static Label __labelInfoPanel = null;
        public static Label __labelEMailFilterAll = null;
        public static Label __labelEMailFilterUnRead = null;
        public static System.Windows.Controls.Image __imageInformation = null;
        public static TreeView __treeViewEMail = null;
        public static TreeView __treeViewLocal = null;
        public static TreeView __treeViewConnect = null;
        public static TextBox __textBoxEMailFilterText = null;
        public static StackPanel __stackPanelConnectContacts = null;
        public static StackPanel __stackPanelFilterByContact = null;
        public static Grid __rootElement = null;
        public static Grid __gridSliderEMails = null;
        public static Window __window = null;
        #endregion

        #region Variablen für die Lizenzierung
        /// <summary>
        /// Read through the Windows Forms Application class on each access, so it reports the
        /// product version of the running application.
        /// </summary>
        public static string __version { get { return System.Windows.Forms.Application.ProductVersion; } }
        public static string __registrationItemNumber { get { return "0000001"; } } //Artikelnummer Lizenz
        private static string ___registrationID { get; set; } //intern computerRegistrationID
        /// <summary>
        /// The first read asks _licenseManager._createRegistrationID for a value and caches it in
        /// ___registrationID, and later reads return the cached value. If the call yields null or
        /// an empty string, nothing is cached and the next read calls it again.
        /// </summary>
        public static string __registrationID
        {
            get
            {
                if (string.IsNullOrEmpty(___registrationID))
                {
                    ___registrationID = _licenseManager._createRegistrationID();
                }

                return ___registrationID;
            }
        } //abgeleitete computerRegistrationID über eine Methode, gibt die speziell für jeden Arbeitscomputer erstellte computerRegistrationID zurück
        #endregion

        #region Klassenvariablengetterundsetter
        /// <summary>
        /// Startup folder of the running executable. The properties below append fixed subfolders
        /// to it with Path.Combine and rebuild the string on every read; for example, a startup
        /// folder C:\App gives C:\App\Images for the images path.
        /// </summary>
        public static String __applicationPath { get { return System.Windows.Forms.Application.StartupPath; } }
        public static String __applicationExecutablePath { get { return System.Windows.Forms.Application.ExecutablePath; } }
        public static String __applicationPathImages { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Images"); } }
        public static String __applicationLanguagePath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Languages"); } }
        public static String __applicationConfigPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Config"); } }
        public static String __applicationToolsPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Tools"); } }
        /// <summary>
        /// Two-level relative parts are written with a backslash, so they form nested folders only
        /// under Windows path rules.
        /// </summary>
        public static String __applicationThemeSkinPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, @"Themes\Skin"); } }
        public static String __applicationAssistentPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, @"Themes\Assistent"); } }
        public static String __applicationOnlineShopPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, @"Shop"); } }
        public static String __applicationThemeEditorPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, @"Themes\Editor"); } }
        public static String __applicationLogFilePath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Logfiles"); } }
        public static String __applicationTempPath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Temp"); } }
        public static String __applicationOfflineUpdatePath { get { return Path.Combine(System.Windows.Forms.Application.StartupPath, "Updates"); } }

        /// <summary>
        /// These paths sit under a fixed two-level folder in the current user's profile rather than
        /// beside the executable, so each user account gets its own location.
        /// </summary>
        public static String __applicationChatPath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), @"FenraTra\ZenlaTec22\Chats"); } }
        public static String __applicationEMailPath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), @"FenraTra\ZenlaTec22\EMails"); } }
        public static String __applicationEMailBackupPath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), @"FenraTra\ZenlaTec22\EMailBackups"); } }
        public static String __applicationFavoritesPath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), @"FenraTra\ZenlaTec22\Favorites"); } }
        public static String __applicationOfflineFolderPath { get { return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile), @"FenraTra\ZenlaTec22\LocalFolder"); } }
        #endregion Klassenvariablengetterundsetter
        #region Konstruktor
        /// <summary>
        /// Empty because all state lives in static members, so instances carry no data of their
        /// own.
        /// </summary>
        public RunTime()
        {
             
        }
        #endregion Konstruktor
    }
}
