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
            List<TimetableExportItem> toReturn = new List<TimetableExportItem>();

            if (data != null && data.Timetables != null)
            {
                toReturn = (from x in data.Timetables.Timetable
                    let teacher = data.Teachers.Teacher.FirstOrDefault(t => t.Id == x.TeacherId)
                    let room = data.Rooms.Room.FirstOrDefault(r => r.Id == x.RoomId)
                    let period = data.Periods.Period.FirstOrDefault(p => p.Id == x.PeriodId)
                    let day = data.Days.Day.FirstOrDefault(d => d.Id == x.DayId)
                    let timetabledClass = data.Classes.Class.FirstOrDefault(c => c.Id == x.ClassId)
                    select new TimetableExportItem
                    {
                        // Rows are built before filtering, so the where clause tests the exported
                        // values rather than the source entry.
                        ClassCode = timetabledClass.Code,
                        TeacherId = teacher.Id,
                        RoomId = room.Id,
                        DayNumber = day.Number.ToString(),
                        Period = period.Id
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
                return toReturn;
            }

            // Supervision rows reuse the timetable row shape: RoomId carries the session Id and
            // ClassCode carries the area Id.
            toReturn.AddRange((from x in data.YardDuties.YardDuty
                let teacher = data.Teachers.Teacher.FirstOrDefault(t => t.Id == x.TeacherId)
                let area = data.YardDutyAreas.YardDutyArea.FirstOrDefault(a => a.Id == x.YardDutyAreaId)
                let session = data.YardDutySessions.YardDutySession.FirstOrDefault(s => s.Id == x.YardDutySessionId)
                let period = data.Periods.Period.FirstOrDefault(p => p.Id == x.PeriodId)
                let day = data.Days.Day.FirstOrDefault(d => d.Id == x.DayId)
                select new TimetableExportItem
                {
                    // The "YARD_DUTY:" prefix marks supervision rows apart from real class codes
                    // and keeps ClassCode non-empty, so the empty check on it below never drops a
                    // row.
                    ClassCode = "YARD_DUTY:" + area.Id,
                    TeacherId = teacher.Id,
                    RoomId = session.Id,
                    DayNumber = day.Number.ToString(),
                    Period = period.Id
                } into e
                where e.ClassCode != String.Empty && e.TeacherId != String.Empty && e.Period != String.Empty && e.DayNumber != String.Empty
                select e).ToList());

            return toReturn;

        }
    }
}
