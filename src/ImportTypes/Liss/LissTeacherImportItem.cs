using LISSDataManager1V0.JsonSerialisation.Models;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// One teacher row in an import grid.
    /// </summary>
    public class LissTeacherImportItem : LissImportItem
    {
        public LissTeacherImportItem()
        {
        }

        /// <summary>
        /// From a row of the server's JSON reply.
        /// </summary>
        public LissTeacherImportItem(TeacherJsonModel model)
        {
            CopyText(model);
        }

        /// <summary>
        /// From a struct of the server's XML-RPC reply, its members read by name.
        /// </summary>
        public LissTeacherImportItem(Struct data)
        {
            CopyText(data.GetMemberText);
        }

        public string TeacherId { get; set; }
        public string TeacherCode { get; set; }
        public string FirstName { get; set; }
        public string PreferredName { get; set; }
        public string Surname { get; set; }
        public string DisplayName { get; set; }
        public string Gender { get; set; }
    }
}
