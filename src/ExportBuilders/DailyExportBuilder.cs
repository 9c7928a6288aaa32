/*
 * Builds the list of export items for one day's timetable changes from a daily organiser file. It
 * covers period replacements, yard duty replacements, room edits, room replacements, class
 * cancellations and yard duty cancellations. It finds the organiser's entry for the date and picks
 * the published timetable in force on that date. It then resolves the codes in each change against
 * that timetable through LINQ joins and lookups. Replacement kinds are shaped by ItemSelectorUtils
 * builders, while cancellations are built in place with isCancelled set to "1". Items with an
 * empty class code are dropped at the end, and any exception is logged and gives null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.TD;


namespace LISSDataManager1V0.ExportBuilders
{
    public partial class DailyExportBuilder
    {
        /// <summary>
        /// Returns an empty list when the organiser has no entry for the date or no published
        /// timetable starts on or before it, and null when anything throws.
        /// </summary>
        public static List<ReplacementExportItem> BuildReplacementAndCancelItemList(DateTime date, DailyOrganiserFile data)
        {
            // The queries below are lazy and run only when AddRange or FirstOrDefault enumerates
            // them, so errors inside the joins also land in this catch.
            try
            {
                // Items are appended in a fixed order: period replacements, yard duty
                // replacements, room edits, room replacements, class cancellations, then yard duty
                // cancellations. The returned list keeps that order.
                var dailyExport = new List<ReplacementExportItem>();

                // The organiser's Date element holds the day as a day count from 30 December 1899.
                var dateData = data.OrganiserData.Dates.Date.FirstOrDefault(x => DelphiDaysToDate(x.SerialDate) == date.Date);
                // A day with no organiser entry is not a failure, so an empty list is returned
                // rather than null.
                if (dateData == null) return dailyExport;

                // Sorting start dates newest first lets the next step take the first one not after
                // the date, which is the timetable in force on that day.
                var allStartDates =
                    from startDate in data.PublishTimetableData.Keys
                    orderby startDate descending
                    select startDate;

                // With start dates ten and forty days before the date, the descending order is
                // ten, forty, and the first one not after the date is ten days before. This uses
                // the full DateTime, time included, unlike the date.Date match above. If no start
                // date qualifies, the result is default(DateTime).
                var currentStartDate = allStartDates.FirstOrDefault(x => x <= date);

                // A default(DateTime) start date is not a key unless the dictionary holds that
                // value, so no timetable leaves the list empty.
                if (data.PublishTimetableData.ContainsKey(currentStartDate))
                {
                    var latestTimetable = data.PublishTimetableData[currentStartDate];

                    // Inner joins on roll class, reference teacher, period and its day drop any
                    // replacement that has no match in this timetable, and so does a class code
                    // the timetable lacks. A key matching several rows yields one item per
                    // combination.
                    if (dateData.PeriodReplacements != null && dateData.PeriodReplacements.PeriodReplacement.Count > 0)
                    {
                        // Overridden Timetable Entries (Period Replacements)...
                        var allPeriodReplacements =
                            from cancellation in dateData.PeriodReplacements?.PeriodReplacement
                            join rollClass in latestTimetable.RollClasses.RollClass on cancellation.RollClassCode equals rollClass.Code
                            join teacher in latestTimetable.Teachers.Teacher on cancellation.ReferenceTeacherCode equals teacher.Code
                            join period in latestTimetable.Periods.Period on cancellation.PeriodCode equals period.Code
                            join day in latestTimetable.Days.Day on period.DayID equals day.DayID
                            join classRow in latestTimetable.Classes.Class on cancellation.ClassCode equals classRow.Code into matchingClasses
                            from clss in matchingClasses.DefaultIfEmpty()
                            join timetable in latestTimetable.Timetables.Timetable on
                                new { ClassID = clss?.ClassID, rollClass.RollClassID, period.PeriodID }
                                equals
                                new { timetable.ClassID, timetable.RollClassID, timetable.PeriodID } into assoctimetable
                            from a in assoctimetable.DefaultIfEmpty()
                            where clss != null
                            select new { date, cancellation, rollClass, day, period, clss};

                        // The timetable group join adds no field to the row. Each timetable entry
                        // matching the class, roll class and period repeats the row, and a row
                        // with no match is still kept once.
                        var periodReplacements = allPeriodReplacements.Select(ItemSelectorUtils.BuildReplacementExportObject);
                        // Enumerating the query here is where the joins actually run.
                        dailyExport.AddRange(periodReplacements);
                    }

                    // Only yard duty replacements with a TimeframeOrderNo are used. Each is
                    // matched to its period and then to the session with that period, Precedes and
                    // SessionNo. It is then matched to the reference teacher, that teacher's duty
                    // in the session, and the duty's area. A replacement failing any of these
                    // joins is dropped.
                    if (dateData.YardDutyReplacements != null && dateData.YardDutyReplacements.YardDutyReplacement.Count > 0)
                    {
                        // Overridden Yard Duty Entries...
                        var yardDutyCancellations =
                            from yardDutyReplacement in dateData.YardDutyReplacements?.YardDutyReplacement.Where(x => x.TimeframeOrderNo != null)
                            join period in data.PublishTimetableData[currentStartDate].Periods.Period on yardDutyReplacement.PeriodCode equals period.Code
                            join ydSess in data.PublishTimetableData[currentStartDate].YardDutySessions.YardDutySession
                                on new { period.PeriodID, yardDutyReplacement.Precedes, yardDutyReplacement.SessionNo }
                                equals new { ydSess.PeriodID, ydSess.Precedes, ydSess.SessionNo }
                            join teacher in data.PublishTimetableData[currentStartDate].Teachers.Teacher
                                on yardDutyReplacement.ReferenceTeacherCode equals teacher.Code
                            join yd in data.PublishTimetableData[currentStartDate].YardDuties.YardDuty
                                on new { ydSess.YardDutySessionID, teacher.TeacherID }
                                equals new { yd.YardDutySessionID, yd.TeacherID }
                            join yda in data.PublishTimetableData[currentStartDate].YardDutyAreas.YardDutyArea on yd.YardDutyAreaID equals yda.YardDutyAreaID
                            select new {date, yardDutyReplacement, period, yardDutyDay = ydSess, teacher, yardDutyArea = yda};
                        // Each row passes the matched session to the builder as yardDutyDay and
                        // the area as yardDutyArea.
                        var yardDutyReplacements = yardDutyCancellations.Select(ItemSelectorUtils.BuildYardDutyReplacementExportObject);
                        dailyExport.AddRange(yardDutyReplacements);
                    }

                    // Room edits without a class code are skipped. The class is looked up by code
                    // with FirstOrDefault, so an unknown code still reaches the builder with clss
                    // null, unlike the inner joins for period replacements.
                    if (dateData.RoomEdits != null && dateData.RoomEdits.RoomEdit.Count > 0)
                    {
                        // Overridden Room Entries (Room Edits)...
                        var allSpecialClasses =
                            from rep in dateData.RoomEdits?.RoomEdit.Where(x => !string.IsNullOrWhiteSpace(x.ClassCode))
                            let clss = latestTimetable.Classes.Class.FirstOrDefault(cls => cls.Code == rep.ClassCode)
                            select new {date, rep, clss};
                        // The rows carry date, rep and clss rather than the period replacement
                        // shape, but go through the same builder name.
                        var specialClasses = allSpecialClasses.Select(ItemSelectorUtils.BuildReplacementExportObject);
                        dailyExport.AddRange(specialClasses);
                    }

                    // This branch mirrors the room edit branch: blank class codes are skipped, and
                    // an unknown class code gives a null clss.
                    if (dateData.RoomReplacements != null && dateData.RoomReplacements.RoomReplacement.Count > 0)
                    {
                        // Overridden Room Entries (RoomReplacements)...
                        var allRoomReplacements =
                            from rep in dateData.RoomReplacements?.RoomReplacement.Where(x => !string.IsNullOrWhiteSpace(x.ClassCode))
                            let clss = latestTimetable.Classes.Class.FirstOrDefault(cls => cls.Code == rep.ClassCode)
                            select new {date, rep, clss};
                        var roomReplacements =
                            allRoomReplacements.Where(a => !string.IsNullOrEmpty(a.rep.ClassCode)).Select(ItemSelectorUtils.BuildReplacementExportObject);
                        dailyExport.AddRange(roomReplacements);
                    }

                    // Cancellations are not passed to a builder. Each one resolves its period,
                    // teacher and class here and adds at most one item.
                    if (dateData.ClassCancellations != null && dateData.ClassCancellations.ClassCancellation.Count > 0)
                    {
                        // Class Cancellations...
                        foreach (var cancel in dateData.ClassCancellations.ClassCancellation)
                        {
                            // The cancelled period comes from the cancellation's timeframe, and
                            // the cancelled class is the one its teacher has in that period.
                            var cancelledPeriod = latestTimetable.Periods.Period.FirstOrDefault(p => p.PeriodID == data.PeriodIdFromTimeframeOrderNo(int.Parse(cancel.TimeframeOrderNo)));
                            // A TimeframeOrderNo that int.Parse cannot read throws, so the whole
                            // method returns null rather than skipping that cancellation.
                            var cancelTeacher = latestTimetable.Teachers.Teacher.FirstOrDefault(t => t.Code == cancel.TeacherCode);

                            // Joins class groups to courses, roll classes and classes, then the
                            // timetable entry on class and roll class. The teacher comes from the
                            // timetable entry.
                            var allClassData =
                            from classGroup in latestTimetable.ClassGroups.ClassGroup
                            join course in latestTimetable.Courses.Course on classGroup.ClassGroupID equals course.ClassGroupID
                            join rollclass in latestTimetable.RollClasses.RollClass on classGroup.RollClassID equals rollclass.RollClassID
                            join classobj in latestTimetable.Classes.Class on course.ClassID equals classobj.ClassID
                            join timetableRow in latestTimetable.Timetables.Timetable on new { course.ClassID, rollclass.RollClassID } equals new { timetableRow.ClassID, timetableRow.RollClassID } into timetableRows
                            from timetableEntry in timetableRows.DefaultIfEmpty()
                            where timetableEntry != null && timetableEntry.PeriodID == cancelledPeriod?.PeriodID && timetableEntry.TeacherID == cancelTeacher?.TeacherID
                            select
                                new
                                {
                                    // The class code is subject code, a space and suffix, so "MAT"
                                    // and "A" give "MAT A". A null part becomes an empty string,
                                    // so both null gives " ", which the final empty-string filter
                                    // keeps.
                                    ClassCode = classobj?.SubjectCode + " " + classobj?.Suffix,
                                    ClassName = classobj.Name,
                                    TeacherIds = timetableEntry != null ? timetableEntry.TeacherID : course.TeacherID,
                                    Rooms = course.RoomID
                                };
                            // Only the first matching class group is used, in the order the class
                            // groups are enumerated; later matches are ignored.
                            var classData = allClassData.FirstOrDefault();

                            // An unknown reason leaves the description null. Unlike a missing
                            // period or class, it does not skip the item.
                            var cancelReason = data.OrganiserData.CancelReasons.CancelReason.FirstOrDefault(x => x.CancelReasonID == cancel.CancellationReasonID);

                            // The reason is looked up before this check, but a cancellation
                            // without a period or class match adds nothing.
                            if (cancelledPeriod == null || classData == null)
                                continue;

                            // The class row holds teacher and room IDs; their codes are exported.
                            var teacher = latestTimetable.Teachers.Teacher.FirstOrDefault(x => classData.TeacherIds != null && x.TeacherID == classData.TeacherIds);
                            // A course RoomID with no room row leaves Rooms null on the item.
                            var room = latestTimetable.Rooms.Room.FirstOrDefault(x => x.RoomID == classData.Rooms);
                            // Type is left unset here, whereas yard duty cancellations set it to
                            // "duty".
                            dailyExport.Add(new ReplacementExportItem
                            {
                                Date = date.ToLissDateTime(),
                                Period = cancelledPeriod.Code,
                                ClassCode = classData.ClassCode,
                                ClassName = classData.ClassName,
                                TeacherIds = teacher?.Code,
                                Rooms = room?.Code,
                                isCancelled = "1",
                                description = cancelReason?.Name
                            });
                        }
                    }

                    // Only yard duty cancellations whose ArchiveErrorType is the string "0" are
                    // exported.
                    if (dateData.YardDutyCancellations != null && dateData.YardDutyCancellations.YardDutyCancellation.Count > 0)
                    {
                        // YardDuty Cancellations...
                        foreach (var cancel in dateData.YardDutyCancellations.YardDutyCancellation.Where(x => x.ArchiveErrorType == "0"))
                        {
                            // The session is matched on its period, Precedes and SessionNo, and the
                            // area on its code. Only the first such duty is used.
                            var period = latestTimetable.Periods.Period.FirstOrDefault(p => p.Code == cancel.PeriodCode);
                            // The query and the session lookup below share this predicate, so the
                            // duty found and the session code exported come from the same session
                            // match.
                            Func<YardDutySession, bool> inSession = s => s.PeriodID == period?.PeriodID && s.Precedes == cancel.Precedes && s.SessionNo == cancel.SessionNo;
                            var allYardDutyData =
                                from yardDuty in latestTimetable.YardDuties.YardDuty
                                join ydSess in latestTimetable.YardDutySessions.YardDutySession on yardDuty.YardDutySessionID equals ydSess.YardDutySessionID
                                join yardDutyArea in latestTimetable.YardDutyAreas.YardDutyArea on yardDuty.YardDutyAreaID equals yardDutyArea.YardDutyAreaID
                                where inSession(ydSess) && yardDutyArea.Code == cancel.YardDutyCode
                                select
                                    new
                                    {
                                        // The code is "DUTY " plus the area code, so area "N1"
                                        // gives "DUTY N1". It is never empty, so the final filter
                                        // keeps it.
                                        ClassCode = "DUTY " + yardDutyArea.Code,
                                        ClassName = yardDutyArea.Name,
                                        TeacherIds = yardDuty.TeacherID
                                    };
                            // Only the first duty for that session and area is used, even if
                            // several teachers share it.
                            var yardDutyData = allYardDutyData.FirstOrDefault();

                            // The period must resolve even when the session code ends up used
                            // instead. If it does not resolve, the cancellation is skipped.
                            var cancelReason = data.OrganiserData.CancelReasons.CancelReason.FirstOrDefault(x => x.CancelReasonID == cancel.CancelReasonID);

                            // A cancellation whose area has no duty in the matched session is
                            // skipped as well.
                            if (period == null || yardDutyData == null)
                                continue;

                            // The session's own code is preferred as the period. If the session
                            // has a blank code or is not found, the period code is used instead.
                            var dutySession = latestTimetable.YardDutySessions.YardDutySession.FirstOrDefault(inSession);
                            // The exported teacher comes from the cancellation's own teacher code,
                            // not from the TeacherID on the matched duty.
                            var teacher = latestTimetable.Teachers.Teacher.FirstOrDefault(x => x.Code == cancel.TeacherCode);
                            // No room is set on yard duty items.
                            dailyExport.Add(new ReplacementExportItem
                            {
                                Date = date.ToLissDateTime(),
                                Period = dutySession != null && !string.IsNullOrWhiteSpace(dutySession.Code) ? dutySession.Code : period.Code,
                                ClassCode = yardDutyData.ClassCode,
                                ClassName = yardDutyData.ClassName,
                                Type = "duty",
                                TeacherIds = teacher?.Code,
                                isCancelled = "1",
                                description = cancelReason?.Name
                            });
                        }
                    }
                }

                // Only class codes exactly equal to "" are removed; null or whitespace-only codes
                // stay in the list.
                return dailyExport.Where(x => x.ClassCode != "").ToList();
            }
            catch (Exception e)
            {
                // Any exception is logged and gives null rather than a partial list, so callers
                // must tell null (failure) apart from an empty list (no changes for the day).
                Logger.LogException(e, "");
                return null;
            }
        }
    }
}
