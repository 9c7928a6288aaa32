using Microsoft.Win32;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// Removes the per-user settings key once per test run, before the first settings object is
    /// made, so a run starts without the values an earlier run wrote. Mono keeps that key in
    /// $HOME/.mono/registry whatever MONO_REGISTRY_PATH says, and leaves it there after the run.
    /// </summary>
    public static class TestRegistry
    {
        private const string SETTINGS_KEY = @"SOFTWARE\Example Vendor\The Timetabler\Settings";

        private static readonly bool _cleared = Clear();

        private static bool Clear()
        {
            Registry.CurrentUser.DeleteSubKeyTree(SETTINGS_KEY, false);
            return true;
        }

        /// <summary>
        /// Call before the first settings object is made.
        /// </summary>
        public static bool Use()
        {
            return _cleared;
        }
    }
}
