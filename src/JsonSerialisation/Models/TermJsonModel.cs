/*
 * Term data with integer semester and term ids but with dates kept as strings, so any date parsing
 * is left to the reader.
 */
namespace LISSDataManager1V0.JsonSerialisation.Models
{
    public class TermJsonModel
    {
        public int SemesterId { get; set; }
        public string Semester { get; set; }
        public int TermId { get; set; }
        public string Term { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }
}
