using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// J4-J6: a ticked NEW server row is added to the file, a ticked file-only row is deleted
    /// from it, and re-opening the file shows both.
    /// </summary>
    public class SaveToFileTests
    {
        private static List<T> TickOnly<T>(List<T> rows, Func<T, bool> ticked) where T : LissImportItem
        {
            rows.ForEach(x => x.Edit = ticked(x));
            return rows;
        }

        [Fact]
        public void TimetableDevelopmentV9AddsAndDeletesTeachersAndRooms()
        {
            var path = TestFiles.Copy("Sample.tdf9");
            var file = new TimetableDevelopmentFile(path, DateTime.Today, DateTime.Today);
            file.OpenFile();
            var teachers = TickOnly(file.BuildLissTeacherImportItemsList(), x => x.TeacherCode == "KLE");
            teachers.Add(new LissTeacherImportItem { TeacherCode = "NWE", FirstName = "Nia", Surname = "West" });
            var rooms = TickOnly(file.BuildLissRoomImportItemsList(), x => x.RoomCode == "LAB1");
            rooms.Add(new LissRoomImportItem { RoomCode = "GYM", RoomName = "Gym", Capacity = "90" });

            file.SaveLissTeacherDataToFile(teachers);
            file.DeleteLissTeacherDataFromFile(teachers);
            file.SaveLissRoomDataToFile(rooms);
            file.DeleteLissRoomDataFromFile(rooms);

            var reopened = new TimetableDevelopmentFile(path, DateTime.Today, DateTime.Today);
            reopened.OpenFile();
            Assert.Equal(new[] { "JSM", "RPA", "NWE" }, reopened.BuildLissTeacherImportItemsList().Select(x => x.TeacherCode));
            Assert.Equal(new[] { "R101", "R102", "GYM" }, reopened.BuildLissRoomImportItemsList().Select(x => x.RoomCode));
        }

        [Fact]
        public void TimetableDevelopmentV10AddsAndDeletesTeachersAndRooms()
        {
            var path = TestFiles.Copy("Sample.tfx");
            var file = new TimetableDevelopmentV10File(path, DateTime.Today, DateTime.Today);
            file.OpenFile();
            var teachers = TickOnly(file.BuildLissTeacherImportItemsList(), x => x.TeacherCode == "KLE");
            teachers.Add(new LissTeacherImportItem { TeacherCode = "NWE", FirstName = "Nia", Surname = "West" });
            var rooms = TickOnly(file.BuildLissRoomImportItemsList(), x => x.RoomCode == "LAB1");
            rooms.Add(new LissRoomImportItem { RoomCode = "GYM", RoomName = "Gym", Capacity = "90" });

            file.SaveLissTeacherDataToFile(teachers);
            file.DeleteLissTeacherDataFromFile(teachers);
            file.SaveLissRoomDataToFile(rooms);
            file.DeleteLissRoomDataFromFile(rooms);

            var reopened = new TimetableDevelopmentV10File(path, DateTime.Today, DateTime.Today);
            reopened.OpenFile();
            Assert.Equal(new[] { "JSM", "RPA", "NWE" }, reopened.BuildLissTeacherImportItemsList().Select(x => x.TeacherCode));
            Assert.Equal(new[] { "30", "28", "90" }, reopened.BuildLissRoomImportItemsList().Select(x => x.Capacity));
        }

        [Fact]
        public void StudentOptionsV9AddsAndDeletesStudents()
        {
            var path = TestFiles.Copy("Sample.sof9");
            var file = new StudentOptionsFile(path);
            file.OpenFile();
            var students = TickOnly(file.BuildLissStudentImportItemsList(), x => x.StudentId == "S1002");
            students.Add(new LissStudentImportItem { StudentId = "S2001", FirstName = "Eve", PreferedName = "Evie", Surname = "Fox", Form = "7" });

            file.SaveLissStudentDataToFile(students);
            file.DeleteLissStudentDataFromFile(students);

            var reopened = new StudentOptionsFile(path);
            reopened.OpenFile();
            var reread = reopened.BuildLissStudentImportItemsList();
            Assert.Equal(new[] { "S1001", "S1003", "S2001" }, reread.Select(x => x.StudentId));
            Assert.Equal("Evie", reread[2].PreferedName);
        }

        [Fact]
        public void StudentOptionsV10AddsAndDeletesStudents()
        {
            var path = TestFiles.Copy("Sample.sfx");
            var file = new StudentOptionsV10File(path);
            file.OpenFile();
            var students = TickOnly(file.BuildLissStudentImportItemsList(), x => x.StudentId == "S1002");
            students.Add(new LissStudentImportItem { StudentId = "S2001", FirstName = "Eve", PreferedName = "Evie", Surname = "Fox", Form = "7" });

            file.SaveLissStudentDataToFile(students);
            file.DeleteLissStudentDataFromFile(students);

            var reopened = new StudentOptionsV10File(path);
            reopened.OpenFile();
            var reread = reopened.BuildLissStudentImportItemsList();
            Assert.Equal(new[] { "S1001", "S1003", "S2001" }, reread.Select(x => x.StudentId));
            Assert.Equal("Evie", reread[2].PreferedName);
        }
    }
}
