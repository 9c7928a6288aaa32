/*
 * Copies the five LISS connection values, including the already decrypted password, out of a
 * LissConnectionSettings instance at construction. Later edits to that settings object do not
 * change these copies.
 */
using LISSDataManager1V0.Models;

namespace LISSDataManager1V0.JsonSerialisation
{
    public class Authentication
    {
        public Authentication(LissConnectionSettings connectionSettings)
        {
            School = connectionSettings.SchoolId;
            UserName = connectionSettings.UserName;
            Password = connectionSettings.Password;
            LissVersion = connectionSettings.LissVersion;
            UserAgent = connectionSettings.UserAgent;
        }

        public string School { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string LissVersion { get; set; }
        public string UserAgent { get; set; }
    }
}
