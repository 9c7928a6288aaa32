using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.Comparers.Liss;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// A ticked NEW server row is added to the file, a ticked file-only row is deleted from it, a
    /// row the server holds unchanged stays, and re-opening the file shows all three. The V9 and
    /// V10 file classes have the same methods, so each pair of tests shares its steps.
    /// </summary>
    public class SaveToFileTests
    {
        private static List<T> TickOnly<T>(List<T> rows, Func<T, bool> ticked) where T : LissImportItem
        {
            rows.ForEach(x => x.Edit = ticked(x));
            return rows;
        }

        /// <summary>
        /// Adds teacher NWE and room GYM, deletes teacher KLE and room LAB1, and returns the
        /// re-opened file.
        /// </summary>
        private static dynamic ChangeTeachersAndRooms(string sample, Func<string, dynamic> open)
        {
            var path = TestFiles.Copy(sample);
            var file = open(path);
            var teachers = TickOnly((List<LissTeacherImportItem>)file.BuildLissTeacherImportItemsList(), x => x.TeacherCode == "KLE");
            teachers.Add(new LissTeacherImportItem { TeacherCode = "NWE", FirstName = "Nia", Surname = "West" });
            var rooms = TickOnly((List<LissRoomImportItem>)file.BuildLissRoomImportItemsList(), x => x.RoomCode == "LAB1");
            rooms.Add(new LissRoomImportItem { RoomCode = "GYM", RoomName = "Gym", Capacity = "90" });

            file.SaveLissTeacherDataToFile(teachers);
            file.DeleteLissTeacherDataFromFile(teachers);
            file.SaveLissRoomDataToFile(rooms);
            file.DeleteLissRoomDataFromFile(rooms);
            return open(path);
        }

        /// <summary>
        /// Merges every ticked student with a server that holds S1001 and S1003 unchanged and the
        /// new S2001, adds and deletes, and returns the re-opened file's students.
        /// </summary>
        private static List<LissStudentImportItem> ChangeStudents(string sample, Func<string, dynamic> open)
        {
            var path = TestFiles.Copy(sample);
            var file = open(path);
            var students = (List<LissStudentImportItem>)file.BuildLissStudentImportItemsList();
            var server = ((List<LissStudentImportItem>)file.BuildLissStudentImportItemsList()).Where(x => x.StudentId != "S1002").ToList();
            server.Add(new LissStudentImportItem { StudentId = "S2001", FirstName = "Eve", PreferedName = "Evie", Surname = "Fox", Form = "7" });
            LissStudentDataComparer.MergeDataLists(students, server);

            file.SaveLissStudentDataToFile(students);
            file.DeleteLissStudentDataFromFile(students);
            return open(path).BuildLissStudentImportItemsList();
        }

        private static dynamic Opened(CALLANIXFile file)
        {
            file.OpenFile();
            return file;
        }

        [Fact]
        public void TimetableDevelopmentV9AddsAndDeletesTeachersAndRooms()
        {
            var reopened = ChangeTeachersAndRooms("Sample.tdf9", path => Opened(new TimetableDevelopmentFile(path, DateTime.Today, DateTime.Today)));

            Assert.Equal(new[] { "JSM", "RPA", "NWE" }, ((List<LissTeacherImportItem>)reopened.BuildLissTeacherImportItemsList()).Select(x => x.TeacherCode));
            Assert.Equal(new[] { "R101", "R102", "GYM" }, ((List<LissRoomImportItem>)reopened.BuildLissRoomImportItemsList()).Select(x => x.RoomCode));
        }

        [Fact]
        public void TimetableDevelopmentV10AddsAndDeletesTeachersAndRooms()
        {
            var reopened = ChangeTeachersAndRooms("Sample.tfx", path => Opened(new TimetableDevelopmentV10File(path, DateTime.Today, DateTime.Today)));

            Assert.Equal(new[] { "JSM", "RPA", "NWE" }, ((List<LissTeacherImportItem>)reopened.BuildLissTeacherImportItemsList()).Select(x => x.TeacherCode));
            Assert.Equal(new[] { "30", "28", "90" }, ((List<LissRoomImportItem>)reopened.BuildLissRoomImportItemsList()).Select(x => x.Capacity));
        }

        [Fact]
        public void StudentOptionsV9AddsAndDeletesStudents()
        {
            var reread = ChangeStudents("Sample.sof9", path => Opened(new StudentOptionsFile(path)));

            Assert.Equal(new[] { "S1001", "S1003", "S2001" }, reread.Select(x => x.StudentId));
            Assert.Equal("Evie", reread[2].PreferedName);
        }

        [Fact]
        public void StudentOptionsV10AddsAndDeletesStudents()
        {
            var reread = ChangeStudents("Sample.sfx", path => Opened(new StudentOptionsV10File(path)));

            Assert.Equal(new[] { "S1001", "S1003", "S2001" }, reread.Select(x => x.StudentId));
            Assert.Equal("Evie", reread[2].PreferedName);
        }
    }
}
