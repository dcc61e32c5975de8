using System;

namespace DorsaVio.Functions
{
    public class LicenseManager
    {
        /// <summary>
        /// The ID of this computer and user: the MD5 of the machine and user name, so it is the
        /// same on every call and run here and another on another computer. It keys the "&lt;!4UC#!&gt;"
        /// encryption of the settings files.
        /// </summary>
        public string                   _createRegistrationID()
        {
            return Crypt._MD5_encrypt(Environment.MachineName + "\\" + Environment.UserName);
        }
    }
}
