/*
 * Exercises the TDS side end to end. A TdsFileValidator picks the file class from an existing
 * file's extension. Student option and timetable files build TDS lists that are merged with server
 * rows parsed from JSON, ticked, then saved and deleted. The results are read back from a
 * re-opened file. Merge results are compared as counts of unchanged, changed and new rows, and the
 * re-opened lists show which rows were added, updated, kept or removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using LISSDataManager1V0.Comparers.Tds;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Tds;
using LISSDataManager1V0.Models;
using Newtonsoft.Json;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// The TDS screen's lists: the file's rows merged with rows as the TDS server sends them, then
    /// the ticked rows added to or deleted from the file; a row the server holds unchanged stays.
    /// </summary>
    public class TdsTests
    {
        private static List<T> Server<T>(string json)
        {
            // Parses a JSON array into the model type that the TDS comparers take, and returns it
            // as a list so a test can add further rows.
            return JsonConvert.DeserializeObject<T[]>(json).ToList();
        }

        private static void TickOnly<T>(List<T> rows, Func<T, bool> ticked, Action<T, bool> setEdit)
        {
            // Every row gets Edit set to the predicate's result, so a row that does not match is
            // cleared rather than left as it was.
            rows.ForEach(x => setEdit(x, ticked(x)));
        }

        [Fact]
        public void FileTypeComesFromTheExtensionOfAnExistingFile()
        {
            // Each extension maps to its own file type: .sof9 gives StudentOptions, and .tdf9
            // gives a TimetableDevelopmentFile as DataFile.
            Assert.Equal(FileType.StudentOptions, new TdsFileValidator(TestFiles.Copy("Sample.sof9")).FileType);
            Assert.IsType<TimetableDevelopmentFile>(new TdsFileValidator(TestFiles.Copy("Sample.tdf9")).DataFile);
            Assert.Equal(FileType.StudentOptionsV10, new TdsFileValidator(TestFiles.Copy("Sample.sfx")).FileType);
            Assert.Equal(FileType.TimetableDevelopmentV10, new TdsFileValidator(TestFiles.Copy("Sample.tfx")).FileType);
            // Nothing is written at this path, so the validator finds no file and reports Invalid
            // with a null DataFile.
            var missing = new TdsFileValidator(Path.Combine(TestFiles.NewFolder(), "Gone.sof9"));
            Assert.Equal(FileType.Invalid, missing.FileType);
            Assert.Null(missing.DataFile);
        }

        [Fact]
        public void StudentOptionsStudentsAndSubjectsMergeThenChangeTheFile()
        {
            var path = TestFiles.Copy("Sample.sof9");
            var file = new StudentOptionsFile(path);
            file.OpenFile();
            var students = file.BuildTdsStudentImportItemsList();
            var subjects = file.BuildTdsSubjectImportItemsList();

            // Server S1001 differs from the file's S1001 only in first name, and S2001 is not in
            // the file. The expected counts are therefore 2 unchanged, 1 changed (S1001) and 1 new
            // (S2001).
            var studentResult = TdsStudentDataComparer.MergeDataLists(students, Server<TdsStudentImportModel>(
                "[{\"Code\":\"S1001\",\"FirstName\":\"Alexander\",\"LastName\":\"Brown\"},{\"Code\":\"S2001\",\"StudentKey\":\"TDS-1\",\"FirstName\":\"Eve\",\"LastName\":\"Fox\"}]"));
            var subjectResult = TdsSubjectDataComparer.MergeDataLists(subjects, Server<TdsSubjectImportModel>(
                "[{\"Code\":\"SCI\",\"Name\":\"Science Year 7\",\"UnitValue\":4,\"MaxClassSize\":24,\"CorrespondingLines\":false,\"NoOfSubgrids\":1}]"));
            // Every student except S1002 is ticked. S1001's change is expected to be saved and
            // S2001 added. S1003, ticked but absent from the server, is expected to be deleted,
            // while the unticked S1002 stays.
            TickOnly(students, x => x.Code != "S1002", (x, tick) => x.Edit = tick);
            // ENG is left unticked; the re-opened subject list is expected to be ENG and then the
            // server's SCI.
            TickOnly(subjects, x => x.Code != "ENG", (x, tick) => x.Edit = tick);
            file.SaveTdsStudentDataToFile(students);
            file.DeleteTdsStudentDataFromFile(students);
            file.SaveTdsSubjectDataToFile(subjects);
            file.DeleteTdsSubjectDataFromFile(subjects);

            Assert.Equal((2, 1, 1), (studentResult.unchangedItems, studentResult.changedItems, studentResult.newItems));
            Assert.Equal((2, 0, 1), (subjectResult.unchangedItems, subjectResult.changedItems, subjectResult.newItems));
            var reopened = new StudentOptionsFile(path);
            reopened.OpenFile();
            Assert.Equal(new[] { "S1001", "S1002", "S2001" }, reopened.BuildTdsStudentImportItemsList().Select(x => x.Code));
            Assert.Equal("Alexander", reopened.BuildTdsStudentImportItemsList()[0].FirstName);
            Assert.Equal(new[] { "ENG", "SCI" }, reopened.BuildTdsSubjectImportItemsList().Select(x => x.Code));
        }

        [Fact]
        public void TimetableTeachersAndRoomsMergeThenChangeTheFile()
        {
            var path = TestFiles.Copy("Sample.tdf9");
            var file = new TimetableDevelopmentFile(path, DateTime.Today, DateTime.Today);
            file.OpenFile();
            var teachers = file.BuildTdsTeacherImportItemsList();
            var rooms = file.BuildTdsRoomImportItemsList();

            var serverTeachers = Server<TdsTeacherImportModel>(
                "[{\"Code\":\"NWE\",\"TeacherKey\":\"T9\",\"FirstName\":\"Nia\",\"LastName\":\"West\"}]");
            // JSM is taken from the file's own list, so the server holds it unchanged beside the
            // new NWE.
            serverTeachers.AddRange(file.BuildTdsTeacherImportItemsList().Where(x => x.Code == "JSM"));
            var teacherResult = TdsTeacherDataComparer.MergeDataLists(teachers, serverTeachers);
            var roomResult = TdsRoomDataComparer.MergeDataLists(rooms, Server<TdsRoomImportModel>(
                "[{\"Code\":\"R101\",\"RoomKey\":\"R1\",\"Name\":\"Room 101\",\"Capacity\":32,\"Site\":1},{\"Code\":\"GYM\",\"RoomKey\":\"R9\",\"Name\":\"Gym\",\"Capacity\":90,\"Site\":1}]"));
            // Only rooms are ticked by the test, yet the re-opened teacher list is still expected
            // to be just JSM and NWE.
            TickOnly(rooms, x => x.Code != "R102", (x, tick) => x.Edit = tick);
            file.SaveTdsTeacherDataToFile(teachers);
            file.DeleteTdsTeacherDataFromFile(teachers);
            file.SaveTdsRoomDataToFile(rooms);
            file.DeleteTdsRoomDataFromFile(rooms);

            Assert.Equal((3, 0, 1), (teacherResult.unchangedItems, teacherResult.changedItems, teacherResult.newItems));
            // R101's capacity and name differ from the server's, which counts as the one changed
            // room, and GYM is new.
            Assert.Equal((2, 1, 1), (roomResult.unchangedItems, roomResult.changedItems, roomResult.newItems));
            var reopened = new TimetableDevelopmentFile(path, DateTime.Today, DateTime.Today);
            reopened.OpenFile();
            Assert.Equal(new[] { "JSM", "NWE" }, reopened.BuildTdsTeacherImportItemsList().Select(x => x.Code));
            Assert.Equal(new[] { "R101", "R102", "GYM" }, reopened.BuildTdsRoomImportItemsList().Select(x => x.Code));
            // R101 now carries the server's capacity of 32, while the unticked R102 is still in
            // the file.
            Assert.Equal(32, reopened.BuildTdsRoomImportItemsList()[0].Capacity);
        }
    }
}
