using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.XMLSerialisation.TD;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class ClassExportBuilder
    {
        /// <summary>
        /// Returns a new list, never null: timetable rows first, then supervision rows.
        /// </summary>
        public static List<TimetableExportItem> BuildTimetableItemList(TimetableDevelopmentData data, DateTime startDate, DateTime finishDate)
        {
            List<TimetableExportItem> timetableItems = new List<TimetableExportItem>();

            if (data != null && data.Timetables != null)
            {
                timetableItems = (from x in data.Timetables.Timetable
                    let teacher = data.Teachers.Teacher.FirstOrDefault(t => t.TeacherID == x.TeacherID)
                    let room = data.Rooms.Room.FirstOrDefault(r => r.RoomID == x.RoomID)
                    let period = data.Periods.Period.FirstOrDefault(p => p.PeriodID == x.PeriodID)
                    let day = data.Days.Day.FirstOrDefault(d => d.DayID == period?.DayID)
                    let timetabledClass = data.Classes.Class.FirstOrDefault(c => c.ClassID == x.ClassID)
                    select new TimetableExportItem
                    {
                        // Rows are built before filtering, so the where clause tests the exported
                        // values rather than the source entry. The day number is the 1-based
                        // position of the period's day in Days. An entry whose class, period or
                        // day is not found is dropped; a missing teacher or room is left empty.
                        ClassCode = timetabledClass?.Code ?? "",
                        TeacherId = teacher?.TeacherID ?? "",
                        RoomId = room?.RoomID ?? "",
                        DayNumber = day == null ? "" : (data.Days.Day.IndexOf(day) + 1).ToString(),
                        Period = period?.PeriodID ?? ""
                    } into e
                    where e.ClassCode.Trim() != String.Empty && e.Period != String.Empty && e.DayNumber != String.Empty
                    select e).ToList();
            }

            // Missing or empty duty areas or duties still return whatever timetable rows were
            // built, or an empty list when data is null.
            if (data == null ||
                data.YardDutyAreas == null || data.YardDutyAreas.YardDutyArea.Count == 0 ||
                data.YardDuties == null || data.YardDuties.YardDuty.Count == 0)
            {
                return timetableItems;
            }

            // Supervision rows reuse the timetable row shape: RoomId carries the session Id and
            // ClassCode carries the area Id.
            timetableItems.AddRange((from x in data.YardDuties.YardDuty
                let teacher = data.Teachers.Teacher.FirstOrDefault(t => t.TeacherID == x.TeacherID)
                let area = data.YardDutyAreas.YardDutyArea.FirstOrDefault(a => a.YardDutyAreaID == x.YardDutyAreaID)
                let session = data.YardDutySessions?.YardDutySession.FirstOrDefault(s => s.YardDutySessionID == x.YardDutySessionID)
                let period = data.Periods.Period.FirstOrDefault(p => p.PeriodID == session?.PeriodID)
                let day = data.Days.Day.FirstOrDefault(d => d.DayID == period?.DayID)
                select new TimetableExportItem
                {
                    // The "YARD_DUTY:" prefix marks supervision rows apart from real class codes
                    // and keeps ClassCode non-empty, so the empty check on it below never drops a
                    // row. A duty whose teacher, session, period or day is not found is dropped.
                    ClassCode = "YARD_DUTY:" + area?.YardDutyAreaID,
                    TeacherId = teacher?.TeacherID ?? "",
                    RoomId = session?.YardDutySessionID ?? "",
                    DayNumber = day == null ? "" : (data.Days.Day.IndexOf(day) + 1).ToString(),
                    Period = period?.PeriodID ?? ""
                } into e
                where e.ClassCode != String.Empty && e.TeacherId != String.Empty && e.Period != String.Empty && e.DayNumber != String.Empty
                select e).ToList());

            return timetableItems;

        }
    }
}
