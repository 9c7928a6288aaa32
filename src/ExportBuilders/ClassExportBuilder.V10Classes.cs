/*
 * Builds the class and duty export items for a version-10 timetable file from the JSON sections in
 * file.TimetableData. When edited import classes are supplied, only those flagged Edit, ValidDates
 * and HasValidCode are matched by code to the file's courses and yard duty areas, and they take
 * their own dates. Otherwise every timetable line that has a teacher, and every yard duty area
 * that has a duty, is exported with the startDate to finishDate range. Both paths inner-join the
 * core records and left-join the optional ones through GroupJoin plus DefaultIfEmpty, keep the
 * first item per class code, and append duty items after the class items.
 */
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;


namespace LISSDataManager1V0.ExportBuilders
{
    public partial class ClassExportBuilder
    {
        /// <summary>
        /// The two paths are mutually exclusive: a null or empty classItems skips to the timetable
        /// path below. ttStructures is read only on the edited path. file.TimetableData is indexed
        /// directly, so it must be non-null. Each missing JSON section falls back to an empty list,
        /// which drops inner-join rows and leaves left-joined fields null.
        /// </summary>
        public static List<ClassExportItem> BuildV10ClassItemList(TimetableDevelopmentV10File file, List<LissClassImportItem> classItems, TtStructureCollection ttStructures, DateTime startDate, DateTime finishDate)
        {
            // Class items are added first and duty items after them, and the caller receives them
            // in that order.
            List<ClassExportItem> exportItems = new List<ClassExportItem>();

            // Adding classes
            if (classItems != null && classItems.Count > 0)
            {
                // Input classes first...
                var editedClasses = classItems.Where(x => x.Edit && x.ValidDates && x.HasValidCode);

                // Then other classes from file...
                var allCourses = (file.TimetableData["ClassNames"]?.ToList() ?? new List<JToken>());
                // Flattens every class group into its ClassGroupCourses and stamps each course
                // token with its group's RollClassID, so the roll-class join below can read it
                // straight from the course. AddAfterSelf edits the token inside the file's own
                // JSON, so the stamp outlives this call.
                var allClassGroupCourses = (file.TimetableData["ClassGroups"]?.ToList() ?? new List<JToken>()).SelectMany(_x => (_x["ClassGroupCourses"]?.ToList() ?? new List<JToken>()).Select(_y => {
                    // The text of the course's last child is compared with the new property's
                    // text. If a previous run already appended, say, "RollClassID": "7" for group
                    // 7, the texts are equal and nothing is added a second time.
                    string lastText = _y.Last.ToString();
                    var propToAdd = new JProperty("RollClassID", _x["RollClassID"].Value<string>());
                    string propText = propToAdd.ToString();
                    if (lastText != propText)
                    {
                        _y.Last.AddAfterSelf(propToAdd);
                    }
                    return _y;
                })).ToList();
                // Teachers are used by both the class join and the duty join below.
                var allTeachers = (file.TimetableData["Teachers"]?.ToList() ?? new List<JToken>());
                var allRollClasses = (file.TimetableData["RollClasses"]?.ToList() ?? new List<JToken>());
                var allYearLevels = (file.TimetableData["YearLevels"]?.ToList() ?? new List<JToken>());
                var allFaculties = (file.TimetableData["Faculties"]?.ToList() ?? new List<JToken>());

                // Construct class items
                exportItems.AddRange(editedClasses.
                    Join(allCourses, a => a.ClassCode.ToUpper().Trim(), b => ((b?["SubjectCode"]?.Value<string>() ?? "").ToUpper().Trim() + " " + (b?["Suffix"]?.Value<string>() ?? "").ToUpper().Trim()).Trim(), (a, b) => new { clss = a, b = b }).
                    Join(allClassGroupCourses, x => x.b?["ClassNameID"]?.Value<string>() ?? "", y => y?["ClassNameID"]?.Value<string>() ?? "", (x, y) => new { x = x, c = y }).
                    GroupJoin(allRollClasses, x => x.c?["RollClassID"]?.Value<string>() ?? "", y => y?["RollClassID"]?.Value<string>() ?? "", (x, y) => new { x, rollClassMatches = y }).SelectMany(_x => _x.rollClassMatches.DefaultIfEmpty(), (n, y) => new { n, y }).
                    GroupJoin(allYearLevels, x => x.y?["YearLevelID"]?.Value<string>() ?? "", y => y?["YearLevelID"]?.Value<string>() ?? "", (x, y) => new { x, yearLevelMatches = y }).SelectMany(_x => _x.yearLevelMatches.DefaultIfEmpty(), (n, y) => new { n, y }).
                    GroupJoin(allTeachers, x => x.n.x.n.x.c?["TeacherID"]?.Value<string>() ?? "", y => y?["TeacherID"]?.Value<string>() ?? "", (x, y) => new { x, teacherMatches = y }).SelectMany(_x => _x.teacherMatches.DefaultIfEmpty(), (o, y) => new { o, y }).
                    GroupJoin(allFaculties, x => x.o.x.n.x.n.x.x.b?["FacultyID"]?.Value<string>() ?? "", y => y?["FacultyID"]?.Value<string>() ?? "", (x, y) => new { x, facultyMatches = y }).SelectMany(_x => _x.facultyMatches.DefaultIfEmpty(), (p, faculty) => new
                    {
                        clss = p.x.o.x.n.x.n.x.x.clss,
                        course = p.x.o.x.n.x.n.x.x.b,
                        tchr = p.x.y,
                        yd = p.x.o.x.y,
                        faculty = faculty
                    }).
                    Select(a =>
                    {
                        // Rows arriving here come from an inner join of edited classes to
                        // ClassNames on the upper-cased, trimmed "SUBJECTCODE SUFFIX", then to the
                        // stamped group courses on ClassNameID. A class with no matching course or
                        // group course yields no row at all. Roll class, year level, teacher and
                        // faculty are left joins. A class in several groups yields several rows,
                        // and only the first per ClassCode is kept further down.
                        var classItem = new ClassExportItem();

                        // A course with no suffix gets " 1" appended to its subject code, so "ENG"
                        // becomes "ENG 1". When the course is missing the code is empty, and that
                        // row is removed by the filter below. Note the key test here is on the raw
                        // suffix, while the join above matched on "SUBJECTCODE SUFFIX" upper-cased
                        // and trimmed, so a blank suffix matches the bare subject code.
                        classItem.ClassCode = string.IsNullOrEmpty(a.course?["Suffix"]?.Value<string>()) ? (a.course != null ? a.course?["SubjectCode"]?.Value<string>() + " 1" : "") : (a.course?["SubjectCode"]?.Value<string>() ?? "").ToUpper().Trim() + " " + (a.course?["Suffix"]?.Value<string>() ?? "").ToUpper().Trim();
                        // A missing SubjectName, or a teacher with no Code, becomes an empty
                        // string rather than null.
                        classItem.CourseName = a.course?["SubjectName"]?.Value<string>() ?? "";
                        classItem.DefaultTeacher = a.tchr?["Code"]?.Value<string>() ?? "";

                        // a.clss is never null here, because the Where building editedClasses
                        // already dereferences each item. So the dates always come from the import
                        // class, and startDate and finishDate are only fallbacks.
                        classItem.StartDate = a.clss != null ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(a.clss.StartDate)) : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate));
                        classItem.EndDate = a.clss != null ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(a.clss.EndDate)) : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate));
                        // When any timetable structures are loaded, the key is looked up from the
                        // class start date and campus. With an empty collection the campus string
                        // itself is exported as the structure.
                        classItem.TtStructure = ttStructures.Count > 0 ? ttStructures.GetTtStructureKeyFromDateTime(a.clss != null ? a.clss.StartDate : startDate, a.clss.Campus) : a.clss.Campus;
                        // Form is the Code of the year level reached through the group's roll
                        // class. Faculty is the Name of the faculty linked from the course's
                        // FacultyID. Either is "" when its chain finds no match.
                        classItem.Form = a.yd?["Code"]?.Value<string>() ?? "";
                        classItem.Faculty = a.faculty?["Name"]?.Value<string>() ?? "";

