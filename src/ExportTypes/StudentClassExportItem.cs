/*
 * Packs one student's enrolment in a class into a Value holding a Struct of four named members:
 * two plain-text identifiers followed by the start and end dates.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class StudentClassExportItem : IExportFile
    {
        public string StudentId { get; set; }
        public string ClassCode { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }

        /// <summary>
        /// All four members are always added, even when a property is null. The dates go into the
        /// dateTime_iso8601 slot as the unparsed strings supplied, so the caller must format them
        /// correctly.
        /// </summary>
        public Value BuildMethodCallParam()
        {
            var value = new Value
            {
                Struct = new Struct
                {
                    Member = new List<Member>()
                }
            };
            value.Struct.Member.Add(new Member
            {
                Name = "StudentId",
                Value = new Value
                {
                    String = StudentId
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "ClassCode",
                Value = new Value
                {
                    String = ClassCode
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "StartDate",
                Value = new Value
                {
                    dateTime_iso8601 = StartDate
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "EndDate",
                Value = new Value
                {
                    dateTime_iso8601 = EndDate
                }
            });
            return value;
        }
    }
}
