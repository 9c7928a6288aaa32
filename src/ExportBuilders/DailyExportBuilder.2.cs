using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Files;
using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.XMLSerialisation.DO;
using Period = LISSDataManager1V0.XMLSerialisation.TD.Period;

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

            // Day without a leading zero but month with one, e.g. 5 March 2024 becomes
            // "5/03/2024"; it must match the stored Day text exactly or no date entry is found.
            var dateStr = date.ToString("d/MM/yyyy");

            var dateDefine = data.OrganiserData.Dates.Date.FirstOrDefault(x => x.Day == dateStr);

            if (dateDefine == null)
            {
                return returnData;
            }

            // Keys are ordered so that the earliest timetable on this calendar day is used. A
            // missing match gives default(DateTime), which is what the MinValue check below
            // catches.
            var ttDate = data.PublishTimetableData.Keys.OrderBy(x => x).FirstOrDefault(x => x.Date == date.Date);

            if (ttDate == DateTime.MinValue)
            {
                return returnData;
            }

            if (dateDefine.TeacherAbsences != null && dateDefine.TeacherAbsences.TeacherAbsence.Count > 0)
            {
                // Only absences with TPDId "1" are exported. The join drops any absence whose
                // reason code has no reason definition.
                var taData = from ta in dateDefine.TeacherAbsences?.TeacherAbsence.Where(x => x.@TPDId == "1")
                             join rsnDefine in data.OrganiserData.TeacherAbsenceReasons?.TeacherAbsenceReason
                             on ta.AbsReasonNoCode equals rsnDefine.REFERENCE
                             select new { ta, rsnDefine };

                // When the day has three units only the "AM" period is matched; otherwise periods
                // with StartTime "0" are left out. An absence whose PeriodA names no remaining
                // period adds nothing.
                var groupedPeriod = from p in taData
                             join test in data.PublishTimetableData[ttDate].Periods?.Period.Where(x => x.@UnitsInDay == "3" ? x.@PeriodName == "AM" : x.@StartTime != "0")
                             on p.ta.@PeriodA equals (test.@PeriodName)
                             group test by new { p.ta.@TeacherCode, AbsReasonCode = p.rsnDefine.REFERENCE, AbsReasonName = p.rsnDefine.TITLE }
                             into grp
                             select grp;

                // One item per teacher and reason, covering every matched period of that group, so
                // separate absences for one teacher with one reason come out as a single span.
                foreach (var grp in groupedPeriod.ToList())
                {
                    // Times here are built from the file's StartDate rather than from the
                    // requested date.
                    returnData.Add(new AbsenceExportItem
                    {
                        start = BuildPeriodStartDate(data.StartDate, grp.ToList()),
                        finish = BuildPeriodEndDate(data.StartDate, grp.ToList()),
                        who = grp.Key.@TeacherCode,
                        reasonCode = grp.Key.AbsReasonCode,
                        text = grp.Key.AbsReasonName
                    });
                }
            }

            if (data.OrganiserData.CalendarActivityDays != null && data.OrganiserData.CalendarActivityDays.CalendarActivityDay.Count > 0)
            {
                // CalDate is a day count that DelphiDaysToDate turns into a date; only the time
                // part is discarded before comparing.
                var calendarActivityDay = data.OrganiserData.CalendarActivityDays?.CalendarActivityDay.Where(x => DelphiDaysToDate(x.CalDate).Date == date.Date);
                var calendarActivity = data.OrganiserData.CalendarActivities?.CalendarActivity.Where(x => x.@CalIsDisabled == "0");

                // Disabled activities drop out here because the join is inner.
                var calendarActivityCalendarActivityDay = from d in calendarActivityDay
                                                          join @by in calendarActivity
                                                              on d.@CalOrgId equals @by.@CalOrgId
                                                          select new { d, @by };

                var groupedActivity = from cacad in calendarActivityCalendarActivityDay
                                      join a in data.OrganiserData.CalendarActivityPeriods?.CalendarActivityPeriod
                                          on cacad.d.@CalOrgId equals a.@CalOrgId
                                      join p in data.PublishTimetableData[ttDate].Periods?.Period
                                          on a.@PeriodA equals p.@PeriodName
                                      join b in data.OrganiserData.CalendarActivityTeachers?.CalendarActivityTeacher
                                          on cacad.d.@CalOrgId equals b.@CalOrgId
                                      join t in data.PublishTimetableData[ttDate].Teachers?.Teacher
                                          on b.@TeacherId equals t.@TeacherId
                                      join c in data.OrganiserData.TeacherAbsenceReasons?.TeacherAbsenceReason
                                          on b.@CalActId equals c.REFERENCE
                                      group p by new
                                      {
                                          // Both CalOrgId and CalDate are in the key, so one
                                          // teacher with two activities on the same day gets two
                                          // items.
                                          cacad.d.@CalOrgId,
                                          cacad.d.CalDate,
                                          t.@TeacherId,
                                          t.Name,
                                          AbsReasonCode = c.REFERENCE,
                                          AbsReasonName = c.TITLE
                                      }
                                      into grp
                                      select grp;

                foreach (var grp in groupedActivity.ToList())
                {
                    returnData.Add(new AbsenceExportItem
                    {
                        start = BuildPeriodStartDate(DelphiDaysToDate(grp.Key.CalDate), grp.ToList()),
                        finish = BuildPeriodEndDate(DelphiDaysToDate(grp.Key.CalDate), grp.ToList()),
                        who = grp.Key.Name,
                        reasonCode = grp.Key.AbsReasonCode,
                        text = grp.Key.AbsReasonName
                    }
                    );
                }
            }

            // This block repeats the day and activity filters to give one item per teaching group.
            // These items carry no reason code or text.
            if (data.OrganiserData.CalendarActivityDays != null && data.OrganiserData.CalendarActivityDays.CalendarActivityDay.Count > 0)
            {
                var calendarActivityDay = data.OrganiserData.CalendarActivityDays?.CalendarActivityDay.Where(x => DelphiDaysToDate(x.CalDate).Date == date.Date);
                var calendarActivity = data.OrganiserData.CalendarActivities?.CalendarActivity.Where(x => x.@CalIsDisabled == "0");

                returnData.AddRange((from cacad in calendarActivityDay
                                            join @by in calendarActivity on cacad.@CalOrgId equals @by.@CalOrgId
                                            join a in data.OrganiserData.CalendarActivityPeriods?.CalendarActivityPeriod on cacad.@CalOrgId equals a.@CalOrgId
                                            join p in data.PublishTimetableData[ttDate].Periods?.Period on a.@PeriodA equals p.@PeriodName
                                            group p by new { cacad.@CalDate, @by.@TeachGroupId }
                                        into w
                                            select new AbsenceExportItem
                                            {
                                                // When several activities on the same day share a
                                                // TeachGroupId, their periods are merged into one
                                                // span.
                                                start = BuildPeriodStartDate(DelphiDaysToDate(w.Key.CalDate), w.ToList()),
                                                finish = BuildPeriodEndDate(DelphiDaysToDate(w.Key.CalDate), w.ToList()),
                                                who = w.Key.TeachGroupId
                                            }).ToList());
            }

            return returnData;
        }
    }
}
