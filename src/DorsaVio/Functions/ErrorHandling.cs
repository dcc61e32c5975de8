/*
 * Writes diagnostic entries to per-name text files in __applicationLogFilePath and falls back to
 * the Windows event log when the file write fails. _writeToLogFile appends entries,
 * _writeToEventLog is its fallback, and _clearLog prunes the folder by age and trims oversized
 * files.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows;

namespace DorsaVio.Functions
{
    public static class ErrorHandling
    {
        /// <summary>
        /// Holds the exception passed to the most recent _writeToLogFile call, including null, and
        /// is set even when the entry itself is not written.
        /// </summary>
        public static Exception __latestException = null;

        public enum OverviewType
        {
            ErrorState,
            Latest1000Errors,
            Latest1000Traces,
            Latest1000ErrorsByClient,
            Latest1000TracesByClient
        }

        /// <summary>
        /// The first argument names the file (callers pass a class name) and the second is the text
        /// (callers pass a method name); the entry is skipped when either is null or blank.
        /// </summary>
        public static void _writeToLogFile(string logFileName, string logText, Exception ex = null)
        {
            try
            {
                __latestException = ex;
                if (logFileName != null && logFileName.Trim() != "" && logText != null && logText.Trim() != "")
                {
                    IO._createFolder(RunTime.__applicationLogFilePath, true);
                    if (Directory.Exists(RunTime.__applicationLogFilePath))
                    {
                        string error = "";
                        if (ex != null)
                        {
                            // Collects message, source, exception stack trace and target method,
                            // each part separated by " - ".
                            error = ex.Message + " - " + ex.Source + " - " + ex.StackTrace + " - " + ex.TargetSite?.ToString();
                            try
                            {
                                // Also appends up to the first four frames of the current call
                                // stack, which shows where logging was called rather than where
                                // the exception was thrown; a failure here is swallowed so the
                                // entry still gets written.
                                StackTrace st = new StackTrace(true);
                                for (int i = 0; i < st.FrameCount; i++)
                                {
                                    if (i < 4)
                                    {
                                        StackFrame sf = st.GetFrame(i);
                                        error += "Text: " + sf + Environment.NewLine;
                                    }
                                }
                            }
                            catch { }
                        }

                        string fileName = Path.Combine(RunTime.__applicationLogFilePath, logFileName + ".txt");
                        // Each entry is a version line, a timestamp line, the text and the error
                        // details; entries accumulate because the writer opens in append mode.
                        string text = "[Version:" + RunTime.__version + "]" + Environment.NewLine;
                        text += "[" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "]" + Environment.NewLine + logText + Environment.NewLine + error + Environment.NewLine;
                        try
                        {
                            if (fileName.Trim() != "")
                            {
                                fileName = fileName.Replace("/", "\\").Replace(@"\\", @"\");

                                using (StreamWriter w = new StreamWriter(fileName, true, Encoding.Default))
                                {
                                    w.Write(text);
                                    w.Flush();
                                    w.Close();
                                }

                                FileInfo fi = new FileInfo(fileName);
                                // Resets the file attributes to Normal after each write.
                                fi.Attributes = FileAttributes.Normal;
                                fi.Refresh();
                            }
                        }
                        catch (Exception exx)
                        {
                            _writeToEventLog("DorsaVio - _writeToLogFile", logText, exx);
                        }
                    }
                }
            }
            catch (Exception ex1)
            {
                _writeToEventLog("DorsaVio - _writeToLogFile", logText, ex1);
            }
        }

        /// <summary>
        /// Uses the title as the event source for EventLog.WriteEntry and returns whether the call
        /// completed; callers in this class ignore the result.
        /// </summary>
        private static bool _writeToEventLog(string title, string message, Exception exception)
        {
            bool _return = false;
            try
            {
                if (!string.IsNullOrEmpty(title))
                {
                    if (string.IsNullOrEmpty(message)) { message = ""; }

                    if (exception != null)
                    {
                        if (!string.IsNullOrEmpty(exception.Message))
                        {
                            message += Environment.NewLine + exception.Message;
                        }

                        if (exception.InnerException != null && !string.IsNullOrEmpty(exception.InnerException.Message))
                        {
                            message += Environment.NewLine + exception.InnerException.Message;
                        }
                    }

                    // Caps the message, including appended exception and inner-exception messages,
                    // at 200 characters before writing.
                    message = Format._formatString(message, "", "", 200, false);

                    EventLog.WriteEntry(title, message);
                    _return = true;
                }
            }
            catch
            {
                _return = false;
            }
            return _return;
        }

        /// <summary>
        /// Deletes log files last written more than daysAfter days ago and shortens the rest.
        /// Example: with daysAfter 30, a file last written 31 days ago is deleted.
        /// </summary>
        public static void _clearLog(int daysAfter)
        {
            try
            {
                int maxFileSize = 2000000;
                IO._createFolder(RunTime.__applicationLogFilePath, true);
                var fileList = Directory.GetFiles(RunTime.__applicationLogFilePath);
                if (fileList != null && fileList.Length > 0)
                {
                    foreach (var fileName in fileList)
                    {
                        FileInfo fi = new FileInfo(fileName);
                        if (fi.LastWriteTime < DateTime.Now.AddDays(-daysAfter))
                        {
                            fi.Delete();
                        }
                        else if (fi.Length > maxFileSize)
                        {
                            string text = IO._getFileStream(fileName, null);
                            if (text != null && text.Length > maxFileSize)
                            {
                                text = text.Substring(text.Length - maxFileSize, maxFileSize);
                                IO._createTextFile(fileName, text, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _writeToEventLog("ErrorHandling", "_clearLog", ex);
            }
        }
    }
}
