/*
 * Converts one replacement entry into a Value holding a Struct of named members for a method call.
 * Date is the only member always written. The eleven other members it can add are each included
 * only when their property holds text, in declaration order, so the struct carries between one and
 * twelve members. Values are forwarded as the strings given, placed in the String, Boolean or
 * dateTime_iso8601 slot according to the member.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class ReplacementExportItem : IExportFile
    {
        public string Date { get; set; }
        public string Period { get; set; }
        public string ClassCode { get; set; }
        public string ClassName { get; set; }
        public string TeacherIds { get; set; }
        public string Rooms { get; set; }
        /// <summary>
        /// Sent in the Boolean slot only when non-empty, so leaving it null or empty omits the
        /// member entirely rather than sending false. The string is not checked, so its exact
        /// spelling reaches the receiver.
        /// </summary>
        public string isCancelled { get; set; }
        public string description { get; set; }
        public string Replacing { get; set; }
        public string CoverType { get; set; }
        public string WorkInstructions { get; set; }
        public string Type { get; set; }

        public string PeriodGuid { get; set; }
        public string TeacherGuid { get; set; }
        public string RollClassGuid { get; set; }

        /// <summary>
        /// Example: with Date set, Period "3" and every other property empty, the struct holds Date
        /// then Period. With Date left null, the Date member is still added and carries a null
        /// value, because it is the one member not guarded by an emptiness check.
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
            // Date goes in unparsed, so it must already be in the form the dateTime_iso8601 slot
            // is expected to hold.
            value.Struct.Member.Add(new Member
            {
                Name = "Date",
                Value = new Value
                {
                    dateTime_iso8601 = Date
                }
            });
            // From here on each member is optional. A string that is null or "" is dropped, but
            // one containing only spaces is sent, because IsNullOrEmpty does not trim.
            if (!string.IsNullOrEmpty(Period))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "Period",
                    Value = new Value
                    {
                        String = Period
                    }
                });
            }
            if (!string.IsNullOrEmpty(ClassCode))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "ClassCode",
                    Value = new Value
                    {
                        String = ClassCode
                    }
                });
            }
            if (!string.IsNullOrEmpty(ClassName))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "ClassName",
                    Value = new Value
                    {
                        String = ClassName
                    }
                });
            }
            if (!string.IsNullOrEmpty(TeacherIds))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "TeacherIds",
                    Value = new Value
                    {
                        String = TeacherIds
                    }
                });
            }
            if (!string.IsNullOrEmpty(Rooms))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "Rooms",
                    Value = new Value
                    {
                        String = Rooms
                    }
                });
            }
            if (!string.IsNullOrEmpty(isCancelled))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "isCancelled",
                    Value = new Value
                    {
                        Boolean = isCancelled
                    }
                });
            }
            if (!string.IsNullOrEmpty(description))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "description",
                    Value = new Value
                    {
                        String = description
                    }
                });
            }
            if (!string.IsNullOrEmpty(Replacing))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "Replacing",
                    Value = new Value
                    {
                        String = Replacing
                    }
                });
            }
            if (!string.IsNullOrEmpty(CoverType))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "CoverType",
                    Value = new Value
                    {
                        String = CoverType
                    }
                });
            }
            if (!string.IsNullOrEmpty(WorkInstructions))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "WorkInstructions",
                    Value = new Value
                    {
                        String = WorkInstructions
                    }
                });
            }
            if (!string.IsNullOrEmpty(Type))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "Type",
                    Value = new Value
                    {
                        String = Type
                    }
                });
            }
            return value;
        }
    }
}
