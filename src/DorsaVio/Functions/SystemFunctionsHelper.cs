using System.Diagnostics;

namespace DorsaVio.Functions
{
    public static class SystemFunctionsHelper
    {
        /// <summary>
        /// Opens the file or URL with the program the shell has for it. A failure is thrown to the
        /// caller.
        /// </summary>
        public static void              _execute(string filePathOrUrl)
        {
            Process.Start(new ProcessStartInfo(filePathOrUrl) { UseShellExecute = true });
        }
    }
}
