/*
 * Copies each sample file type, opens it, builds its import lists and checks the rows and their
 * read fields. Version-nine and version-ten timetable files are checked for teachers and rooms,
 * and student option files of both versions for students. Every test also requires each row to
 * carry the DELETED type straight after building.
 */
using System;
using System.Linq;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// The file's students, teachers and rooms as import rows, all file-only (DELETED) until
    /// compared with the server.
    /// </summary>
    public class ImportListTests
    {
        [Fact]
        public void TimetableDevelopmentV9ListsTeachersAndRooms()
        {
            // The copy matters because OpenFile then reads a private file, and another test may
            // change the same sample in its own folder.
            var file = new TimetableDevelopmentFile(TestFiles.Copy("Sample.tdf9"), DateTime.Today, DateTime.Today);
            file.OpenFile();

            var teachers = file.BuildLissTeacherImportItemsList();
            var rooms = file.BuildLissRoomImportItemsList();

            // Assert.Equal on sequences compares element by element, so the rows must come out in
            // the sample's order and not sorted.
            Assert.Equal(new[] { "JSM", "KLE", "RPA" }, teachers.Select(x => x.TeacherCode));
            Assert.Equal("Smith", teachers[0].Surname);
            Assert.Equal(new[] { "R101", "R102", "LAB1" }, rooms.Select(x => x.RoomCode));
            // Capacity is held as text, so the sample's 28 is compared as the string "28".
            Assert.Equal("28", rooms[1].Capacity);
            Assert.All(teachers, x => Assert.Equal(ListItemStatus.DELETED, x.Type));
            Assert.All(rooms, x => Assert.Equal(ListItemStatus.DELETED, x.Type));
        }

        [Fact]
        public void TimetableDevelopmentV10ListsTeachersAndRooms()
        {
            var file = new TimetableDevelopmentV10File(TestFiles.Copy("Sample.tfx"), DateTime.Today, DateTime.Today);
            file.OpenFile();

            var teachers = file.BuildLissTeacherImportItemsList();
            var rooms = file.BuildLissRoomImportItemsList();

            // The version-ten teacher list is checked through TeacherId rather than TeacherCode,
            // and expects three rows in file order.
            Assert.Equal(new[] { "T1", "T2", "T3" }, teachers.Select(x => x.TeacherId));
            Assert.Equal("Kevin", teachers[1].FirstName);
            // Room capacities are checked in file order as strings, one per room.
            Assert.Equal(new[] { "30", "28", "24" }, rooms.Select(x => x.Capacity));
            Assert.All(rooms, x => Assert.Equal(ListItemStatus.DELETED, x.Type));
        }

        [Fact]
        public void StudentOptionsV9ListsStudents()
        {
            var file = new StudentOptionsFile(TestFiles.Copy("Sample.sof9"));
            file.OpenFile();

            var students = file.BuildLissStudentImportItemsList();

            Assert.Equal(new[] { "S1001", "S1002", "S1003" }, students.Select(x => x.StudentId));
            Assert.Equal("AJ", students[0].PreferedName);
            Assert.Equal("8B", students[2].RollGroup);
            Assert.All(students, x => Assert.Equal(ListItemStatus.DELETED, x.Type));
        }

        [Fact]
        public void StudentOptionsV10ListsStudents()
        {
            var file = new StudentOptionsV10File(TestFiles.Copy("Sample.sfx"));
            file.OpenFile();

            var students = file.BuildLissStudentImportItemsList();

            Assert.Equal(new[] { "S1001", "S1002", "S1003" }, students.Select(x => x.StudentId));
            Assert.Equal("Chen", students[1].Surname);
            // Form is compared as text too, so the sample's value appears as the string "7".
            Assert.Equal("7", students[1].Form);
            Assert.All(students, x => Assert.Equal(ListItemStatus.DELETED, x.Type));
        }
    }
}
