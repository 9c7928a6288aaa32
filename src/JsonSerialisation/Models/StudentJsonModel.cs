/*
 * Student data in text-only form. Every field, StudentId included, is a string, so numeric
 * identifiers need parsing before they can be used as numbers.
 */
namespace LISSDataManager1V0.JsonSerialisation.Models
{

    public class StudentJsonModel
    {
        public string StudentId { get; set; }
        public string FirstName { get; set; }

        public string PreferedName { get; set; }

        public string Surname { get; set; }

        public string Form { get; set; }

        public string RollGroup { get; set; }

        public string House { get; set; }

        public string Gender { get; set; }
    }
}
