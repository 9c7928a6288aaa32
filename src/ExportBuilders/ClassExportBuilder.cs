using System;
using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ExportTypes;

namespace LISSDataManager1V0.ExportBuilders
{
    /// <summary>
    ///     ClassExportBuilder provides methods to export timetable data to the LISS format
    /// </summary>
    public partial class ClassExportBuilder
    {
        /// <summary>
        /// Emits one entry per period for every day it belongs to; periods whose DayID matches no
        /// day are dropped, and an empty day or period list yields an empty result rather than
        /// null.
        /// </summary>
        public static List<BellTimeItem> BuildBellTimesList(TimetableDevelopmentFile file, TtStructureCollection ttStructures, DateTime startDate)
        {
            
            // The structure key is looked up again for every entry, always for the same start
            // date, so every entry carries the same value; with no structures it stays an empty
            // string.
            var bellTimesList = new List<BellTimeItem>();
            var td = file.TimetableData;
           
            //Add every period as a separate entry on the bell times list for each day of the week
            bellTimesList.AddRange(td.Days.Day.Join(td.Periods.Period, day => day.DayID, prd => prd.DayID, (day, prd) =>
            {
                // DayNumber is the zero-based position of the day in the file's day list, not its
                // DayID, so reordering days renumbers them; with days A, B, C, a period on B gets
                // "1".
                return new BellTimeItem()
                {
                    DayNumber = td.Days.Day.FindIndex(x => x.DayID == day.DayID).ToString(),
                    DayName = day.Name,
                    Period = prd.Name,
                    TtStructure = ttStructures.Count > 0 ? ttStructures.GetTtStructureKeyFromDateTime(startDate, "") : "",
                    StartTime = BuildLissTimestamp(prd.StartTime),
                    EndTime = BuildLissTimestamp(prd.FinishTime),
                    Type = "T"
                };
            }));
            // Entries keep the day order of the file, and within a day the order of the periods.
            return bellTimesList;
        }
    }
}
