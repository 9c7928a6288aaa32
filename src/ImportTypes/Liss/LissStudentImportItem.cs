using LISSDataManager1V0.JsonSerialisation.Models;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// One student row in an import grid.
    /// </summary>
    public class LissStudentImportItem : LissImportItem
    {
        public LissStudentImportItem()
        {
        }

        /// <summary>
        /// From a row of the server's JSON reply.
        /// </summary>
        public LissStudentImportItem(StudentJsonModel model)
        {
            CopyText(model);
        }

        /// <summary>
        /// From a struct of the server's XML-RPC reply, its members read by name.
        /// </summary>
        public LissStudentImportItem(Struct data)
        {
            CopyText(data.GetMemberText);
        }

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
