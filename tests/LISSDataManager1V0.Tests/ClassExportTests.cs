using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.ExportBuilders;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.JsonSerialisation.Models;
using LISSDataManager1V0.XMLSerialisation.TD;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// The rows that the class, membership, timetable, room and bell-time publishes send, from a
    /// V9 (.tdf9) and a V10 (.tfx) file.
    /// </summary>
    public class ClassExportTests
    {
        private static readonly DateTime Start = new DateTime(2025, 2, 3);
        private static readonly DateTime Finish = new DateTime(2025, 6, 27);

        private static TimetableDevelopmentFile V9()
        {
            var file = new TimetableDevelopmentFile(TestFiles.Copy("Sample.tdf9"), Start, Finish);
            file.OpenFile();
            return file;
        }

        private static TimetableDevelopmentV10File V10()
        {
            var file = new TimetableDevelopmentV10File(TestFiles.Copy("Sample.tfx"), Start, Finish);
            file.OpenFile();
            return file;
        }

        private static List<LissClassImportItem> English7A()
        {
            return new List<LissClassImportItem>
            {
                new LissClassImportItem { ClassCode = "ENG 7A", StartDate = new DateTime(2025, 2, 10), EndDate = new DateTime(2025, 4, 4), Campus = "1" }
            };
        }

        private static TtStructureCollection Terms()
        {
            return new TtStructureCollection
            {
                new LissTtStructureImportItem(new TtStructureJsonModel
                {
                    TtStructure = "Term1",
                    Terms = new[] { new TermJsonModel { StartDate = "20250203T00:00:00", EndDate = "20250404T23:59:59" } }
                })
            };
        }

        [Fact]
        public void V9ClassesTakeTheItemDatesTheYearLevelAndTheStructure()
        {
            var file = V9();

            var selected = ClassExportBuilder.BuildClassItemList(file, English7A(), Terms(), Start, Finish, false).Single();
            var whole = ClassExportBuilder.BuildClassItemList(file, null, new TtStructureCollection(), Start, Finish, false);

            Assert.Equal(("ENG 7A", "English Year 7", "7", "JSM", "English"), (selected.ClassCode, selected.CourseName, selected.Form, selected.DefaultTeacher, selected.Faculty));
            Assert.Equal(("20250210T00:00:00", "20250404T23:59:59", "Term1"), (selected.StartDate, selected.EndDate, selected.TtStructure));
            var science = whole.Single(x => x.ClassCode == "C3");
            Assert.Equal(("Science Year 8", "8", "20250203T00:00:00", "20250627T23:59:59"), (science.CourseName, science.Form, science.StartDate, science.EndDate));
            Assert.Equal(new[] { "DUTY OVAL", "DUTY CANT" }, whole.Where(x => x.Type == "Duty").Select(x => x.ClassCode));
        }

        [Fact]
        public void V9ClassesWithoutGroupsRollClassesOrDutiesStillExportWithTheirMeetings()
        {
            var file = V9();
            file.TimetableData.Courses.Course[1].ClassGroupID = "CG9";
            file.TimetableData.ClassGroups.ClassGroup[2].RollClassID = "RC9";
            file.TimetableData.YardDuties = null;
            file.TimetableData.Meetings = new Meetings { Meeting = new List<Meeting> { new Meeting { Code = "STAFF", Name = "Staff Meeting" } } };
            var items = English7A();
            items.Add(new LissClassImportItem { ClassCode = "MAT 7A", StartDate = Start, EndDate = Finish, Campus = "1" });
            items.Add(new LissClassImportItem { ClassCode = "SCI 8B", StartDate = Start, EndDate = Finish, Campus = "1" });
            items.Add(new LissClassImportItem { ClassCode = "STAFF", StartDate = Start, EndDate = Finish, Campus = "1" });

            var selected = ClassExportBuilder.BuildClassItemList(file, items, new TtStructureCollection(), Start, Finish, true);
            var whole = ClassExportBuilder.BuildClassItemList(file, null, new TtStructureCollection(), Start, Finish, true);

            Assert.Equal(new[] { ("ENG 7A", "7"), ("MAT 7A", ""), ("SCI 8B", ""), ("STAFF", (string)null) }, selected.Select(x => (x.ClassCode, x.Form)));
            Assert.Equal(new[] { ("C1", "7"), ("C2", ""), ("C3", ""), ("STAFF", (string)null) }, whole.Select(x => (x.ClassCode, x.Form)));
        }

        [Fact]
        public void V10ClassesTakeTheItemDatesTheYearLevelAndTheStructure()
        {
            var item = ClassExportBuilder.BuildV10ClassItemList(V10(), English7A(), Terms(), Start, Finish).Single();

            Assert.Equal(("ENG 7A", "English Year 7", "7", "JSM", "English"), (item.ClassCode, item.CourseName, item.Form, item.DefaultTeacher, item.Faculty));
            Assert.Equal(("20250210T00:00:00", "Term1"), (item.StartDate, item.TtStructure));
        }

        [Fact]
        public void V10ClassesWithBlankOrMissingSuffixesOrNoGroupCoursesStillExport()
        {
            var file = V10();
            file.TimetableData["ClassNames"][1]["Suffix"] = "";
            ((JObject)file.TimetableData["ClassNames"][2]).Remove("Suffix");
            ((JObject)file.TimetableData["ClassGroups"][2]).Remove("ClassGroupCourses");
            var items = English7A();
            items.Add(new LissClassImportItem { ClassCode = "MAT ", StartDate = Start, EndDate = Finish, Campus = "1" });
            items.Add(new LissClassImportItem { ClassCode = "SCI 8B", StartDate = Start, EndDate = Finish, Campus = "1" });

            var selected = ClassExportBuilder.BuildV10ClassItemList(file, items, new TtStructureCollection(), Start, Finish);
            var whole = ClassExportBuilder.BuildV10ClassItemList(file, null, new TtStructureCollection(), Start, Finish);

            Assert.Equal(new[] { "ENG 7A", "MAT 1" }, selected.Select(x => x.ClassCode));
            Assert.Equal(new[] { "ENG 7A", "MAT 1", "SCI 1" }, whole.Where(x => x.Type != "Duty").Select(x => x.ClassCode).Distinct());
        }

        [Fact]
        public void StudentClassesListTheStudentsOfEachSelectedClass()
        {
            var v9 = ClassExportBuilder.BuildStudentClassItemList(V9().TimetableData, English7A());
            var v10 = ClassExportBuilder.BuildV10StudentClassItemList(V10().TimetableData, English7A());

            Assert.Equal(new[] { "S1001", "S1002" }, v9.Select(x => x.StudentId));
            Assert.Equal(new[] { "S1001", "S1002" }, v10.Select(x => x.StudentId));
            Assert.All(v9.Concat(v10), x => Assert.Equal(("ENG 7A", "20250210T00:00:00", "20250404T23:59:59"), (x.ClassCode, x.StartDate, x.EndDate)));
        }

        [Fact]
        public void V9TimetableRowsCarryDayNumberPeriodTeacherAndRoomThenDuties()
        {
            var rows = ClassExportBuilder.BuildTimetableItemList(V9().TimetableData, Start, Finish);

            Assert.Equal(8, rows.Count);
            var tuesdayMaths = rows[3];
            Assert.Equal(("MAT7A", "2", "P4", "T2", "R2"), (tuesdayMaths.ClassCode, tuesdayMaths.DayNumber, tuesdayMaths.Period, tuesdayMaths.TeacherId, tuesdayMaths.RoomId));
            var tuesdayDuty = rows[7];
            Assert.Equal(("YARD_DUTY:YA2", "2", "P5", "T3", "YS2"), (tuesdayDuty.ClassCode, tuesdayDuty.DayNumber, tuesdayDuty.Period, tuesdayDuty.TeacherId, tuesdayDuty.RoomId));
        }

        [Fact]
        public void V9TimetableRowsWithUnknownReferencesAreLeftOutOrLeftEmpty()
        {
            var data = V9().TimetableData;
            data.Timetables.Timetable[0].TeacherID = "T9";
            data.Timetables.Timetable[1].PeriodID = "P9";
            data.YardDuties.YardDuty[1].YardDutySessionID = "YS9";

            var rows = ClassExportBuilder.BuildTimetableItemList(data, Start, Finish);

            Assert.Equal(6, rows.Count);
            Assert.Equal(("ENG7A", "", "R1"), (rows[0].ClassCode, rows[0].TeacherId, rows[0].RoomId));
            Assert.Equal("YARD_DUTY:YA1", rows[5].ClassCode);
        }

        [Fact]
        public void V10TimetableRowsCarryDayNumberPeriodTeacherAndRoomThenDuties()
        {
            var rows = ClassExportBuilder.BuildV10TimetableItemList(V10().TimetableData, Start, Finish);

            Assert.Equal(8, rows.Count);
            var tuesdayMaths = rows[3];
            Assert.Equal(("MAT 7A", "2", "TUE1", "KLE", "1", "R102"), (tuesdayMaths.ClassCode, tuesdayMaths.DayNumber, tuesdayMaths.Period, tuesdayMaths.TeacherId, tuesdayMaths.RoomId, tuesdayMaths.RoomCode));
            var tuesdayDuty = rows[7];
            Assert.Equal(("DUTY CANT", "2", "REC2", "RPA"), (tuesdayDuty.ClassCode, tuesdayDuty.DayNumber, tuesdayDuty.Period, tuesdayDuty.TeacherId));
        }

        [Fact]
        public void RoomsCarryCodeCapacityAndCampus()
        {
            var v9 = ClassExportBuilder.BuildRoomItemList(V9().TimetableData);
            var v10 = ClassExportBuilder.BuildV10RoomItemList(V10().TimetableData);

            Assert.Equal(("LAB1", "Science Lab 1", "24", "2"), (v9[2].RoomCode, v9[2].Name, v9[2].Capacity, v9[2].Campus));
            Assert.Equal(("LAB1", "Science Lab 1", "24", "2"), (v10[2].RoomCode, v10[2].Name, v10[2].Capacity, v10[2].Campus));
        }

        [Fact]
        public void BellTimesUseTheTwentyFourHourClock()
        {
            var file = V9();
            file.TimetableData.Periods.Period[1].StartTime = "12:05:00 AM";
            var bells = ClassExportBuilder.BuildBellTimesList(file, new TtStructureCollection(), Start);

            Assert.Equal(6, bells.Count);
            Assert.Equal(("Monday 1", "8:50", "9:45"), (bells[0].Period, bells[0].StartTime, bells[0].EndTime));
            Assert.Equal(("Monday 3", "12:10", "13:05"), (bells[2].Period, bells[2].StartTime, bells[2].EndTime));
            Assert.Equal(("1", "13:30", "14:25"), (bells[5].DayNumber, bells[5].StartTime, bells[5].EndTime));
            Assert.Equal("0:05", bells[1].StartTime);
        }
    }
}
