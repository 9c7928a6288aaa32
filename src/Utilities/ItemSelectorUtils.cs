using LISSDataManager1V0.ExportBuilders;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.XMLSerialisation.DO;
using LISSDataManager1V0.XMLSerialisation.TD;
using System;

namespace LISSDataManager1V0.Utilities
{
    /// <summary>
    /// Turns the rows that DailyExportBuilder joins for one date into export items. The rows are
    /// anonymous, so each method reads them by member name.
    /// </summary>
    public static class ItemSelectorUtils
    {
        /// <summary>
        /// A period replacement row {date, cancellation, rollClass, day, period, clss}, or a room
        /// edit or room replacement row {date, rep, clss}.
        /// </summary>
        public static ReplacementExportItem BuildReplacementExportObject(object row)
        {
            dynamic item = row;
            if (row.GetType().GetProperty("cancellation") != null)
            {
                return FromPeriodReplacement(item.date, item.cancellation, item.rollClass, item.period, item.clss);
            }
            return FromRoomChange(item.date, item.rep, item.clss);
        }

        /// <summary>
        /// A yard duty replacement row {date, yardDutyReplacement, period, yardDutyDay, teacher,
        /// yardDutyArea}.
        /// </summary>
        public static ReplacementExportItem BuildYardDutyReplacementExportObject(object row)
        {
            dynamic item = row;
            YardDutyReplacement rep = item.yardDutyReplacement;
            YardDutySession session = item.yardDutyDay;
            YardDutyArea area = item.yardDutyArea;
            return new ReplacementExportItem
            {
                Date = ((DateTime)item.date).ToLissDateTime(),
                Period = session.Code,
                ClassCode = $"DUTY {area.Code}",
                ClassName = area.Name,
                Type = "duty",
                TeacherIds = DailyExportBuilder.BuildYardDutyReplacementTeacherType(rep),
                Replacing = DailyExportBuilder.BuildYardDutyReferenceTeacherType(rep),
                CoverType = DailyExportBuilder.BuildYardDutyReplacementCoverType(rep),
                WorkInstructions = rep.Notes
            };
        }

        private static ReplacementExportItem FromPeriodReplacement(DateTime date, PeriodReplacement rep, RollClass rollClass, Period period, Class clss)
        {
            return new ReplacementExportItem
            {
                Date = date.ToLissDateTime(),
                Period = rep.PeriodCode,
                ClassCode = $"{clss.SubjectCode} {clss.Suffix}",
                ClassName = clss.Name,
                TeacherIds = DailyExportBuilder.BuildReplacementTeacherType(rep),
                Replacing = DailyExportBuilder.BuildReferenceTeacherType(rep),
                CoverType = DailyExportBuilder.BuildReplacementCoverType(rep),
                WorkInstructions = rep.Notes,
                PeriodGuid = period.PeriodID,
                RollClassGuid = rollClass.RollClassID
            };
        }

        /// <summary>
        /// Room edits and room replacements give the same item: the class, if the timetable has
        /// it, and the room it moves to.
        /// </summary>
        private static ReplacementExportItem FromRoomChange(DateTime date, dynamic rep, Class clss)
        {
            return new ReplacementExportItem
            {
                Date = date.ToLissDateTime(),
                Period = rep.PeriodCode,
                ClassCode = clss != null ? $"{clss.SubjectCode} {clss.Suffix}" : "",
                ClassName = clss?.Name,
                Type = "",
                Rooms = rep.ReplacementRoomCode
            };
        }
    }
}