                        // Items with a blank code are dropped. GroupBy then compares ClassCode
                        // strings exactly, keeping the first item per code, so extra rows from
                        // other groups or teachers are discarded.
                        return classItem;
                    }).
                    Where(x => x.ClassCode.Trim() != string.Empty).
                    GroupBy(x => x.ClassCode).
                    Select(y => y.First())
                    .ToList()
                );
                   

                // Adding duty items
                var classItemDutyList = new List<ClassExportItem>();
                // On the edited path, duty items come from edited classes whose code equals a yard
                // duty area's Code after upper-casing and trimming. A code matching both a course
                // and a duty area produces both a class item and a duty item.
                var allDuties = (file.TimetableData["YardDuties"]?.ToList() ?? new List<JToken>());
                var allYardDutyAreas = (file.TimetableData["YardDutyAreas"]?.ToList() ?? new List<JToken>());
                // Construct class items
                classItemDutyList.AddRange(editedClasses.
                    Join(allYardDutyAreas, a => a.ClassCode.ToUpper().Trim(), b => (b?["Code"]?.Value<string>() ?? "").ToUpper().Trim(), (a, b) => new { clss = a, yda = b }).
                    Join(allDuties, x => x.yda?["YardDutyAreaID"]?.Value<string>() ?? "", y => y?["YardDutyAreaID"]?.Value<string>() ?? "", (x, y) => new { x, duty = y }).
                    GroupJoin(allTeachers, x => x.duty?["TeacherID"]?.Value<string>() ?? "", y => y?["TeacherID"]?.Value<string>() ?? "", (x, y) => new { x, teacherMatches = y }).SelectMany(_x => _x.teacherMatches.DefaultIfEmpty(), (l, tchr) => new { l, tchr }).
                    GroupBy(grp => new { grp.l.x.x.clss, grp.l.x.x.yda }, grp => new { yd = grp.l.x.duty, tchr = grp.tchr }).
                    Select(grp => new
                    {
                        clss = grp.Key.clss,
                        yda = grp.Key.yda,
                        yd = grp.First().yd,
                        tchr = grp.First().tchr
                    }).
                    Select(a => {
                        // Grouping by class and area keeps only the first duty and its first
                        // teacher, so an area with three duties gives one item. An area coded
                        // "gate" becomes "DUTY GATE". TtStructure comes from the area's Site, not
                        // from ttStructures.
                        var duty = new ClassExportItem
                        {
                            ClassCode = "DUTY " + (a.yda?["Code"]?.Value<string>() ?? "").ToUpper().Trim(),
                            CourseName = (a.yda?["Name"]?.Value<string>() ?? ""),
                            StartDate = a.clss != null ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(a.clss.StartDate)) : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                            EndDate = a.clss != null ? DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(a.clss.EndDate)) : DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                            TtStructure = a.yda?["Site"]?.Value<string>() ?? "",
                            DefaultTeacher = a.tchr?["Code"]?.Value<string>() ?? "",
                            Type = "Duty"
                        };

                        return duty;
                    })
                    .ToList()
                );

                // Duty items go after all class items in the returned list.
                exportItems.AddRange(classItemDutyList);

                // Returning here means the timetable path below runs only when no import classes
                // were given.
                return exportItems;
            }

            // Input timetable lines instead...
            var timetableLines = file.TimetableData["Timetable"]?.ToList() ?? new List<JToken>();
            // This path exports everything in the file's Timetable section rather than a chosen
            // subset.
            var classNames = file.TimetableData["ClassNames"]?.ToList() ?? new List<JToken>();
            var teachers = file.TimetableData["Teachers"]?.ToList() ?? new List<JToken>();
            var rollClasses = file.TimetableData["RollClasses"]?.ToList() ?? new List<JToken>();
            var yearLevels = file.TimetableData["YearLevels"]?.ToList() ?? new List<JToken>();
            var faculties = file.TimetableData["Faculties"]?.ToList() ?? new List<JToken>();


            // Original full output
            exportItems.AddRange(timetableLines.
                Join(classNames, a => a["ClassNameID"].Value<string>(), b => b["ClassNameID"].Value<string>(), (a, b) => new { tt = a, clss = b }). 
                Join(teachers, x => x.tt["TeacherID"].Value<string>(), y => y["TeacherID"].Value<string>(), (x, y) => new { x, cc = y }).Where(mp => !string.IsNullOrWhiteSpace(mp.x.tt["TeacherID"].Value<string>())). 
                GroupBy(grp => new { grp.x.tt, grp.x.clss }, grp => grp.cc). 
                Select(grp => new { tt = grp.Key.tt, clss = grp.Key.clss, tchr = grp.First() }). 
                ToList(). 
                GroupJoin(rollClasses, x => x.tt["RollClassID"]?.Value<string>() ?? "", y => y["RollClassID"].Value<string>(), (x, y) => new { x, rollClassMatches = y }). 
                SelectMany(_x => _x.rollClassMatches.DefaultIfEmpty(), (n, y) => new { n, y }). 
                GroupJoin(yearLevels, x => x.y?["YearLevelID"]?.Value<string>() ?? "", y => y["YearLevelID"].Value<string>(), (x, y) => new { x, yearLevelMatches = y }). 
                SelectMany(_x => _x.yearLevelMatches.DefaultIfEmpty(), (n, y) => new { n, y }). 
                GroupJoin(teachers, x => x.n.x.n.x.tchr["TeacherID"]?.Value<string>() ?? "", y => y["TeacherID"].Value<string>(), (x, y) => new { x, teacherMatches = y }). 
                SelectMany(_x => _x.teacherMatches.DefaultIfEmpty(), (o, y) => new { o, y }). 
                GroupJoin(faculties, x => x.o.x.n.x.n.x.clss["FacultyID"]?.Value<string>() ?? "", y => y["FacultyID"].Value<string>(), (x, y) => new { x, facultyMatches = y }). 
                SelectMany(_x => _x.facultyMatches.DefaultIfEmpty(), (p, faculty) => new
                {
                    tt = p.x.o.x.n.x.n.x.tt,
                    clss = p.x.o.x.n.x.n.x.clss,
                    cc = p.x.y,
                    yd = p.x.o.x.y,
                    faculty = faculty
                }).
                Select(a =>
                {
                    // Timetable lines are inner-joined to ClassNames on ClassNameID and to
                    // Teachers on TeacherID, and lines with a blank TeacherID are dropped.
                    // Grouping on the line and class keeps the first teacher. Roll class comes
                    // from the line's own RollClassID. The chosen teacher is left-joined to
                    // Teachers again on its TeacherID, and that match supplies DefaultTeacher.
                    var classItem = new ClassExportItem();

                    // Same code rule as the edited path: a blank or missing suffix gives "CODE 1".
                    classItem.ClassCode = !string.IsNullOrEmpty(a.clss?["Suffix"]?.Value<string>()) ? a.clss?["SubjectCode"].Value<string>().ToUpper().Trim() + " " + a.clss?["Suffix"].Value<string>().ToUpper().Trim() : a.clss != null ? a.clss?["SubjectCode"].Value<string>() + " 1" : "";
                    classItem.CourseName = a.clss?["SubjectName"].Value<string>() ?? "";
                    classItem.DefaultTeacher = a.cc?["Code"].Value<string>() ?? "";

                    // Every class on this path gets the same range: the morning of startDate to
                    // the afternoon of finishDate. TtStructure and Type are not set and keep
                    // ClassExportItem's defaults.
                    classItem.StartDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate));
                    classItem.EndDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate));
                    // As on the edited path, Form comes through the roll class's year level and
                    // Faculty through the course's FacultyID.
                    classItem.Form = a.yd?["Code"].Value<string>() ?? "";
                    classItem.Faculty = a.faculty?["Name"].Value<string>() ?? "";

                    return classItem;
                }).
                Where(x => x.ClassCode.Trim() != string.Empty).
                GroupBy(x => x.ClassCode).
                Select(y => y.First()).
            ToList());

            // Adding duty items
            var dutyItemList = new List<ClassExportItem>();
            var yardDuties = file.TimetableData["YardDuties"]?.ToList() ?? new List<JToken>();
            var yardDutyAreas = file.TimetableData["YardDutyAreas"]?.ToList() ?? new List<JToken>();

            // Every yard duty area with at least one duty becomes one item, and areas with no
            // duties are left out. The first duty's teacher is used, and a missing teacher leaves
            // DefaultTeacher empty. There is no code filter here, unlike the edited path.
            foreach (var dutyItem in yardDutyAreas.Join(yardDuties, x => x?["YardDutyAreaID"]?.Value<string>() ?? "", y => y?["YardDutyAreaID"]?.Value<string>() ?? "", (x, y) => new { yda = x, duty = y }).
                GroupJoin(teachers, x => x.duty?["TeacherID"]?.Value<string>() ?? "", y => y?["TeacherID"]?.Value<string>() ?? "", (x, y) => new { x, teacherMatches = y }).SelectMany(_x => _x.teacherMatches.DefaultIfEmpty(), (l, tchr) => new { l, tchr }).
                GroupBy(grp => new { grp.l.x.yda }, grp => new { yd = grp.l.x.duty, tchr = grp.tchr }).
                Select(grp => new
                {
                    yda = grp.Key.yda,
                    yd = grp.First().yd,
                    tchr = grp.First().tchr
                }).
                Select(a => 
                {
                    var duty = new ClassExportItem
                    {
                        ClassCode = "DUTY " + (a.yda?["Code"]?.Value<string>() ?? "").ToUpper().Trim(),
                        CourseName = a.yda?["Name"]?.Value<string>() ?? "",
                        StartDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(startDate)),
                        EndDate = DateTimeUtils.ToLissDateTime(DateTimeUtils.ToPM(finishDate)),
                        TtStructure = a.yda?["Site"]?.Value<string>() ?? "",
                        DefaultTeacher = a.tchr?["Code"]?.Value<string>() ?? "",
                        Type = "Duty"
                    };

                    return duty;
                })
                .ToList())
            {
                // Each built duty item is copied into dutyItemList so that all of them can be
                // appended after the class items in one step.
                dutyItemList.Add(dutyItem);
            }
            exportItems.AddRange(dutyItemList);

            // The result holds unique class codes first, followed by one "DUTY" item per area that
            // has a duty.
            return exportItems;
        }
    }
}
