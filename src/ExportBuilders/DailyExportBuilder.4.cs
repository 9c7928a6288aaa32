using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.DO;
using LISSDataManager1V0.XMLSerialisation.TD;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class DailyExportBuilder
    {
        /// <summary>
        /// Builds absence, calendar activity, cover and room-change sets for a single date. It
        /// indexes PublishTimetableData by both the date and the latest timetable start date, and a
        /// missing key in either lookup throws KeyNotFoundException.
        /// </summary>
        public void GetExportData(DailyOrganiserFile data, DateTime date,
            List<Class> classList, ExportErrorReporter reporter)
        {
            //***********************************************************
            //***            Build the absence data                   ***
            //***********************************************************
            var dataAbsenceList = data.DailyOrganiser.TeacherAbsenceData.TeacherAbsences.TeacherAbsence
                .Where(x => x.ArchiveErrorType == "0")
                .Join(data.DailyOrganiser.TeacherAbsenceData.TeacherAbsenceReasons.TeacherAbsenceReason,
                    tchrAbs => tchrAbs.TeacherAbsenceReasonID,
                    absReason => absReason.TeacherAbsenceReasonID, (tchrAbs, absReason) => new { tchrAbs, absReason })
                .Where(x => x.tchrAbs.StartDate == date)
                .Join(data.PublishTimetableData[date].Periods.Period
                        .Where(x => x.StartTime != string.Empty && x.FinishTime != string.Empty),
                    a => a.tchrAbs.StartTimeframeOrderNo,
                    prd => prd.PeriodID, (a, prd) => new { a, prd })
                .GroupBy(x => new
                {
                    x.a.tchrAbs.TeacherCode,
                    x.a.absReason.Code,
                    x.a.absReason.Name
                }, x => x.prd).ToList();

            //***********************************************************
            //***            Build the calendar activities            ***//
            //***********************************************************
            var dataActsList = data.DailyOrganiser.CalendarActivities.CalendarActivityDays.CalendarActivityDay
                .Join(data.DailyOrganiser.CalendarActivities.CalendarActivity
                        .Where(x => x.ActivityType == "1"),      // get school calendar activities only
                    dayact => dayact.CalendarActivityID, act => act.CalendarActivityID, (dayact, act) => new { dayact, act })
                .Join(data.DailyOrganiser.CalendarActivities.CalendarActivityPeriods.CalendarActivityPeriod,
                    a => a.dayact.CalendarActivityDayID, actprd => actprd.CalendarActivityDayID, (a, actprd) => new { a, actprd })
                .Join(data.PublishTimetableData[date].PeriodsFiltered, a => a.actprd.PeriodCode,
                    prd => prd.Code, (a, prd) => new { a, prd })
                .GroupBy(x => new
                {
                    x.a.a.act.Code,
                    x.a.a.act.Name
                }, x => x.prd).ToList();

            // A row exists only for each activity day, period, teacher and absence reason that all
            // match, and any missing link drops the row. The grouping then collects the periods
            // each teacher is away for one activity and one reason.
            var dataTeachersActList = data.DailyOrganiser.CalendarActivities.CalendarActivityDays.CalendarActivityDay
                .Join(data.DailyOrganiser.CalendarActivities.CalendarActivity
                        .Where(x => x.AbsenceReasonID != null),      // get calendar activities with an absence reason
                    dayact => dayact.CalendarActivityID, act => act.CalendarActivityID, (dayact, act) => new { dayact, act })
                .Join(data.DailyOrganiser.CalendarActivities.CalendarActivityPeriods.CalendarActivityPeriod,
                    a => a.dayact.CalendarActivityDayID, actprd => actprd.CalendarActivityDayID, (a, actprd) => new { a, actprd })
                .Join(data.PublishTimetableData[date].PeriodsFiltered, a => a.actprd.PeriodCode,
                    prd => prd.Code, (a, prd) => new { a, prd })
                .Join(data.DailyOrganiser.CalendarActivities.CalendarActivityTeachers.CalendarActivityTeacher,
                    a => a.a.a.dayact.CalendarActivityDayID, acttch => acttch.CalendarActivityDayID, (a, acttch) => new { a, acttch })
                .Join(data.PublishTimetableData[date].TeachersFiltered, a => a.acttch.TeacherCode, tch => tch.Code, (a, tch) => new { a, tch })
                .Join(data.DailyOrganiser.TeacherAbsenceData.TeacherAbsenceReasons.TeacherAbsenceReason, a => a.a.a.a.a.act.AbsenceReasonID, absReason => absReason.TeacherAbsenceReasonID, (a, absReason) => new { a, absReason })
                .GroupBy(x => new
                {
                    ActivityCode = x.a.a.a.a.a.act.Code,
                    ActivityName = x.a.a.a.a.a.act.Name,
                    x.a.a.a.a.a.dayact.Date,
                    AbsenceReasonCode = x.absReason.Code,
                    AbsenceReasonName = x.absReason.Name,
                    TeacherCode = x.a.tch.Code
                }, x => x.a.a.a.prd).ToList();

            //***********************************************************
            //***            Build the period replacements            ***//
            //***********************************************************
            var dateData = data.DailyOrganiser.Dates.Date.FirstOrDefault(x =>
            {
                // The initial value is overwritten by each TryParse call, so DateTime.Now is never
                // compared against the date.
                var parsedDate = DateTime.Now;
                // Parsing with the current culture is tried first. Only if that fails is en-US
                // tried, so a string that parses under both cultures takes the current-culture
                // meaning.
                if (DateTime.TryParse(x.DateString, out parsedDate))
                {
                    // The comparison includes the time of day, so it matches only when the parsed
                    // value and the date carry the same time, usually midnight.
                    return parsedDate == date;
                }
                return DateTime.TryParse(x.DateString, CultureInfo.CreateSpecificCulture("en-US"), DateTimeStyles.None, out parsedDate)
                       && parsedDate == date;
            });

            var currentStartDate = DateTime.Today;

            // The lookup below takes the latest published timetable key that is on or before the
            // export date. When none exists, LastOrDefault returns default(DateTime), and the
            // indexing of PublishTimetableData with that key further down then throws.
            if (data.PublishTimetableData.Count > 0)
            {
                // Ordering the keys ascending makes LastOrDefault the greatest qualifying date.
                // The second condition, !(x > date), repeats x <= date and does not narrow the
                // result.
                currentStartDate = data.PublishTimetableData.Keys.OrderBy(x => x)
                    .LastOrDefault(x => x <= date && !(x > date));   // include PublishMemoData here if Memo dataset is also to be used.
            }

            // Each replacement takes its roll class, teacher and period from the timetable in
            // effect on currentStartDate, not from the export date. A lookup that finds nothing is
            // turned into an empty string rather than dropping the item.
            var dataReplacementList = data.DailyOrganiser.TimetableReplanningData.PeriodReplacements.PeriodReplacement.Select(rep => new
                {
                    rep,
                    rollClass = data.PublishTimetableData[currentStartDate].RollClasses.RollClass
                        .FirstOrDefault(x => x.Code == rep.RollClassCode)
                })
                .Select(a => new { a, teacher = data.PublishTimetableData[currentStartDate].Teachers.Teacher
                    .FirstOrDefault(x => x.Code == a.rep.TeacherCode) })
                .Select(a => new { a, day = data.PublishTimetableData[currentStartDate].Days.Day
                    .FirstOrDefault(x => x.Code == dateData.Day) })
                .Select(a => new { a, period = data.PublishTimetableData[currentStartDate].Periods.Period.
                    FirstOrDefault(x => x.Code == a.a.a.rep.PeriodCode) })
                .Select(x => new ReplacementExportItem  //v1.21
                    {
                        Date = date.ToLissDateTime(),                    
                        Period = x.a.a.a.rep.PeriodCode,
                        ClassCode = x.a.a.a.rollClass != null ? $"{x.a.a.a.rollClass?.SubjectCode} {x.a.a.a.rollClass?.Suffix}" : "", 
                        ClassName = x.a.a.a.rollClass != null ? x.a.a.a.rollClass?.Name : "",
                        TeacherIds = BuildReplacementTeacherType(x.a.a.a.rep),
                        Replacing = BuildReferenceTeacherType(x.a.a.a.rep),                      //L2096-V0.9
                        CoverType = BuildReplacementCoverType(x.a.a.a.rep),
                        WorkInstructions = x.a.a.a.rep.Notes,
                        PeriodGuid = x.period != null ? x.period.PeriodID : "", 
                        RollClassGuid = x.a.a.a.rollClass != null ? x.a.a.a.rollClass.RollClassID : "", 
                        TeacherGuid = x.a.a.teacher != null ? x.a.a.teacher.TeacherID : "" //new fields 
                    })
                .ToList();

            //***********************************************************
            //***            Build the period yard dutys              ***//
            //***********************************************************
            var dataPeriodDutyReplacements = new List<ReplacementExportItem>();          //v1.21
            // Only unarchived duties are used (ArchiveErrorType "0"). The inner join on period
            // drops any duty whose timeframe does not resolve to a period ID in the current
            // timetable. int.Parse throws on a non-numeric TimeframeOrderNo.
            if (data.DailyOrganiser.TimetableReplanningData.PeriodYardDutyReplacements.YardDutyReplacement.Count > 0)
            {
                // A duty whose session lookup fails gives a null area key, and the area join then
                // removes it. Because of this, a.a.ydSess.Code below is only read when the session
                // is non-null.
                dataPeriodDutyReplacements = data.DailyOrganiser.TimetableReplanningData.PeriodYardDutyReplacements
                    .YardDutyReplacement.Where(rep => rep.ArchiveErrorType == "0")  // v10.0.4 error type added
                    .Join(data.PublishTimetableData[currentStartDate].Periods.Period,
                        rep => data.PeriodIdFromTimeframeOrderNo(int.Parse(rep.TimeframeOrderNo)),
                        prd => prd.PeriodID, (rep, period) => new { rep, period })
                    .Select(a => new
                    {
                        a,
                        ydSess = data.PublishTimetableData[currentStartDate].YardDutySessions.YardDutySession.FirstOrDefault(x =>
                            x.YardDutySessionID == a.period.PeriodID)
                    })
                    .Select(a => new
                    {
                        a,
                        teacher = data.PublishTimetableData[currentStartDate].Teachers.Teacher.FirstOrDefault(
                            x => x.Code == a.a.rep.TeacherCode)
                    })
                    .Join(data.PublishTimetableData[currentStartDate].YardDutyAreas.YardDutyArea,
                        a => a.a.ydSess?.YardDutyAreaID, yda => yda.YardDutyAreaID,
                        (a, yda) => new ReplacementExportItem  //v1.21
                    {
                        Date = date.ToLissDateTime(),                   //v1.21
                        Period = a.a.ydSess.Code,
                        ClassCode = $"DUTY {yda.Code}",
                        ClassName = yda.Name,
                        Type = "duty",
                        TeacherIds = BuildYardDutyReplacementTeacherType(a.a.a.rep),
                        Replacing = BuildYardDutyReferenceTeacherType(a.a.a.rep),                       //L2096-V0.9
                        CoverType = BuildYardDutyReplacementCoverType(a.a.a.rep),
                        WorkInstructions = a.a.a.rep.Notes
                    })
                    .Where(x => x.Period != string.Empty)
                    .ToList();
            }

            //***********************************************************//
            //***        Build the subject class room changes         ***//  v1.21 updated
            //***********************************************************
            var roomChangeList = new List<ReplacementExportItem>();
            // Classes are looked up in the supplied classList by ClassID. An edit whose class is
            // not found still produces an item, with an empty ClassCode and a null ClassName.
            if (data.DailyOrganiser.TimetableReplanningData.RoomEdits.RoomEdit.Count > 0)
            {
                var list = data.DailyOrganiser.TimetableReplanningData.RoomEdits.RoomEdit
                .Select(rep => new { rep, clss = classList.FirstOrDefault(x => x.ClassID == rep.ClassId)});

                foreach ( var a in list )
                { 
                    roomChangeList.Add( new ReplacementExportItem   //v1.21
                                  {
                                        Date = date.ToLissDateTime(), 
                                        Period = a.rep.PeriodCode,
                                        ClassCode = a.clss != null ? $"{a.clss?.SubjectCode} {a.clss?.Suffix}" : "",
                                        ClassName = a.clss?.Name,
                                        Type = "", 
                                        Rooms = a.rep.ReplacementRoomCode
                                  });
                }
            }

            // Room replacements are built in the same way as room edits, so both lists produce
            // items of the same shape.
            var roomReplacementList = new List<ReplacementExportItem>();
            if (data.DailyOrganiser.TimetableReplanningData.RoomReplacements.RoomReplacement.Count > 0)
            {
                var list = data.DailyOrganiser.TimetableReplanningData.RoomReplacements.RoomReplacement
                    .Select(rep => new { rep, clss = classList.FirstOrDefault(x => x.ClassID == rep.ClassId) });

                foreach (var a in list)
                {
                    roomReplacementList.Add(new ReplacementExportItem   //v1.21
                                 {
                                    Date = date.ToLissDateTime(), 
                                    Period = a.rep.PeriodCode,
                                    ClassCode = a.clss != null ? $"{a.clss?.SubjectCode} {a.clss?.Suffix}" : "",
                                    ClassName = a.clss?.Name,
                                    Type = "",
                                    Rooms = a.rep.ReplacementRoomCode
                                 });
                }
            }

            //***********************************************************
            //***        Join the room changes and replacements       ***//L2087-V0.9
            //***        lists. Remove duplicate room changes when    ***//
            //***        replacement exists for same period on same   ***//
            //***        class on same day.                           ***//
            //***********************************************************
            if (roomChangeList.Count > 0)
            {
                // Replacements are appended after the edits, so when both exist, edits for a
                // period come first. Both branches append the same list, and no entries are
                // removed.
                if (roomReplacementList.Count > 0)
                {
                    roomChangeList.AddRange(roomReplacementList);
                }
            }
            else
            {
                if (roomReplacementList.Count > 0)
                {
                    roomChangeList.AddRange(roomReplacementList);
                }
            }
        }

        /// <summary>
        /// Detect submitted replacement on an existing replacement cover over abesent period
        /// </summary>
        /// <param name="a"></param>
        /// <returns></returns>
        private static bool AddCoverToCoverIndicator(Request a)                                // v10.1.2.42
        {
            // Only the cover value of the last period is kept, because each period overwrites s. A
            // last period with an unlisted cover value leaves s unchanged from the previous period
            // rather than resetting it.
            var s = string.Empty;

            foreach (var rp in a.Periods)
            {
                switch (rp.Cover)
                {
                    case ReplanningKeys.ClickClassMessagingYesCovering:
                        s = "xx";
                        break;
                    // Both ordinary cover and no-session cover map to "cc", so the result cannot
                    // tell them apart.
                    case ReplanningKeys.ClassCoverTypeCover:
                        s = "cc";
                        break;
                    case ReplanningKeys.ClassCoverTypeNoSessionCover:
                        s = "cc";
                        break;
                    case ReplanningKeys.ClassCoverTypeDisregard:
                        s = "cd";
                        break;
                    case ReplanningKeys.ClassCoverTypeYardDuty:
                        s = "cy";
                        break;
                    default:
                        break;
                };
            }
            // Returns true when any recognised cover value was seen among the periods. It returns
            // false for an empty Periods collection or when no period matched a listed key.
            return (s == "xx" || s == "cc" || s == "cd" || s == "cy");
        }
    }
}
