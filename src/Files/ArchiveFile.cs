using System;

namespace LISSDataManager1V0.Files
{
    /// <summary>
    /// One published timetable file (.ptf9) of a Daily Organiser file: where it is, when it was
    /// published, and the days it applies to.
    /// </summary>
    public class ArchiveFile
    {
        public string FilePath { get; set; }
        public DateTime PublishDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
    }
}
