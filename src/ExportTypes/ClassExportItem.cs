/*
 * Describes one class for export and packs it into a Value holding a Struct of fourteen named
 * members, all added unconditionally in a fixed order. Most members come from settable properties,
 * but Colour, Rotations and PriorityInClash are fixed constants and Guid is generated when the
 * object is constructed. The struct therefore always carries those four, whatever the caller sets.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class ClassExportItem : IExportFile
    {
        /// <summary>
        /// Each new instance gets its own identifier, formatted with "N" as 32 hexadecimal digits
        /// with no hyphens; building two items from identical data therefore yields two different
        /// Guid members.
        /// </summary>
        public ClassExportItem()
        {
            Guid = System.Guid.NewGuid().ToString("N");
        }

        public string ClassCode { get; set; }
        public string CourseName { get; set; }
        public string DefaultTeacher { get; set; }
        public string Type { get; set; }
        public string TtStructure { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        /// <summary>
        /// Fixed value, so every class is exported with this same colour string.
        /// </summary>
        public string Colour => "0000FF";
        public string Form { get; set; }
        public string Faculty { get; set; }
        /// <summary>
        /// Fixed at "1" and sent in the Int slot, as is PriorityInClash with "9"; a caller cannot
        /// change either one.
        /// </summary>
        public string Rotations => "1";
        public string Composite { get; set; }
        public string PriorityInClash => "9";
        /// <summary>
        /// Outside callers can read, but not overwrite, the identifier set in the constructor; only
        /// this class or a subclass can change it.
        /// </summary>
        public string Guid { get; protected set; }

        /// <summary>
        /// Null properties are not skipped here: each one still yields a member with a null value,
        /// so the member count is always fourteen. StartDate and EndDate go into the
        /// dateTime_iso8601 slot as the raw strings supplied, without parsing or reformatting.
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
                Name = "ClassCode",
                Value = new Value
                {
                    String = ClassCode
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "CourseName",
                Value = new Value
                {
                    String = CourseName
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "DefaultTeacher",
                Value = new Value
                {
                    String = DefaultTeacher
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Type",
                Value = new Value
                {
                    String = Type
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "TtStructure",
                Value = new Value
                {
                    String = TtStructure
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
            value.Struct.Member.Add(new Member
            {
                Name = "Colour",
                Value = new Value
                {
                    String = Colour
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Form",
                Value = new Value
                {
                    String = Form
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Faculty",
                Value = new Value
                {
                    String = Faculty
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Rotations",
                Value = new Value
                {
                    Int = Rotations
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Composite",
                Value = new Value
                {
                    String = Composite
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "PriorityInClash",
                Value = new Value
                {
                    Int = PriorityInClash
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Guid",
                Value = new Value
                {
                    String = Guid
                }
            });
            return value;
        }
    }
}
