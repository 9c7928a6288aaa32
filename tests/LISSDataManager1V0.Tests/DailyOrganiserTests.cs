using System;
using System.Linq;
using LISSDataManager1V0.Files;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// A Daily Organiser file opened with its published timetables takes the latest one in force,
    /// and gives each day's replacements, cancellations, room changes, absences and activities.
    /// </summary>
    public class DailyOrganiserTests
    {
        private static DailyOrganiserFile Open(params string[] morePublishFiles)
        {
            var folder = TestFiles.NewFolder();
            TestFiles.Copy("Sample.tdf9", "250228093000_250303_Term1.ptf9", folder);
            foreach (var name in morePublishFiles)
            {
                TestFiles.Copy("Sample.tdf9", name, folder);
            }
            var file = new DailyOrganiserFile(TestFiles.Copy("Sample.dof9", "School.dof9", folder),
                new DateTime(2025, 3, 3), new DateTime(2025, 3, 4), "");
            file.OpenFile();
            return file;
        }

        [Fact]
        public void DailyChangesComeFromTheOrganiserAndItsPublishedTimetable()
        {
            var file = Open();

            Assert.Equal(new DateTime(2025, 3, 3), file.PublishFiles.Single().StartDate);
            Assert.False(file.hasErrors);
            var items = file.ReplacementItems.Select(x => (x.Date, x.Period, x.ClassCode, x.TeacherIds, x.Replacing, x.Rooms, x.isCancelled)).ToList();
            Assert.Equal(new[]
            {
                ("20250303T00:00:00", "MON1", "ENG 7A", "KLE", "JSM", (string)null, (string)null),
                ("20250303T00:00:00", "REC1", "DUTY OVAL", "RPA", "JSM", null, null),
                ("20250303T00:00:00", "MON3", "SCI 8B", null, null, "R102", null),
                ("20250303T00:00:00", "MON2", "MAT 7A", null, null, "R101", null),
                ("20250304T00:00:00", "TUE3", "SCI 8B", "RPA", null, "LAB1", "1"),
                ("20250304T00:00:00", "REC2", "DUTY CANT", "RPA", null, null, "1")
            }, items);
            Assert.Equal("Excursion", file.ReplacementItems[4].description);
            Assert.Equal(("2", "2", "2", "3"), (file.RepTotal, file.RoomChangeTotal, file.CancelTotal, file.AbsenceTotal));
        }

        [Fact]
        public void TheActiveTimetableIsTheLatestThatHasStarted()
        {
            var file = Open("250301093000_250304_Term1b.ptf9");

            Assert.Equal(2, file.PublishFiles.Length);
            Assert.EndsWith("250301093000_250304_Term1b.ptf9", file.activeTimetableFile.Path);
        }

        [Fact]
        public void ActiveTimetablesDoNotMoveThePublishedStartDates()
        {
            var file = Open("250301093000_250304_Term1b.ptf9");

            file.GetActiveTimetables(new DateTime(2025, 3, 5), new DateTime(2025, 3, 5));
            var ranges = file.GetActiveTimetables(new DateTime(2025, 3, 4), new DateTime(2025, 3, 5))
                .Select(x => (x.Filename, x.StartDate.Date, x.FinishDate.Date)).ToList();

            Assert.Equal(new[] { ("250301093000_250304_Term1b.ptf9", new DateTime(2025, 3, 4), new DateTime(2025, 3, 5)) }, ranges);
        }

        [Fact]
        public void RepeatedEntriesOfTheOrganiserAreAllKept()
        {
            var data = Open().OrganiserData;
            var day = data.Dates.Date[0];

            Assert.Equal(new[] { 2, 2, 2, 2, 2, 2, 2 }, new[]
            {
                day.EmergencyTeacherAvailables.EmergencyTeacherAvailable.Count,
                day.LoadAdjustments.LoadAdjustment.Count,
                day.AttendenceChanges.AttendenceChange.Count,
                data.CalendarActivityRollClasses.CalendarActivityRollClass.Count,
                data.CalendarActivityRooms.CalendarActivityRoom.Count,
                data.CalendarActivityTeacherRoomLinks.CalendarActivityTeacherRoomLink.Count,
                data.RoomAvailabilityReasons.RoomAvailabilityReason.Count
            });
        }

        [Fact]
        public void AbsencesAndActivitiesSpanTheirPeriodsOnTheirDay()
        {
            var items = Open().AbsenceItems.Select(x => (x.who, x.reasonCode, x.start, x.finish)).ToList();

            Assert.Equal(new[]
            {
                ("JSM", "SICK", "20250303T08:50:00", "20250303T10:40:00"),
                ("RPA", "PD", "20250304T13:30:00", "20250304T14:25:00"),
                ("RPA", "PD", "20250304T13:30:00", "20250304T14:25:00"),
                ("EXC8", (string)null, "20250304T13:30:00", "20250304T14:25:00")
            }, items);
        }
    }
}
