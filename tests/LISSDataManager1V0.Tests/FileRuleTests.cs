/*
 * Checks two failure reports of the file classes: version-ten files holding cut-off JSON must
 * throw from OpenFile, and a version-nine timetable with one class suffix removed must give no
 * subject and class code length findings. Each test writes only into a fresh folder or copy from
 * TestFiles, so the samples stay untouched.
 */
using System;
using System.IO;
using LISSDataManager1V0.Files;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// How the timetabling files report what they cannot read or what breaks the integrity rules.
    /// </summary>
    public class FileRuleTests
    {
        [Fact]
        public void VersionTenFilesThatCannotBeParsedFailTheirOpen()
        {
            var folder = TestFiles.NewFolder();
            // The JSON stops right after an opening bracket, so it cannot be parsed.
            File.WriteAllText(Path.Combine(folder, "Bad.tfx"), "{ \"Teachers\": [");
            File.WriteAllText(Path.Combine(folder, "Bad.sfx"), "{ \"Students\": [");

            // ThrowsAny passes on any exception type, so the test fixes only that OpenFile fails,
            // not how.
            Assert.ThrowsAny<Exception>(() => new TimetableDevelopmentV10File(Path.Combine(folder, "Bad.tfx"), DateTime.Today, DateTime.Today).OpenFile());
            Assert.ThrowsAny<Exception>(() => new StudentOptionsV10File(Path.Combine(folder, "Bad.sfx")).OpenFile());
        }

        [Fact]
        public void ClassesWithoutSuffixAreNotReportedAsEqualToTheirSubject()
        {
            var path = TestFiles.Copy("Sample.tdf9");
            // Removing the one suffix element leaves that class without a suffix. The assertion
            // expects that case not to be reported as a class code equal to its subject code.
            File.WriteAllText(path, File.ReadAllText(path).Replace("<nw:Suffix>7A</nw:Suffix>", ""));
            var file = new TimetableDevelopmentFile(path, DateTime.Today, DateTime.Today);
            file.OpenFile();

            Assert.Empty(file.ValidateSubjectCodeAndClassCodeLength());
        }
    }
}
