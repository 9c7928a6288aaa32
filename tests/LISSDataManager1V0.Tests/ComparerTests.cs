using System.Collections.Generic;
using LISSDataManager1V0.Comparers.Liss;
using LISSDataManager1V0.ImportTypes.Liss;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// File rows merged with server rows. Each list holds one identical row, one changed row
    /// and, on the server side, one row the file lacks.
    /// </summary>
    public class ComparerTests
    {
        [Fact]
        public void StudentsMergeIntoUnchangedChangedAndNew()
        {
            var same = new LissStudentImportItem { StudentId = "S1", FirstName = "Ann", Surname = "Ash", Form = "7", Type = ListItemStatus.DELETED };
            var moved = new LissStudentImportItem { StudentId = "S2", FirstName = "Ben", Surname = "Bell", Form = "7", Type = ListItemStatus.DELETED };
            var file = new List<LissStudentImportItem> { same, moved };
            var server = new List<LissStudentImportItem>
            {
                new LissStudentImportItem { StudentId = "S1", FirstName = "Ann", Surname = "Ash", Form = "7" },
                new LissStudentImportItem { StudentId = "S2", FirstName = "Ben", Surname = "Bell", Form = "8" },
                new LissStudentImportItem { StudentId = "S3", FirstName = "Cal", Surname = "Cole", Form = "7" }
            };

            var result = LissStudentDataComparer.MergeDataLists(file, server);

            Assert.Equal((1, 1, 1), (result.unchangedItems, result.changedItems, result.newItems));
            Assert.Equal(ListItemStatus.CHANGED, moved.Type);
            Assert.Equal("8", moved.Form);
            Assert.Equal(ListItemStatus.UNCHANGED, same.Type);
            Assert.Equal(new[] { "S3", "S2", "S1" }, file.ConvertAll(x => x.StudentId));
        }

        [Fact]
        public void TeachersMergeIntoUnchangedChangedAndNew()
        {
            var same = new LissTeacherImportItem { TeacherCode = "JSM", FirstName = "Jane", Surname = "Smith", Type = ListItemStatus.DELETED };
            var renamed = new LissTeacherImportItem { TeacherCode = "KLE", FirstName = "Kevin", Surname = "Lee", Type = ListItemStatus.DELETED };
            var file = new List<LissTeacherImportItem> { same, renamed };
            var server = new List<LissTeacherImportItem>
            {
                new LissTeacherImportItem { TeacherCode = "JSM", FirstName = "Jane", Surname = "Smith" },
                new LissTeacherImportItem { TeacherCode = "KLE", FirstName = "Kevin", Surname = "Leigh" },
                new LissTeacherImportItem { TeacherCode = "NEW", FirstName = "Nia", Surname = "West" }
            };

            var result = LissTeacherDataComparer.MergeDataLists(file, server);

            Assert.Equal((1, 1, 1), (result.unchangedItems, result.changedItems, result.newItems));
            Assert.Equal(ListItemStatus.CHANGED, renamed.Type);
            Assert.Equal("Leigh", renamed.Surname);
            Assert.Equal(ListItemStatus.NEW, file[0].Type);
        }

        [Fact]
        public void RoomsMergeIntoUnchangedChangedAndNew()
        {
            var same = new LissRoomImportItem { RoomCode = "R101", RoomName = "Room 101", Capacity = "30", Type = ListItemStatus.DELETED };
            var resized = new LissRoomImportItem { RoomCode = "R102", RoomName = "Room 102", Capacity = "28", Type = ListItemStatus.DELETED };
            var file = new List<LissRoomImportItem> { same, resized };
            var server = new List<LissRoomImportItem>
            {
                new LissRoomImportItem { RoomCode = "R101", RoomName = "Room 101", Capacity = "30" },
                new LissRoomImportItem { RoomCode = "R102", RoomName = "Room 102", Capacity = "32" },
                new LissRoomImportItem { RoomCode = "GYM", RoomName = "Gym", Capacity = "90" }
            };

            var result = LissRoomDataComparer.MergeDataLists(file, server);

            Assert.Equal((1, 1, 1), (result.unchangedItems, result.changedItems, result.newItems));
            Assert.Equal(ListItemStatus.CHANGED, resized.Type);
            Assert.Equal("32", resized.Capacity);
            Assert.Equal("GYM", file[0].RoomCode);
        }

        [Fact]
        public void ClassesMergeIntoUnchangedAndNew()
        {
            var file = new List<LissClassImportItem>
            {
                new LissClassImportItem { ClassCode = "ENG 7A" },
                new LissClassImportItem { ClassCode = "MAT 7A" }
            };
            var server = new List<LissClassImportItem>
            {
                new LissClassImportItem { ClassCode = "ENG 7A" },
                new LissClassImportItem { ClassCode = "SCI 8B" }
            };

            var result = LissClassDataComparer.MergeDataLists(file, server);

            Assert.Equal((2, 0, 1), (result.unchangedItems, result.changedItems, result.newItems));
            Assert.Equal(new[] { "SCI 8B", "ENG 7A", "MAT 7A" }, file.ConvertAll(x => x.ClassCode));
        }
    }
}
