/*
 * Packs one timetable slot into a Value holding a Struct of seven named members, added
 * unconditionally in declaration order. The members pair day and period with class, teacher, room
 * and structure codes. Each is forwarded as the string it holds, with no parsing or validation, so
 * a malformed value reaches the receiver unchanged.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class TimetableExportItem : IExportFile
    {
        public string DayNumber { get; set; }
        public string Period { get; set; }
        public string ClassCode { get; set; }
        public string TeacherId { get; set; }
        public string RoomId { get; set; }
        public string RoomCode { get; set; }
        public string TtStructure { get; set; }

        public Value BuildMethodCallParam()
        {
            var value = new Value
            {
                Struct = new Struct
                {
                    Member = new List<Member>()
                }
            };
            // DayNumber is the only member placed in the Int slot. It is not parsed, so a value
            // like "1" and a value like "Monday" both pass through unchanged.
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
                Name = "Period",
                Value = new Value
                {
                    String = Period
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
                Name = "TeacherId",
                Value = new Value
                {
                    String = TeacherId
                }
            });
            // Both RoomId and RoomCode are sent, even when one is null, because no member here is
            // guarded by an emptiness check.
            value.Struct.Member.Add(new Member
            {
                Name = "RoomId",
                Value = new Value
                {
                    String = RoomId
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "RoomCode",
                Value = new Value
                {
                    String = RoomCode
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
            return value;
        }
    }
}
