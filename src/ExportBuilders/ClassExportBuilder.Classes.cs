/*
 * Builds the list of class export items from a timetable development file: one row per class, plus
 * optional duty and meeting rows. When class import items are given, only those marked for edit
 * with valid dates and a valid code are used. Each is matched by code against the file's classes,
 * yard duty areas and meetings, and the row takes that item's own dates and campus. With no class
 * items, every timetabled class with a matched teacher is exported instead, along with all yard
 * duties and meetings, each spanning the requested start and finish dates. Class rows are
 * deduplicated by ClassCode, keeping the first, while duty and meeting rows are appended after
 * them without deduplication.
 */
using LISSDataManager1V0.Files;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class ClassExportBuilder
    {
        #region PublicBuilders

        /// <summary>
        /// Returns a new list on each call and only reads the file's TimetableData. A null or empty
        /// classItems selects the timetable-driven branch, and anything else selects the class-item
        /// branch. When ttStructures is empty, the structure key falls back to a campus string
        /// instead of a lookup. includeMeetings adds StaffMeeting rows when the file has meetings.
        /// </summary>
        public static List<ClassExportItem> BuildClassItemList(TimetableDevelopmentFile file, List<LissClassImportItem> classItems, TtStructureCollection ttStructures, DateTime startDate, DateTime finishDate, bool includeMeetings)
        {
            // Rows are appended in a fixed order (classes, then duties, then meetings), and that
            // is the order of the returned list.
            var list = new List<ClassExportItem>();
            var fileData = file.TimetableData;
            if (classItems != null && classItems.Count != 0)
            {
                // This stays a lazy query, so it is re-run by each of the class, duty and meeting
                // joins below. An item that fails any of the three checks is ignored in all of
                // them, not only for classes.
                var validClassItems = classItems.Where(x => x.Edit && x.ValidDates && x.HasValidCode);

                // A class is matched by its subject code and suffix, joined with one space,
                // upper-cased and trimmed, for example "MAT" + "10A" becomes "MAT 10A". The whole
                // join key is trimmed again, so a blank suffix still matches a bare subject code.
                // The join to courses is an inner join, so a class with no course is left out. The
                // later joins are left joins, so a missing class group, roll class, year level,
                // teacher or faculty gives an empty string.
                var result = from ci
                             in validClassItems
                             join cl
                             in fileData.Classes.Class
                             on ci.ClassCode.ToUpper().Trim()
                             equals (cl.SubjectCode.ToUpper().Trim() + " " + cl.Suffix.ToUpper().Trim()).Trim()
                             join co
                             in fileData.Courses.Course
                             on cl.ClassID
                             equals co.ClassID
                             join cg
                             in fileData.ClassGroups.ClassGroup
                             on co.ClassGroupID
                             equals cg.ClassGroupID
                             into classGroups
                             from classGroup in classGroups.DefaultIfEmpty()
                             join rm
                             in fileData.RollClasses.RollClass
                             on classGroup?.RollClassID
                             equals rm.RollClassID
                             into rollClasses
                             from rollClass in rollClasses.DefaultIfEmpty()
                             join yl
                             in fileData.YearLevels.YearLevel
                             on rollClass?.YearLevelID
                             equals yl.YearLevelID
                             into yearLevels
                             from yearLevel in yearLevels.DefaultIfEmpty()
                             join tchr
                             in fileData.Teachers.Teacher
                             on co.TeacherID
                             equals tchr.TeacherID
                             into teachers
                             from teacher in teachers.DefaultIfEmpty()
                             join fclt
                             in fileData.Faculties.Faculty
                             on cl.FacultyID
                             equals fclt.FacultyID
                             into faculties
                             from faculty in faculties.DefaultIfEmpty()
                             select new ClassExportItem
                             {
                                 // The exported code is the import item's own text, not the
                                 // class's subject and suffix, so its case and spacing are kept as
                                 // given. For example, "mat 10a" matches class "MAT 10A" but is
                                 // exported as "mat 10a".
                                 ClassCode = ci.ClassCode,
                                 CourseName = cl.SubjectName,
                                 Form = yearLevel?.Code ?? "",
                                 DefaultTeacher = teacher?.Code ?? "",
                                 // The selected class item's own dates are used.
                                 StartDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(ci.StartDate)),
                                 EndDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(ci.EndDate)),
                                 TtStructure = ttStructures.Count > 0 ? ttStructures.GetTtStructureKeyFromDateTime(ci.StartDate, ci.Campus) : ci.Campus,
                                 Faculty = faculty?.Name ?? "",
                             };
                // The query runs here. A class with several courses yields one row per course, and
                // several import items may share a code. Grouping by ClassCode keeps only the
                // first row, so its teacher, form and faculty come from whichever course the join
                // produced first. Grouping is case-sensitive, so "mat 10a" and "MAT 10A" both
                // survive.
                list.AddRange(result.Where(x => x.ClassCode != string.Empty).GroupBy(x => x.ClassCode)
                    .Select(y => y.First()).ToList());

                // Duty areas are only exported when both areas and duties exist. Meetings are
                // exported either way.
                if (fileData.YardDutyAreas != null && fileData.YardDutyAreas.YardDutyArea.Count != 0 && fileData.YardDuties != null && fileData.YardDuties.YardDuty.Count != 0)
                {
                    // These are inner joins on area code, duty and teacher. A class item whose
                    // code equals a yard duty area code (upper-cased and trimmed) becomes a duty
                    // row only if that area has at least one duty whose teacher exists in the
                    // file.
                    var yardDutyAreaResult = from ci
                                 in validClassItems
                                 join cl
                                 in fileData.YardDutyAreas.YardDutyArea
                                 on ci.ClassCode.ToUpper().Trim()
                                 equals cl.Code.ToUpper().Trim()
                                 join yd
                                 in fileData.YardDuties.YardDuty
                                 on cl.YardDutyAreaID
                                 equals yd.YardDutyAreaID
                                 join t
                                 in fileData.Teachers.Teacher
                                 on yd.TeacherID
                                 equals t.TeacherID
                                 select new
                                 {
                                     clss = ci,
                                     yda = cl,
                                     yd,
                                     tchr = t
                                 };


                    // Grouping by the pair of class item and area collapses several duties of one
                    // area into a single row. The teacher is taken from the first duty in the
                    // group, so other teachers on that area are not exported.
                    foreach (var grp in from r in yardDutyAreaResult
                                        group new { r.yd, r.tchr } by new { r.clss, r.yda })
                    {
                        // The code is prefixed with "DUTY " and normalised, so area code " yard1 "
                        // gives "DUTY YARD1". TtStructure is the area's Site, not a structure
                        // lookup.
                        list.Add(new ClassExportItem
                        {
                            ClassCode = "DUTY " + grp.Key.yda.Code.ToUpper().Trim(),
                            CourseName = grp.Key.yda.Name,
                            StartDate = (grp.Key.clss != null)
                                                        ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(grp.Key.clss.StartDate))
                                                        : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                            EndDate = (grp.Key.clss != null)
                                                ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(grp.Key.clss.EndDate))
                                                : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                            TtStructure = grp.Key.yda.Site,
                            DefaultTeacher = grp.First().tchr != null ? grp.First().tchr.Code : ""
                            , Type = "Duty"
                        });
                    }
                }

                if (includeMeetings)
                {
                    // Returning early gives the same list as falling through, since nothing is
                    // added after meetings.
                    if (fileData.Meetings == null || fileData.Meetings.Meeting.Count == 0)
                    {
                        return list;
                    }
                    // Both codes are upper-cased and trimmed before they are compared.
                    var meetingsResult = from ci in validClassItems
                                         join mtng in fileData.Meetings.Meeting
                                         on ci.ClassCode.ToUpper().Trim()
                                         equals mtng.Code.ToUpper().Trim()
                                         select new
                                         {
                                             clss = ci,
                                             mt = mtng,
                                         };


                    // Each matching pair gives one row with no grouping, so two import items with
                    // the same code matched to one meeting produce two rows with the same
                    // ClassCode.
                    foreach (var meeting in meetingsResult)
                    {
                        // Unlike duty rows, the code gets no prefix, and the timetable structure
                        // is looked up from the import item's start date and campus when
                        // ttStructures is not empty.
                        list.Add(new ClassExportItem
                        {
                            ClassCode = meeting.mt.Code.ToUpper().Trim(),
                            CourseName = meeting.mt.Name,
                            StartDate = (meeting.clss != null)
                                                ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(meeting.clss.StartDate))
                                                : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                            EndDate = (meeting.clss != null)
                                                ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(meeting.clss.EndDate))
                                                : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                            TtStructure = ttStructures.Count > 0 ? ttStructures.GetTtStructureKeyFromDateTime(meeting.clss != null ? meeting.clss.StartDate : startDate, meeting.clss.Campus) : meeting.clss.Campus,
                            DefaultTeacher = "",
                            Type = "StaffMeeting"
                        });
                    }

                }
                return list;

            }
            else
            {
                // This branch starts from timetable entries instead of import items. The first
                // part joins each entry to its class and teacher and drops entries with a blank
                // teacher id. It then groups by entry and class to keep one teacher each. An entry
                // whose teacher id has no match is lost by the inner join, so a class is exported
                // only if at least one of its entries has a known teacher. That teacher is then
                // joined again, as a left join, to supply DefaultTeacher.
                var result = from cl
                             in fileData.Timetables.Timetable
                             join d
                             in fileData.Classes.Class
                             on cl.ClassID
                             equals d.ClassID
                             join tchr
                             in fileData.Teachers.Teacher
                             on cl.TeacherID
                             equals tchr.TeacherID
                             where !string.IsNullOrWhiteSpace(cl.TeacherID)
                             group tchr by new { tt = cl, clss = d } into grp
                             select new { clss = grp.Key.clss, tchr = grp.First() } into a

                             join cg
                             in fileData.Courses.Course
                             on a.clss.ClassID
                             equals cg.ClassID
                             join cgrp
                             in fileData.ClassGroups.ClassGroup
                             on cg.ClassGroupID
                             equals cgrp.ClassGroupID
                             into classGroups
                             from classGroup in classGroups.DefaultIfEmpty()
                             join rm
                             in fileData.RollClasses.RollClass
                             on classGroup?.RollClassID
                             equals rm.RollClassID
                             into rollClasses
                             from rollClass in rollClasses.DefaultIfEmpty()
                             join yl
                             in fileData.YearLevels.YearLevel
                             on rollClass?.YearLevelID
                             equals yl.YearLevelID
                             into yearLevels
                             from yearLevel in yearLevels.DefaultIfEmpty()
                             join tchr
                             in fileData.Teachers.Teacher
                             on a.tchr.TeacherID
                             equals tchr.TeacherID
                             into teachers
                             from teacher in teachers.DefaultIfEmpty()
                             join fclt
                             in fileData.Faculties.Faculty
                             on a.clss.FacultyID
                             equals fclt.FacultyID
                             into faculties
                             from faculty in faculties.DefaultIfEmpty()
                             select new ClassExportItem
                             {
                                 // ClassCode here is the class's ID, not a subject code and suffix
                                 // as in the other branch.
                                 ClassCode = a.clss.ClassID,
                                 CourseName = a.clss.SubjectName,
                                 Form = yearLevel?.Code ?? "",
                                 DefaultTeacher = teacher?.Code ?? "",
                                 // Classes carry no dates of their own, so every row spans the
                                 // requested range.
                                 StartDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                                 EndDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                                 TtStructure = ttStructures.Count > 0 ? ttStructures.GetTtStructureKeyFromDateTime(startDate, "1") : "1",
                                 Faculty = faculty?.Name ?? "",
                             };
                // Every timetable entry of a class gives its own row, and each course adds more.
                // This grouping by ClassCode is what reduces each class to one row, whose teacher
                // comes from the first entry and course the join produced.
                list.AddRange(result.Where(x => x.ClassCode != string.Empty).GroupBy(x => x.ClassCode)
                    .Select(y => y.First()).ToList());

                // Duties are exported only when both areas and duties exist. Teachers are
                // left-joined, so a duty with no matching teacher gets an empty DefaultTeacher. Each
                // duty gives its own record, so an area covered by several duties appears more than
                // once.
                if (fileData.YardDutyAreas != null && fileData.YardDutyAreas.YardDutyArea.Count != 0 && fileData.YardDuties != null)
                {
                    // The duty count is not checked in this branch; an empty duties list simply
                    // yields no rows through the inner join on area ID.
                    var yardDutyAreaResult = from cl
                                 in fileData.YardDutyAreas.YardDutyArea
                                 join yd
                                 in fileData.YardDuties.YardDuty
                                 on cl.YardDutyAreaID
                                 equals yd.YardDutyAreaID
                                 join t
                                 in fileData.Teachers.Teacher
                                 on yd.TeacherID
                                 equals t.TeacherID
                                 into teachers
                                 from t in teachers.DefaultIfEmpty()
                                 select new
                                 {
                                     yda = cl,
                                     yd,
                                     tchr = t
                                 };


                    foreach (var grp in yardDutyAreaResult)
                    {
                        // TtStructure is not assigned on duty rows in this branch, so it keeps
                        // whatever value ClassExportItem starts with.
                        list.Add(new ClassExportItem
                        {
                            ClassCode = "DUTY " + grp.yda.Code.ToUpper().Trim(),
                            CourseName = grp.yda.Name,
                            StartDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                            EndDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                            DefaultTeacher = grp.tchr != null ? grp.tchr.Code : ""
                            ,
                            Type = "Duty"
                        });
                    }
                }
                if (includeMeetings)
                {
                    if (fileData.Meetings == null || fileData.Meetings.Meeting.Count == 0)
                    {
                        return list;
                    }
                    // Every meeting in the file is exported, with no filter and no match against
                    // classes. The projection only wraps each meeting.
                    var meetingsResult = from mtng in fileData.Meetings.Meeting
                                         select new
                                         {
                                             mt = mtng,
                                         };


                    foreach (var meeting in meetingsResult)
                    {
                        // All meeting rows here use structure "1" and the full requested range,
                        // and meetings sharing a code give repeated rows.
                        list.Add(new ClassExportItem
                        {
                            ClassCode = meeting.mt.Code.ToUpper().Trim(),
                            CourseName = meeting.mt.Name,
                            StartDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                            EndDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                            TtStructure = "1",
                            DefaultTeacher = "",
                            Type = "StaffMeeting"
                        });
                    }

                }

                return list;
            }

        }

        #endregion



    }
}
