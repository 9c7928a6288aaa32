/*
 * Builds student-to-class export rows by matching each student's lessons to class records, then to
 * imported class items whose code equals the class's subject code and suffix joined by a space.
 * The two methods do the same matching, one over a typed timetable model and one over a JSON tree.
 * Each row's dates come from the matched class item, passed through DateTimeUtils.ToAM and ToPM.
 */
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.TD;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class ClassExportBuilder
    {
        public static List<StudentClassExportItem> BuildStudentClassItemList(TimetableDevelopmentData data, List<LissClassImportItem> classItems)
        {
            var studentClassItems = new List<StudentClassExportItem>();

            // Only items that are editable, have valid dates and have a valid code can match;
            // reassigning the parameter leaves the caller's list unchanged.
            classItems = classItems.Where(x => x.Edit && x.ValidDates && x.HasValidCode).ToList();

            // Inner joins drop any lesson without a matching student, class or item. The key is
            // built case- and space-insensitively: subject "ma " and suffix "a" give "MA A", and
            // an empty suffix gives "MA". Duplicate matches yield one row each.
            studentClassItems.AddRange(data.StudentLessons.StudentLesson.Join(data.Students.Student, a => a.StudentID, b => b.StudentID, (a, b) => { return new { a, b }; })
                .Join(data.Classes.Class, a => a.a.ClassCode, c => c.Code, (a, c) => { return new { a, c }; })
                .Join(classItems, a => (a.c.SubjectCode.ToUpper().Trim() + " " + a.c.Suffix.ToUpper().Trim()).Trim(), d => d.ClassCode.ToUpper().Trim(), (a, d) =>
                {
                    return new StudentClassExportItem()
                    {
                        StudentId = a.a.b.Code,
                        ClassCode = d.ClassCode,
                        StartDate = DateTimeUtils.ToAM(d.StartDate).ToLissDateTime(),
                        EndDate = DateTimeUtils.ToPM(d.EndDate).ToLissDateTime()
                    };
                })
                .Where(x => x.ClassCode != string.Empty && x.StudentId != string.Empty)
                .ToList());

            return studentClassItems;
        }
        public static List<StudentClassExportItem> BuildV10StudentClassItemList(JToken data, List<LissClassImportItem> classItems)
        {
            var studentClassItems = new List<StudentClassExportItem>();

            classItems = classItems.Where(x => x.Edit && x.ValidDates && x.HasValidCode).ToList();

            // A missing Students or ClassNames node becomes an empty list, so the result is empty
            // rather than an exception.
            var students = data["Students"]?.ToList()?? new List<JToken>();
            // Pairs each lesson with its student's Code; a missing code becomes "" and the row is
            // removed by the final filter.
            var studentLessons = students.SelectMany(_x => (_x["StudentLessons"]?.ToList() ?? new List<JToken>()).Select(y => new { studentCode = _x["Code"]?.Value<string>() ?? "", y }));
            var classNames = data["ClassNames"]?.ToList() ?? new List<JToken>();

            // Missing ClassCode and Code both become "", so lessons without a class code can join
            // class names without one.
            studentClassItems.AddRange(studentLessons.Join(classNames, a => a.y["ClassCode"]?.Value<string>() ?? "", b => b["Code"]?.Value<string>() ?? "", (a, b) => { return new { a, b }; })
                .Join(classItems, a => (((a.b["SubjectCode"]?.Value<string>() ?? "").ToUpper().Trim()) + " " + ((a.b["Suffix"]?.Value<string>() ?? "").ToUpper().Trim())).Trim(), d => d.ClassCode.ToUpper().Trim(), (a, d) =>
                {
                    return new StudentClassExportItem()
                    {
                        StudentId = a.a.studentCode,
                        ClassCode = d.ClassCode,
                        StartDate = DateTimeUtils.ToAM(d.StartDate).ToLissDateTime(),
                        EndDate = DateTimeUtils.ToPM(d.EndDate).ToLissDateTime()
                    };
                })
                .Where(x => x.ClassCode != string.Empty && x.StudentId != string.Empty)
                .ToList());

            return studentClassItems;
        }
    }
}
