/*
 * Packs one bell-time row into a Value holding a Struct of seven named members, one per property,
 * in declaration order. Every member is always added, so a null property still produces a member
 * carrying a null value.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class BellTimeItem : IExportFile
    {
        public string DayNumber { get; set; }
        public string DayName { get; set; }
        public string Period { get; set; }
        public string TtStructure { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Type { get; set; }

        public Value BuildMethodCallParam()
        {
            var value = new Value
            {
                Struct = new Struct
                {
                    Member = new List<Member>()
                }
            };
            // DayNumber stays a string but is placed in the Int slot; it is not parsed, so a
            // non-numeric value such as "Mon" passes through untouched and only the receiving side
            // could reject it.
            value.Struct.Member.Add(new Member
            {
                Name = "DayNumber",
                Value = new Value
                {
                    Int = DayNumber
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "DayName",
                Value = new Value
                {
                    String = DayName
                }
            });
            // Period, like the start and end times below it, is sent as plain text rather than as
            // a number or date, so a value such as "08:45" reaches the receiver exactly as given.
            value.Struct.Member.Add(new Member
            {
                Name = "Period",
                Value = new Value
                {
                    String = Period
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
                Name = "StartTime",
                Value = new Value
                {
                    String = StartTime
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "EndTime",
                Value = new Value
                {
                    String = EndTime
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
            return value;
        }
    }
}
