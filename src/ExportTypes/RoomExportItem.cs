/*
 * Packs one room record into a Value holding a Struct of five named members, always all five and
 * always in declaration order, whatever the properties hold.
 */
using System.Collections.Generic;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public class RoomExportItem : IExportFile
    {
        public string RoomId { get; set; }
        public string RoomCode { get; set; }
        public string Name { get; set; }
        public string Capacity { get; set; }
        public string Campus { get; set; }

        /// <summary>
        /// A null property still produces its member, carrying a null value.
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
                Name = "Name",
                Value = new Value
                {
                    String = Name
                }
            });
            // Capacity stays a string but goes in the Int slot without parsing, so an empty or
            // non-numeric capacity is sent as is. The other four members are plain text, and both
            // the RoomId and RoomCode identifiers are sent.
            value.Struct.Member.Add(new Member
            {
                Name = "Capacity",
                Value = new Value
                {
                    Int = Capacity
                }
            });
            value.Struct.Member.Add(new Member
            {
                Name = "Campus",
                Value = new Value
                {
                    String = Campus
                }
            });
            return value;
        }
    }
}
