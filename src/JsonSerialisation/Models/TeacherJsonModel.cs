/*
 * Teacher data as plain strings, carrying a code and a display name alongside the separate name
 * parts. No field is validated or derived.
 */
namespace LISSDataManager1V0.JsonSerialisation.Models
{
    public class TeacherJsonModel
    {
        public string TeacherId { get; set; }
        public string TeacherCode { get; set; }
        public string FirstName { get; set; }
        public string PreferredName { get; set; }
        public string Surname { get; set; }
        public string DisplayName { get; set; }
        public string Gender { get; set; }      
    }
}
