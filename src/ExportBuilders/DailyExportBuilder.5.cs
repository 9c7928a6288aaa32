using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.XMLSerialisation;
using LISSDataManager1V0.XMLSerialisation.DO;
using LISSDataManager1V0.XMLSerialisation.TD;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class DailyExportBuilder
    {
        /// <summary>
        /// Return a list of absence structures corrsponding to the days linked to the TimeTable events, with the 
        /// period defined from the first to last of the timetable periods. ie there will be one structure per day with details
        /// for the whole day per teacher.
        /// </summary>
        public List<AbsenceExportItem> GetExportAbsences(List<CalendarActivityDay> calendarActivities, List<TimetableBaseEvents> ttEvents)
        {
                
            // One item per distinct teacher name and description pair per day, spanning from the
            // first to the last of that group's periods.
            var absenceExportItems = new List<AbsenceExportItem>();
            foreach (DateTime date in GetListDatesFromCalendarActivities(calendarActivities))
            {
                // look for day calendar details in the calendarActivities
                var calendarActivityDay =
                    calendarActivities.FirstOrDefault(x => DelphiDaysToDate(x.Date) == date.Date);

                // Looked up before the calendar check, but only used when the date has a matching
                // calendar day.
                var ttEventsForDate = FindTtEventsForDate(date, ttEvents);
                // Dates with no calendar day produce no items, even if timetable events fall on
                // them.
                if (calendarActivityDay != null)
                {
                    // Grouping on the anonymous type compares Name and Desc by value, so events
                    // that share both collapse into one item.
                    var listTchrTTStructures = ttEventsForDate.GroupBy(p => new { p.Name, p.Desc }).ToList();

                    var listTchrAbsenceStatements = new List<AbsenceExportItem>();
                    listTchrAbsenceStatements.AddRange(
                        listTchrTTStructures.Select(tchrAbsSet => 
                            new AbsenceExportItem
                            {
                                start = BuildPeriodStartDate(date.Date, tchrAbsSet.ToList()),
                                finish = BuildPeriodEndDate(date.Date, tchrAbsSet.ToList()),
                                name = tchrAbsSet.Key.Name,
                                type = "Event",
                                description = tchrAbsSet.Key.Desc
                            }));

                    absenceExportItems.AddRange(listTchrAbsenceStatements);
                }
            }
            return absenceExportItems;
        }
    }
}
