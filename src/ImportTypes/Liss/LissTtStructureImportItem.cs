using System.Collections.Generic;
using System.Linq;
using LISSDataManager1V0.JsonSerialisation.Models;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// One timetable structure from the server, with the terms it covers. Terms stays null when
    /// the server sends none.
    /// </summary>
    public class LissTtStructureImportItem
    {
        /// <summary>
        /// From a row of the server's JSON reply.
        /// </summary>
        public LissTtStructureImportItem(TtStructureJsonModel model)
        {
            TtStructure = model.TtStructure;
            AcademicYear = model.AcademicYear;
            Terms = model.Terms?.Select(x => new LissTermImportItem
            {
                StartDate = x.StartDate.FromLissDateTime(),
                EndDate = x.EndDate.FromLissDateTime()
            }).ToList();
        }

        /// <summary>
        /// From a struct of the server's XML-RPC reply, its members read by name; Terms is an
        /// array of structs.
        /// </summary>
        public LissTtStructureImportItem(Struct data)
        {
            TtStructure = data.GetMemberText("TtStructure");
            AcademicYear = data.GetMemberText("AcademicYear");
            Terms = data.Member?.Find(x => x.Name == "Terms")?.Value?.Array?.Data?.Value?
                .Select(x => new LissTermImportItem
                {
                    StartDate = x.Struct.GetMemberText("StartDate").FromLissDateTime(),
                    EndDate = x.Struct.GetMemberText("EndDate").FromLissDateTime()
                }).ToList();
        }

        public string TtStructure { get; set; }
        public string AcademicYear { get; set; }
        public List<LissTermImportItem> Terms { get; set; }
    }
}
