using System;
using System.IO;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// Points Mono's file-backed registry at a fresh temporary folder, once per test run, so runs
    /// don't share settings.
    /// </summary>
    public static class TestRegistry
    {
        private static readonly string _folder = Create();

        private static string Create()
        {
            var folder = Path.Combine(Path.GetTempPath(), "liss-registry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", folder);
            return folder;
        }

        /// <summary>
        /// Call before the first settings object is made.
        /// </summary>
        public static string Use()
        {
            return _folder;
        }
    }
}
