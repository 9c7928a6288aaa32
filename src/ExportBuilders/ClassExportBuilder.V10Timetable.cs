/*
 * Flattens a JSON timetable export into TimetableExportItem rows. Each timetable line and each
 * yard duty is joined to its teacher, room, period, day, class name or duty area and session by
 * matching ID strings, then projected and filtered. The lookup sections are read once and shared
 * by both passes, and lesson rows come before yard duty rows in the returned list.
 */
using LISSDataManager1V0.ExportTypes;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class ClassExportBuilder
    {
        public static List<TimetableExportItem> BuildV10TimetableItemList(JToken data, DateTime startDate, DateTime finishDate)
        {
            List<TimetableExportItem> outputList = new List<TimetableExportItem>();

            // Any absent section becomes an empty list, so its lookups yield null and the
            // projected fields fall back to empty strings.
            List<JToken> timetableLines = data["Timetable"]?.ToList() ?? new List<JToken>();

            List<JToken> classNames = data["ClassNames"]?.ToList() ?? new List<JToken>();
            List<JToken> teachers = data["Teachers"]?.ToList() ?? new List<JToken>();

            List<JToken> periods = data["Periods"]?.ToList() ?? new List<JToken>();
            List<JToken> days = data["Days"]?.ToList() ?? new List<JToken>();
            List<JToken> rooms = data["Rooms"]?.ToList() ?? new List<JToken>();

            // Each Select nests the previous anonymous object under a, so a.a.a.a.a.teacher
            // reaches the first lookup. Teacher IDs compare with an empty-string fallback, while
            // the other IDs compare by string cast, where a missing ID on both sides also matches.
            // DayNumber is the 1-based index of the matched day: with Days [Mon, Tue] and a Tue
            // DayID it is "2", and with no match IndexOf gives -1, so "0". RoomId is the
            // zero-based room index. Rows are dropped when the period is blank or when both the
            // subject code and the suffix are blank, since " " trims to empty.
            outputList.AddRange(timetableLines.Select(ttable => new { ttable, teacher = teachers.FirstOrDefault(x => (x?["TeacherID"]?.Value<string>() ?? "") == (ttable?["TeacherID"]?.Value<string>() ?? "")) })
                .Select(a => new { a, room = rooms.FirstOrDefault(_ => (string)_?["RoomID"] == (string)a.ttable?["RoomID"]) })
                .Select(a => new { a, period = periods.FirstOrDefault(_ => (string)_?["PeriodID"] == (string)a.a.ttable?["PeriodID"]) })
                .Select(a => new { a, day = days.FirstOrDefault(_ => (string)_?["DayID"] == (string)a.a.a.ttable?["DayID"]) })
                .Select(a => new { a, className = classNames.FirstOrDefault(_ => (string)_?["ClassNameID"] == (string)a.a.a.a.ttable?["ClassNameID"]) })
                .Select(a => new TimetableExportItem
                {
                    DayNumber = (days.IndexOf(a.a.day) + 1).ToString(),
                    Period = (a.a.a.period?["Code"]?.Value<string>() ?? "").ToUpper().Trim(),
                    ClassCode = (a.className?["SubjectCode"]?.Value<string>() ?? "").ToUpper().Trim() + " " + (a.className?["Suffix"]?.Value<string>() ?? "").ToUpper().Trim(),
                    TeacherId = a.a.a.a.a.teacher?["Code"]?.Value<string>() ?? "",
                    RoomId = rooms.IndexOf(a.a.a.a.room).ToString(),
                    RoomCode = a.a.a.a.room?["Code"]?.Value<string>() ?? string.Empty
                })
                .Where(x => x.ClassCode.Trim() != string.Empty && x.Period != string.Empty && x.DayNumber != string.Empty));

            // Yard duties
            List<JToken> yardDuties = data["YardDuties"]?.ToList() ?? new List<JToken>();
            List<JToken> yardDutyAreas = data["YardDutyAreas"]?.ToList() ?? new List<JToken>();
            List<JToken> yardDutySessions = data["YardDutySessions"]?.ToList() ?? new List<JToken>();
            // Yard duty rows take Period from the session code rather than the period record, and
            // ClassCode is "DUTY " plus the area code. Unlike lesson rows, they need a non-empty
            // teacher code and leave the room fields unset.
            outputList.AddRange(yardDuties.Select(yardduty => new { yardduty, teacher = teachers.FirstOrDefault(x => (x?["TeacherID"]?.Value<string>() ?? "") == (yardduty?["TeacherID"]?.Value<string>() ?? "")) })
                .Select(a => new { a, yarddutyarea = yardDutyAreas.FirstOrDefault(_ => (string)_?["YardDutyAreaID"] == (string)a.yardduty?["YardDutyAreaID"]) })
                .Select(a => new { a, yarddutysession = yardDutySessions.FirstOrDefault(_ => (string)_?["YardDutySessionID"] == (string)a.a.yardduty?["YardDutySessionID"]) })
                .Select(a => new { a, period = periods.FirstOrDefault(_ => (string)_?["PeriodID"] == (string)a.a.a.yardduty?["PeriodID"]) })
                .Select(a => new { a, day = days.FirstOrDefault(_ => (string)_?["DayID"] == (string)a.a.a.a.yardduty?["DayID"]) })
                .Select(a => new TimetableExportItem
                {
                    DayNumber = (days.IndexOf(a.day) + 1).ToString(),
                    Period = (a.a.a.yarddutysession?["Code"]?.Value<string>() ?? "").ToUpper().Trim(),
                    ClassCode = "DUTY " + (a.a.a.a.yarddutyarea?["Code"]?.Value<string>() ?? "").ToUpper().Trim(),
                    TeacherId = a.a.a.a.a.teacher?["Code"]?.Value<string>() ?? ""
                })
                .Where(x => x.ClassCode != string.Empty && x.TeacherId != string.Empty && x.Period != string.Empty && x.DayNumber != string.Empty));

            return outputList;
        }
    }
}
