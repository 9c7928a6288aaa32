using LISSDataManager1V0.Utilities;
using System;

namespace LISSDataManager1V0.Models
{
    /// <summary>
    /// Connection details for the LISS server, read from and written to the per-user settings key.
    /// </summary>
    public class LissConnectionSettings : RegistryPersistedObject
    {
        /// <summary>
        /// Create a new object populated from the current settings
        /// </summary>
        public LissConnectionSettings()
        {
            var registryKey = OpenKey();

            // Defaults when absent: school ID "0"; empty server URL, user name and password;
            // version "10000"; user agent "Timetabler". Because these go through the setters, each
            // value is written back on construction.
            SchoolId = registryKey.GetValue("DO LISS School ID", "0").ToString();
            ServerUrl = registryKey.GetValue("DO LISS Server URL", "").ToString();
            UserName = registryKey.GetValue("DO LISS User Name", "").ToString();
            Password = CryptoEngine.Decrypt(registryKey.GetValue("DO LISS Password", "").ToString());
            LissVersion = registryKey.GetValue("DO LISS Version", "10000").ToString();
            UserAgent = registryKey.GetValue("DO LISS User Agent", "Timetabler").ToString();
            registryKey.Close();

        }
        /// <summary>
        /// Returns true if the LISS connection details have been provided.
        /// </summary>
        /// <returns>False will force the user to reenter the login credentials</returns>
        public bool HasConnectionDetails()
        {
            // The school ID is not checked, so the "0" default still counts as complete.
            return (!String.IsNullOrEmpty(_serverUrl) && !String.IsNullOrEmpty(_password) && !String.IsNullOrEmpty(_userName));
        }

        private string _serverUrl;
        /// <summary>
        /// LISS Server URL
        /// </summary>
        public string ServerUrl
        {
            get { return _serverUrl; }

            set
            {
                if (_serverUrl == value) return;
                _serverUrl = value;
                SetRegistryValue("DO LISS Server URL", value);
            }
        }

        private string _schoolId;
        /// <summary>
        /// Collected from LIS software, or user. 
        /// Ex1: 9700 - University school code
        /// Ex2: ZH41 - Domestic Short Code
        /// </summary>
        public string SchoolId
        {
            get { return _schoolId; }

            set
            {
                if (_schoolId == value) return;
                _schoolId = value;
                SetRegistryValue("DO LISS School ID", value);
            }
        }

        private string _userName;
        /// <summary>
        /// This is the LISS connection username used to identify your organisation - NOT a LIS username.
        /// </summary>
        public string UserName
        {
            get { return _userName; }

            set
            {
                if (_userName == value) return;
                _userName = value;
                SetRegistryValue("DO LISS User Name", value);
            }
        }


        private string _password;
        /// <summary>
        /// Password associated with the LISS username - NOT a LIS password.
        /// </summary>
        public string Password
        {
            get { return _password; }

            set
            {
                if (_password == value) return;
                _password = value;
                // Only the encrypted password is stored. The property returns plain text.
                SetRegistryValue("DO LISS Password", CryptoEngine.Encrypt(value));
            }
        }

        private string _lissVersion;
        /// <summary>
        /// LISS Server version. 
        /// Ex: 1.0.0.
        /// </summary>
        public string LissVersion
        {
            get { return _lissVersion; }

            set
            {
                if (_lissVersion == value) return;
                _lissVersion = value;
                SetRegistryValue("DO LISS Version", value);
            }
        }

        private string _userAgent;
        /// <summary>
        /// LIS software provider.
        /// Ex: EBS LAMPS, DoS Datatools, Windows LIS, Unihub, etc.
        /// </summary>
        public string UserAgent
        {
            get { return _userAgent; }

            set
            {
                if (_userAgent == value) return;
                _userAgent = value;
                SetRegistryValue("DO LISS User Agent", value);
            }
        }

        private string _defaultFolder;
        /// <summary>
        /// Windows folder where the timetable files are located on your computer
        /// </summary>
        public string DefaultFolder
        {
            get
            {
                // This value is only read here, never written. A missing value makes ToString
                // throw, which is caught and gives an empty string.
                try
                {
                    // An empty result is not cached, so every read tries the registry again. A
                    // non-empty value is kept for the life of the object.
                    if (String.IsNullOrEmpty(_defaultFolder))
                        using (var registryKey = OpenKey())
                            _defaultFolder = registryKey.GetValue("Default timetable folder").ToString();

                }
                catch
                {
                    _defaultFolder = "";
                }

                return _defaultFolder;
            }
        }

    }
}
