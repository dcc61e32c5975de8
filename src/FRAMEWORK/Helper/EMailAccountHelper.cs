/*
 * Saves and loads one JSON state object per e-mail account. The object is stored in a file named
 * emailaccountstate.ifo inside a folder named after the address, under the application's e-mail
 * path. Both methods build the same path, so a saved state can be read back. Exceptions are
 * logged, and the methods then return false or null.
 */
using DorsaVio.Functions;
using Newtonsoft.Json;
using System;
using System.IO;

namespace FRAMEWORK.Helper {

    public static class EMailAccountHelper {

        #region _saveState

        /// <summary>
        /// Returns true only when IO._createTextFile reports success. A null state or an invalid
        /// address returns false without touching the disk.
        /// </summary>
        public static bool _saveState(EMailAccountState eMailAccountState) {
            bool result = false;
            try {
                if (eMailAccountState != null && Validation._isValidEmail(eMailAccountState.__eMailAccountAddress)) {
                    IO._createFolder(Path.Combine(RunTime.__applicationEMailPath, eMailAccountState.__eMailAccountAddress), true);
                    // The folder's existence is checked after the create call, and the file is
                    // written only if the folder is there.
                    if (IO._existFolder(Path.Combine(RunTime.__applicationEMailPath, eMailAccountState.__eMailAccountAddress))) {
                        string filePath = Path.Combine(RunTime.__applicationEMailPath, eMailAccountState.__eMailAccountAddress, "emailaccountstate.ifo");
                        string stateData = JsonConvert.SerializeObject(eMailAccountState);
                        if (!string.IsNullOrEmpty(stateData)) {
                            result = IO._createTextFile(filePath, stateData, false);
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorHandling._writeToLogFile("EMailAccountHelper", "_saveState", ex);
            }
            return result;
        }

        #endregion

        #region _loadState

        /// <summary>
        /// Returns null for an invalid address, a missing or empty file, or JSON that fails to
        /// parse.
        /// </summary>
        public static EMailAccountState _loadState(string eMailAccountAddress) {
            EMailAccountState result = null;
            try {
                if (eMailAccountAddress != null && Validation._isValidEmail(eMailAccountAddress)) {
                    string filePath = Path.Combine(RunTime.__applicationEMailPath, eMailAccountAddress, "emailaccountstate.ifo");
                    if (IO._existFile(filePath)) {
                        string stateData = IO._getFileStream(filePath);
                        if (!string.IsNullOrEmpty(stateData)) {
                            result = JsonConvert.DeserializeObject<EMailAccountState>(stateData);
                        }
                    }
                }
            } catch (Exception ex) {
                ErrorHandling._writeToLogFile("EMailAccountHelper", "_loadState", ex);
            }
            return result;
        }

        #endregion

    }

}
