using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Files;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class DailyExportBuilder
    {
        /// <summary>
        /// Builds one day's export: teacher absences first, then calendar activities per teacher,
        /// then calendar activities per teaching group. Returns an empty list when the organiser
        /// has no entry for the day or no timetable is published for it.
        /// </summary>
        public static List<AbsenceExportItem> BuildAbsenceAndActivityItemList(DateTime date, DailyOrganiserFile data)
        {
            var returnData = new List<AbsenceExportItem>();

            // The organiser's Date element holds the day as a day count from 30 December 1899.
            var dateDefine = data.OrganiserData.Dates.Date.FirstOrDefault(x => DelphiDaysToDate(x.SerialDate) == date.Date);

            if (dateDefine == null)
            {
                return returnData;
            }

            // The timetable in force is the latest one published to start on or before this day. A
            // missing match gives default(DateTime), which is what the MinValue check below
            // catches.
            var ttDate = data.PublishTimetableData.Keys.OrderByDescending(x => x).FirstOrDefault(x => x.Date <= date.Date);

            if (ttDate == DateTime.MinValue)
            {
                return returnData;
            }

            if (dateDefine.TeacherAbsences != null && dateDefine.TeacherAbsences.TeacherAbsence.Count > 0)
            {
                // Only absences without an archive error are exported. The join drops any absence
                // whose reason has no reason definition.
                var taData = from ta in dateDefine.TeacherAbsences?.TeacherAbsence.Where(x => x.ArchiveErrorType == "0")
                             join reason in data.OrganiserData.TeacherAbsenceReasons?.TeacherAbsenceReason
                             on ta.TeacherAbsenceReasonID equals reason.TeacherAbsenceReasonID
                             select new { ta, reason };

                // Periods with StartTime "0" are left out. An absence whose PeriodCode names no
                // remaining period adds nothing.
                var groupedPeriod = from p in taData
                             join period in data.PublishTimetableData[ttDate].Periods?.Period.Where(x => x.StartTime != "0")
                             on p.ta.PeriodCode equals period.Code
                             group period by new { p.ta.TeacherCode, AbsReasonCode = p.reason.Code, AbsReasonName = p.reason.Name }
                             into grp
                             select grp;

                // One item per teacher and reason, covering every matched period of that group, so
                // separate absences for one teacher with one reason come out as a single span.
                foreach (var grp in groupedPeriod.ToList())
                {
                    returnData.Add(new AbsenceExportItem
                    {
                        start = BuildPeriodStartDate(date, grp.ToList()),
                        finish = BuildPeriodEndDate(date, grp.ToList()),
                        who = grp.Key.TeacherCode,
                        reasonCode = grp.Key.AbsReasonCode,
                        text = grp.Key.AbsReasonName
                    });
                }
            }

            if (data.OrganiserData.CalendarActivityDays != null && data.OrganiserData.CalendarActivityDays.CalendarActivityDay.Count > 0)
            {
                // Date is a day count that DelphiDaysToDate turns into a date; only the time
                // part is discarded before comparing.
                var calendarActivityDay = data.OrganiserData.CalendarActivityDays?.CalendarActivityDay.Where(x => DelphiDaysToDate(x.Date).Date == date.Date);
                var calendarActivity = data.OrganiserData.CalendarActivities?.CalendarActivity;

                var calendarActivityCalendarActivityDay = from d in calendarActivityDay
                                                          join activity in calendarActivity
                                                              on d.CalendarActivityID equals activity.CalendarActivityID
                                                          select new { d, activity };

                var groupedActivity = from cacad in calendarActivityCalendarActivityDay
                                      join a in data.OrganiserData.CalendarActivityPeriods?.CalendarActivityPeriod
                                          on cacad.d.CalendarActivityDayID equals a.CalendarActivityDayID
                                      join p in data.PublishTimetableData[ttDate].Periods?.Period
                                          on a.PeriodCode equals p.Code
                                      join b in data.OrganiserData.CalendarActivityTeachers?.CalendarActivityTeacher
                                          on cacad.d.CalendarActivityDayID equals b.CalendarActivityDayID
                                      join t in data.PublishTimetableData[ttDate].Teachers?.Teacher
                                          on b.TeacherCode equals t.Code
                                      join c in data.OrganiserData.TeacherAbsenceReasons?.TeacherAbsenceReason
                                          on cacad.activity.AbsenceReasonID equals c.TeacherAbsenceReasonID
                                      group p by new
                                      {
                                          // Both the activity day and its Date are in the key, so
                                          // one teacher with two activities on the same day gets
                                          // two items.
                                          cacad.d.CalendarActivityDayID,
                                          cacad.d.Date,
                                          t.TeacherID,
                                          t.Code,
                                          AbsReasonCode = c.Code,
                                          AbsReasonName = c.Name
                                      }
                                      into grp
                                      select grp;

                foreach (var grp in groupedActivity.ToList())
                {
                    returnData.Add(new AbsenceExportItem
                    {
                        start = BuildPeriodStartDate(DelphiDaysToDate(grp.Key.Date), grp.ToList()),
                        finish = BuildPeriodEndDate(DelphiDaysToDate(grp.Key.Date), grp.ToList()),
                        who = grp.Key.Code,
                        reasonCode = grp.Key.AbsReasonCode,
                        text = grp.Key.AbsReasonName
                    }
                    );
                }
            }

            // This block repeats the day and activity joins to give one item per activity. These
            // items carry no reason code or text.
            if (data.OrganiserData.CalendarActivityDays != null && data.OrganiserData.CalendarActivityDays.CalendarActivityDay.Count > 0)
            {
                var calendarActivityDay = data.OrganiserData.CalendarActivityDays?.CalendarActivityDay.Where(x => DelphiDaysToDate(x.Date).Date == date.Date);
                var calendarActivity = data.OrganiserData.CalendarActivities?.CalendarActivity;

                returnData.AddRange((from cacad in calendarActivityDay
                                            join activity in calendarActivity on cacad.CalendarActivityID equals activity.CalendarActivityID
                                            join a in data.OrganiserData.CalendarActivityPeriods?.CalendarActivityPeriod on cacad.CalendarActivityDayID equals a.CalendarActivityDayID
                                            join p in data.PublishTimetableData[ttDate].Periods?.Period on a.PeriodCode equals p.Code
                                            group p by new { cacad.Date, activity.Code }
                                        into activityPeriods
                                            select new AbsenceExportItem
                                            {
                                                // When several activity days on the same date share
                                                // an activity code, their periods are merged into
                                                // one span.
                                                start = BuildPeriodStartDate(DelphiDaysToDate(activityPeriods.Key.Date), activityPeriods.ToList()),
                                                finish = BuildPeriodEndDate(DelphiDaysToDate(activityPeriods.Key.Date), activityPeriods.ToList()),
                                                who = activityPeriods.Key.Code
                                            }).ToList());
            }

            return returnData;
        }
    }
}
