/*
 * Turns one absence record into a Value wrapping a Struct whose Member list is handed on as a
 * method-call parameter. BuildMethodCallParam walks the eight string properties in a fixed order
 * and adds a named member only for each one that holds text, so the struct can carry anywhere from
 * zero to eight members. Nothing is parsed or checked: every value passes through as the same
 * string it was set to.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class AbsenceExportItem : IExportFile
    {
        /// <summary>
        /// Copied unchanged into the dateTime_iso8601 slot, so callers must supply it already
        /// formatted as the receiver expects; finish is handled the same way.
        /// </summary>
        public string start { get; set; }
        public string finish { get; set; }
        public string who { get; set; }
        public string reasonCode { get; set; }
        public string text { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string description { get; set; }

        /// <summary>
        /// Null and empty properties are skipped rather than sent blank, so member names keep
        /// declaration order but may have gaps; for example, with only who and reasonCode set, the
        /// struct holds exactly those two members. If every property is empty, the result is still
        /// a Value with a Struct and an empty, non-null Member list.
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
            if (!string.IsNullOrEmpty(start))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "start",
                    Value = new Value
                    {
                        dateTime_iso8601 = start
                    }
                });
            }
            if (!string.IsNullOrEmpty(finish))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "finish",
                    Value = new Value
                    {
                        dateTime_iso8601 = finish
                    }
                });
            }
            if (!string.IsNullOrEmpty(who))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "who",
                    Value = new Value
                    {
                        String = who
                    }
                });
            }
            if (!string.IsNullOrEmpty(reasonCode))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "reasonCode",
                    Value = new Value
                    {
                        String = reasonCode
                    }
                });
            }
            if (!string.IsNullOrEmpty(text))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "text",
                    Value = new Value
                    {
                        String = text
                    }
                });
            }
            if (!string.IsNullOrEmpty(name))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "name",
                    Value = new Value
                    {
                        String = name
                    }
                });
            }
            if (!string.IsNullOrEmpty(type))
            {
                value.Struct.Member.Add(new Member
                {
                    Name = "type",
                    Value = new Value
                    {
                        String = type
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
            return value;
        }
    }
}
