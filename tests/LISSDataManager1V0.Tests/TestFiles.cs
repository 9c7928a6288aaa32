using System;
using System.IO;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// Copies the sample files of TestData into a fresh temporary folder, so a test may change them.
    /// </summary>
    public static class TestFiles
    {
        public static string NewFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "liss-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Copies TestData/sample into folder (a new one when null) under the name given, and
        /// returns the copy's path.
        /// </summary>
        public static string Copy(string sample, string name = null, string folder = null)
        {
            var source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData", sample);
            var target = Path.Combine(folder ?? NewFolder(), name ?? sample);
            File.Copy(source, target);
            return target;
        }
    }
}
