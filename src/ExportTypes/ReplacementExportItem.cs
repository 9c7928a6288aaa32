using System.Collections.Generic;

namespace LISSDataManager1V0.ExportTypes
{
    /// <summary>
    /// One cover or replacement entry; Date is always sent, every other field only when it has
    /// text.
    /// </summary>
    public class ReplacementExportItem : IExportFile
    {
        public string Date { get; set; }
        public string Period { get; set; }
        public string ClassCode { get; set; }
        public string ClassName { get; set; }
        public string TeacherIds { get; set; }
        public string Rooms { get; set; }
        public string isCancelled { get; set; }
        public string description { get; set; }
        public string Replacing { get; set; }
        public string CoverType { get; set; }
        public string WorkInstructions { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// These three GUID properties are never put into the call struct.
        /// </summary>
        public string PeriodGuid { get; set; }
        public string TeacherGuid { get; set; }
        public string RollClassGuid { get; set; }

        /// <summary>
        /// Member order: Date, Period, ClassCode, ClassName, TeacherIds, Rooms, isCancelled,
        /// description, Replacing, CoverType, WorkInstructions, Type.
        /// </summary>
        public LISSDataManager1V0.XMLSerialisation.Value BuildMethodCallParam()
        {
            var value = new XMLSerialisation.Value
            {
                Struct = new XMLSerialisation.Struct
                {
                    Member = new List<XMLSerialisation.Member>()
                }
            };
            // Date is added even when null or empty, so every struct carries a Date member.
            value.Struct.Member.Add(new XMLSerialisation.Member
            {
                Name = "Date",
                Value = new XMLSerialisation.Value
                {
                    dateTime_iso8601 = Date
                }
            });
            if (!string.IsNullOrEmpty(Period))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "Period",
                    Value = new XMLSerialisation.Value
                    {
                        String = Period
                    }
                });
            }
            if (!string.IsNullOrEmpty(ClassCode))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "ClassCode",
                    Value = new XMLSerialisation.Value
                    {
                        String = ClassCode
                    }
                });
            }
            if (!string.IsNullOrEmpty(ClassName))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "ClassName",
                    Value = new XMLSerialisation.Value
                    {
                        String = ClassName
                    }
                });
            }
            // TeacherIds and Rooms are each sent as a single string, so a list must already be
            // joined into one value.
            if (!string.IsNullOrEmpty(TeacherIds))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "TeacherIds",
                    Value = new XMLSerialisation.Value
                    {
                        String = TeacherIds
                    }
                });
            }
            if (!string.IsNullOrEmpty(Rooms))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "Rooms",
                    Value = new XMLSerialisation.Value
                    {
                        String = Rooms
                    }
                });
            }
            if (!string.IsNullOrEmpty(isCancelled))
            {
                // isCancelled goes out as a boolean-typed value taken straight from the text; the
                // text must already be in the form the receiver accepts for a boolean.
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "isCancelled",
                    Value = new XMLSerialisation.Value
                    {
                        Boolean = isCancelled
                    }
                });
            }
            if (!string.IsNullOrEmpty(description))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "description",
                    Value = new XMLSerialisation.Value
                    {
                        String = description
                    }
                });
            }
            if (!string.IsNullOrEmpty(Replacing))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "Replacing",
                    Value = new XMLSerialisation.Value
                    {
                        String = Replacing
                    }
                });
            }
            if (!string.IsNullOrEmpty(CoverType))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "CoverType",
                    Value = new XMLSerialisation.Value
                    {
                        String = CoverType
                    }
                });
            }
            if (!string.IsNullOrEmpty(WorkInstructions))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "WorkInstructions",
                    Value = new XMLSerialisation.Value
                    {
                        String = WorkInstructions
                    }
                });
            }
            if (!string.IsNullOrEmpty(Type))
            {
                value.Struct.Member.Add(new XMLSerialisation.Member
                {
                    Name = "Type",
                    Value = new XMLSerialisation.Value
                    {
                        String = Type
                    }
                });
            }
            return value;
        }
    }
}
