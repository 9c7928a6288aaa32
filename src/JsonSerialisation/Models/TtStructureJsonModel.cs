using System.Collections.Generic;

namespace LISSDataManager1V0.JsonSerialisation.Models
{
    /// <summary>
    /// One timetable structure with its terms. With Json.NET, Terms stays null when the member is
    /// absent from the reply.
    /// </summary>
    public class TtStructureJsonModel
    {
        /// <summary>
        /// Timetable Structure Name
        /// </summary>
        public string TtStructure { get; set; }

        /// <summary>
        /// Terms and dates
        /// </summary>
        public IEnumerable<TermJsonModel> Terms { get; set; }

        /// <summary>
        /// Academic year
        /// </summary>
        public string AcademicYear { get; set; }
    }
}
