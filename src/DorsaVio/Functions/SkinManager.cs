using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DorsaVio.Functions
{
    /// <summary>
    /// The colours of a theme, read from Themes\Skin\&lt;theme&gt;\&lt;last name part&gt;.cfg (key=value
    /// lines), and the user's own skin settings from ConfigManager. WPF is touched only in the
    /// methods that change a window.
    /// </summary>
    public class SkinManager
    {
        private Dictionary<string, string>      ___settings = new Dictionary<string, string>();
        private string                          ___themeName = null;

        /// <summary>
        /// The theme's "labelcolor"; black before a theme is loaded or when it has none.
        /// </summary>
        public System.Windows.Media.Color       __defaultLabelColor
        {
            get
            {
                return SkinControlsHelper._getColor(_getSetting("labelcolor"));
            }
        }

        /// <summary>
        /// Loads the theme's .cfg; false, with no theme loaded, when it is missing.
        /// </summary>
        public bool                             _init(string themeName)
        {
            bool                                value = false;

            ___settings = new Dictionary<string, string>();
            ___themeName = null;

            try
            {
                if (!string.IsNullOrEmpty(themeName))
                {
                    string                      cfgName = themeName.Split('\\')[themeName.Split('\\').Length - 1];
                    Dictionary<string, string>  settings = IO._readKeyValueFile(Path.Combine(RunTime.__applicationThemeSkinPath, themeName, cfgName + ".cfg"), StringComparer.OrdinalIgnoreCase);

                    if (settings != null)
                    {
                        ___settings = settings;
                        ___themeName = themeName;
                        value = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("SkinManager", "_init", ex);
            }

            return value;
        }

        /// <summary>
        /// Gives the window, or rootElement when one is passed, the background colour that the
        /// theme holds for the window's name ("&lt;windowName&gt;.backgroundcolor"). Another theme than
        /// the loaded one is loaded first.
        /// </summary>
        public void                             _setTheme(Window window, string windowName, Panel rootElement, string themeName)
        {
            try
            {
                if (!string.IsNullOrEmpty(themeName) && themeName != ___themeName)
                {
                    _init(themeName);
                }

                string                          backgroundColor = _getSetting(windowName + ".backgroundcolor");

                if (window != null && !string.IsNullOrEmpty(backgroundColor))
                {
                    if (rootElement != null)
                    {
                        rootElement.Background = new SolidColorBrush(SkinControlsHelper._getColor(backgroundColor));
                    }
                    else
                    {
                        window.Background = new SolidColorBrush(SkinControlsHelper._getColor(backgroundColor));
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("SkinManager", "_setTheme", ex);
            }
        }

        /// <summary>
        /// Applies ConfigManager's extend settings when they are enabled: the background colour,
        /// and with applyFont the font family and size.
        /// </summary>
        public void                             _setUserSkinSettings(Window window, bool applyFont)
        {
            try
            {
                ConfigManager                   config = RunTime._configManager;

                if (window != null && config.__extendSettingsEnabled)
                {
                    if (config.__extendSettingsBackgroundColorEnabled && !string.IsNullOrEmpty(config.__extendSettingsBackgroundColor))
                    {
                        window.Background = new SolidColorBrush(SkinControlsHelper._getColor(config.__extendSettingsBackgroundColor));
                    }

                    if (applyFont && config.__extendSettingsEnableFontFamily)
                    {
                        if (!string.IsNullOrEmpty(config.__extendSettingsFontFamily))
                        {
                            window.FontFamily = new FontFamily(config.__extendSettingsFontFamily);
                        }

                        if (config.__extendSettingsFontSize > 0)
                        {
                            window.FontSize = config.__extendSettingsFontSize;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("SkinManager", "_setUserSkinSettings", ex);
            }
        }

        private string                          _getSetting(string key)
        {
            return ___settings.ContainsKey(key) ? ___settings[key] : null;
        }
    }
}
