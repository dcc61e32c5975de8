/*
 * Checks that ErrorHandling appends entries to a named log in RunTime's log folder, and that
 * clearing the log deletes aged files and shortens oversized ones. Each test uses its own random
 * prefix, and Dispose deletes every file variant either test may create.
 */
using System;
using System.IO;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// The error log.
    /// </summary>
    public class ErrorHandlingTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own prefix and cannot
        /// read another test's entries.
        /// </summary>
        private readonly string _name = "test-" + Guid.NewGuid().ToString("N");

        private string LogFile(string suffix = "")
        {
            return Path.Combine(RunTime.__applicationLogFilePath, _name + suffix + ".txt");
        }

        public void Dispose()
        {
            foreach (string suffix in new[] { "", "-old", "-big" })
            {
                File.Delete(LogFile(suffix));
            }
        }

        [Fact]
        public void EntryLandsInNamedLogWithVersionAndText()
        {
            ErrorHandling._writeToLogFile(_name, "Verbindung fehlgeschlagen", new InvalidOperationException("kaputt"));
            ErrorHandling._writeToLogFile(_name, "Zweiter Eintrag");
            // A blank message is logged too, and after all three writes the test still expects no
            // stored latest exception.
            ErrorHandling._writeToLogFile(_name, " ");

            string text = File.ReadAllText(LogFile());
            Assert.Contains("[Version:" + RunTime.__version + "]", text);
            Assert.Contains("Verbindung fehlgeschlagen", text);
            Assert.Contains("kaputt", text);
            Assert.Contains("Zweiter Eintrag", text);
            Assert.Null(ErrorHandling.__latestException);
        }

        [Fact]
        public void ClearLogRemovesOldFilesAndKeepsTailOfBigOnes()
        {
            Directory.CreateDirectory(RunTime.__applicationLogFilePath);
            File.WriteAllText(LogFile("-old"), "alt");
            // Forty days back puts this file past the 30-day limit passed to _clearLog below.
            File.SetLastWriteTime(LogFile("-old"), DateTime.Now.AddDays(-40));
            // This writes 2,500,000 ASCII characters; the assertion expects the first 500,000 to
            // be cut and exactly the 2,000,000-character tail to remain.
            File.WriteAllText(LogFile("-big"), new string('a', 500000) + new string('b', 2000000));
            File.WriteAllText(LogFile(), "klein");

            ErrorHandling._clearLog(30);

            Assert.False(File.Exists(LogFile("-old")));
            Assert.Equal(new string('b', 2000000), File.ReadAllText(LogFile("-big")));
            Assert.Equal("klein", File.ReadAllText(LogFile()));
        }
    }
}
