using System;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// The dates of one term of a timetable structure.
    /// </summary>
    public class LissTermImportItem
    {
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
