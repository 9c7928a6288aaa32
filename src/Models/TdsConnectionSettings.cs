/*
 * Loads the datastore login from the registry at construction and writes each later change back
 * through RegistryPersistedObject. The password is decrypted on load and encrypted on save, so the
 * property holds plain text while the registry holds the encrypted form. AuthenticationDetails is
 * a separate holder for a session's result; this class leaves it null.
 */
using LISSDataManager1V0.Utilities;
using Microsoft.Win32;
using System;

namespace LISSDataManager1V0.Models
{
    public class TdsConnectionSettings : RegistryPersistedObject
    {
        private string _userName;
        private string TDS_USERNAME_KEY = "TDS User Name";
        private string _password;
        private string TDS_PASSWORD_KEY = "TDS Password";
        private string TDS_SERVER_URL_KEY = "TDS Server URL";
        public string serverUrl = "http://services.test.datastore.example/api";
        public string systemToken = "YOUR_SYSTEM_TOKEN";
        public string systemSharedSecret = "YOUR_SYSTEM_SHARED_SECRET";


        public TdsConnectionSettings()
        {
            RegistryKey tdsData = OpenKey();

            // The backing fields start null, so these assignments pass the setters' equality
            // checks. The loaded values are written straight back to the registry, with the
            // password re-encrypted.
            UserName = tdsData.GetValue(TDS_USERNAME_KEY, "").ToString();
            Password = CryptoEngine.Decrypt(tdsData.GetValue(TDS_PASSWORD_KEY, "").ToString());
            // The server URL can be pointed elsewhere, such as a stand-in on this machine, by the
            // "TDS Server URL" value; without it the built-in address is used.
            serverUrl = tdsData.GetValue(TDS_SERVER_URL_KEY, serverUrl).ToString();
            tdsData.Close();
        }
        public string UserName
        {
            get { return _userName; }

            set
            {
                if (_userName == value) return;
                _userName = value;
                SetRegistryValue(TDS_USERNAME_KEY, value);
            }
        }

        public string Password
        {
            get { return _password; }

            set
            {
                if (_password == value) return;
                _password = value;
                SetRegistryValue(TDS_PASSWORD_KEY, CryptoEngine.Encrypt(value));
            }
        }

        public AuthenticationDetails AuthenticationDetails { get; set; }

        public bool HasConnectionDetails()
        {
            // The server URL is left out of this check; only the user name and password must be
            // non-empty.
            return !String.IsNullOrEmpty(_password) && !String.IsNullOrEmpty(_userName);
        }
    }

    public class AuthenticationDetails
    {
        public bool IsAdmin { get; set; }

        public bool IsSystemAdmin { get; set; }

        public int Response { get; set; }

        public string SessionIdentifier { get; set; }


    }
}
