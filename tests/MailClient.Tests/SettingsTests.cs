/*
 * Checks that ConfigManager writes settings to encrypted files in RunTime's config folder and that
 * a new instance reads them back. The file names are fixed rather than chosen per test, so the
 * constructor clears leftovers first and Dispose removes them again along with the ConfigManager
 * log. This relies on xUnit running the tests of one class one at a time. The tests also pin which
 * defaults survive bad input.
 */
using System;
using System.IO;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Settings through ConfigManager, encrypted in RunTime's Config folder.
    /// </summary>
    public class SettingsTests : IDisposable
    {
        private static string ConfigFile(string name)
        {
            return Path.Combine(RunTime.__applicationConfigPath, name);
        }

        public SettingsTests()
        {
            // Without this, a file left by an earlier failed run would be loaded instead of the
            // defaults.
            Dispose();
        }

        public void Dispose()
        {
            foreach (string name in new[] { "zenlatec.cfg", "usersettings.cfg", "windowState.cfg" })
            {
                File.Delete(ConfigFile(name));
            }
            File.Delete(Path.Combine(RunTime.__applicationLogFilePath, "ConfigManager.txt"));
        }

        [Fact]
        public void SavedSettingsComeBackInNewConfigManagerFromEncryptedFiles()
        {
            var first = new ConfigManager();
            // The result is not checked here; this load only prepares the instance before its
            // values are changed and saved.
            first._loadUserConfig();
            first.__eMailZoomLevel = 140;
            first.__themeName = "~ZenlaTec\\Klassisch";
            first.__signatureEMailNew = "Viele Grüße";
            first.__deleteEMailDirectly = true;
            first.__editorMode = ConfigManager.EditorMode.RTF;
            Assert.True(first._saveUserConfig());
            Assert.True(first._saveWindowState(new System.Collections.Generic.List<string> { "Width=800", "Height=600" }));

            var second = new ConfigManager();
            Assert.True(second._loadUserConfig());
            Assert.Equal(140, second.__eMailZoomLevel);
            Assert.Equal("~ZenlaTec\\Klassisch", second.__themeName);
            Assert.Equal("Viele Grüße", second.__signatureEMailNew);
            Assert.True(second.__deleteEMailDirectly);
            Assert.Equal(ConfigManager.EditorMode.RTF, second.__editorMode);
            Assert.Contains("Height=600", second.__windowState);
            foreach (string name in new[] { "zenlatec.cfg", "usersettings.cfg", "windowState.cfg" })
            {
                string onDisk = File.ReadAllText(ConfigFile(name));
                // Each file must begin with the eight-character marker. After the marker, no "="
                // may remain except padding trimmed from the end, so the key=value lines are not
                // stored as written.
                Assert.StartsWith("<!4UC#!>", onDisk);
                Assert.DoesNotContain("=", onDisk.Substring(8).TrimEnd('='));
            }
        }

        [Fact]
        public void InitReadsApplicationConfigAndKeepsDefaultsForOtherKeys()
        {
            File.Delete(ConfigFile("zenlatec.cfg"));
            var config = new ConfigManager();
            Assert.True(config._init());
            Assert.Equal("klassisch", config.__themeName);
            Assert.Equal("https://www.help.example/mail", config.__mailHilfeURL);

            IO._createTextFile(ConfigFile("zenlatec.cfg"), Crypt._enCryptZenlaTecData("theme=dunkel" + Environment.NewLine + "language=en" + Environment.NewLine), false);
            // Running _init again on the same instance takes the theme and language from the file,
            // and the test expects an empty help URL, which the file does not set.
            Assert.True(config._init());
            Assert.Equal("dunkel", config.__themeName);
            Assert.Equal(RunTime.__languages.en, config.__language);
            Assert.Equal("", config.__mailHilfeURL);
        }

        [Fact]
        public void BadNumberOrBoolKeepsItsDefault()
        {
            // Each value is invalid for its type except "TRUE", which the test expects to be
            // accepted despite its case. The others keep their defaults of 100, 10 and false.
            string text = "windowstartupsize=abc" + Environment.NewLine
                        + "autoemailinterval=NaN" + Environment.NewLine
                        + "startwithwindows=vielleicht" + Environment.NewLine
                        + "useampm=TRUE" + Environment.NewLine;
            IO._createTextFile(ConfigFile("usersettings.cfg"), Crypt._enCryptZenlaTecData(text), false);

            var config = new ConfigManager();
            Assert.True(config._loadUserConfig());
            Assert.Equal(100, config.__windowStartupSize);
            Assert.Equal(10, config.__autoEMailInterval);
            Assert.False(config.__startWithWindows);
            Assert.True(config.__useAmPm);
        }

        [Fact]
        public void UnknownEnumNameStopsTheLoadAndPlainOrShortFilesAreIgnored()
        {
            // "WORD" is not an EditorMode name. The test expects the zoom line before it to be
            // applied, the scale factor to stay at 11, and no window state to be set.
            string text = "emailzoomlevel=150" + Environment.NewLine + "editormode=WORD" + Environment.NewLine + "fontsize=14" + Environment.NewLine;
            IO._createTextFile(ConfigFile("usersettings.cfg"), Crypt._enCryptZenlaTecData(text), false);
            var config = new ConfigManager();
            config._loadUserConfig();
            Assert.Equal(150, config.__eMailZoomLevel);
            Assert.Equal(11, config.__scaleFactor);
            Assert.Null(config.__windowState);

            // An unencrypted five-character file makes the load fail, and the test expects the
            // same instance's zoom level back at the default 100.
            IO._createTextFile(ConfigFile("usersettings.cfg"), "short", false);
            Assert.False(config._loadUserConfig());
            Assert.Equal(100, config.__eMailZoomLevel);
        }

        [Fact]
        public void DefaultDraftKeepsOneDraftPerFolder()
        {
            var config = new ConfigManager();
            // Adding a draft fails while no user config has been saved yet.
            Assert.False(config._addDefaultDraft(Path.Combine("T", "a.htm")));
            config._loadUserConfig();
            Assert.True(config._saveUserConfig());

            Assert.True(config._addDefaultDraft(Path.Combine("T", "a.htm")));
            Assert.True(config._addDefaultDraft(Path.Combine("D", "x.htm")));
            // One draft is kept per folder: T/b.htm replaces T/a.htm and is appended after
            // D/x.htm, so the reload gives "D/x.htm|T/b.htm|".
            Assert.True(config._addDefaultDraft(Path.Combine("T", "b.htm")));

            var reloaded = new ConfigManager();
            reloaded._loadUserConfig();
            Assert.Equal(Path.Combine("D", "x.htm") + "|" + Path.Combine("T", "b.htm") + "|", reloaded.__defaultDraft);
        }

        [Fact]
        public void ResetRestoresDefaults()
        {
            var config = new ConfigManager();
            config.__soundVolume = 9;
            config.__themeName = "x";
            config._reset();
            Assert.Equal(5, config.__soundVolume);
            Assert.Equal("klassisch", config.__themeName);
        }
    }
}
