using Microsoft.Win32;
using System.Security.AccessControl;

namespace LISSDataManager1V0.Models
{
    /// <summary>
    /// Base for settings classes that keep each value as a named string under one per-user registry
    /// key.
    /// </summary>
    public class RegistryPersistedObject
    {
        private const string BASE_KEY = @"SOFTWARE\Example Vendor\The Timetabler\Settings";

        /// <summary>
        /// Opens (or creates) a registry key to read and write the settings to
        /// </summary>
        /// <returns></returns>
        protected static RegistryKey OpenKey()
        {
            return Registry.CurrentUser.OpenSubKey(BASE_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl)
                ?? Registry.CurrentUser.CreateSubKey(BASE_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree);
        }

        /// <summary>
        /// Sets a registry value within the Base Key for this object
        /// </summary>
        /// <param name="key"></param>
        /// <param name="val"></param>
        protected static void SetRegistryValue(string key, string val)
        {
            // If the settings key does not exist yet, nothing is written and no error is raised.
            // OpenKey creates the key.
            Registry.CurrentUser.OpenSubKey(BASE_KEY, RegistryKeyPermissionCheck.ReadWriteSubTree, RegistryRights.FullControl)
                ?.SetValue(key, val, RegistryValueKind.String);
        }
    }
}
