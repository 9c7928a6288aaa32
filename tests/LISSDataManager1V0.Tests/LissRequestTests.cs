/*
 * Builds an XML-RPC methodCall the way a publish does, turns it to text with MethodCallToString
 * and reads it back with XmlSerializer. It then checks the method name, the authentication struct,
 * the as-at date and the item array. A second test builds timetable structures from hand-made
 * structs, each with one term, and checks which structure name is picked for a date. Text and
 * Structure make the Value and struct shapes that LissTtStructureImportItem reads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.RequestHeaders;
using LISSDataManager1V0.XMLSerialisation;
using Xunit;

namespace LISSDataManager1V0.Tests
{
    /// <summary>
    /// An XML-RPC request body as the publishes send it, and timetable structures read from the
    /// server's structs.
    /// </summary>
    public class LissRequestTests
    {
        [Fact]
        public void RequestBodyCarriesMethodAuthenticationAndItemsInOrder()
        {
            // Clears the per-user settings once per run before the header reads settings, so
            // values an earlier run saved do not enter the request.
            TestRegistry.Use();
            var settings = new LissConnectionSettings { SchoolId = "9700", UserName = "school", Password = "pw" };
            // The header supplies the authentication struct as parameter 0, so the two Add calls
            // below become parameters 1 and 2.
            var methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishRooms");
            // The time of day is dropped: 14:30 on 3 March 2025 is expected to serialise as
            // 20250303T00:00:00.
            methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(new DateTime(2025, 3, 3, 14, 30, 0)));
            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(new[]
            {
                new RoomExportItem { RoomCode = "R101", Capacity = "30" },
                new RoomExportItem { RoomCode = "LAB1", Capacity = "24" }
            }));

            var body = LissRequestHeader.MethodCallToString(methodCall);
            // Reading the text back with XmlSerializer checks that the serialised string is valid
            // for MethodCall, not only that the objects were built.
            var read = (MethodCall)new XmlSerializer(typeof(MethodCall)).Deserialize(new StringReader(body));

            Assert.Equal("liss.publishRooms", read.MethodName);
            Assert.Equal(3, read.Params.Param.Count);
            var authentication = read.Params.Param[0].Value.Struct;
            // The order of members is asserted, so the authentication struct must list School,
            // UserName, Password, LissVersion and UserAgent in exactly that order.
            Assert.Equal(new[] { "School", "UserName", "Password", "LissVersion", "UserAgent" },
                authentication.Member.ConvertAll(x => x.Name));
            Assert.Equal("pw", authentication.GetMemberText("Password"));
            Assert.Equal("20250303T00:00:00", read.Params.Param[1].Value.dateTime_iso8601);
            var rooms = read.Params.Param[2].Value.Array.Data.Value;
            Assert.Equal("LAB1", rooms[1].Struct.GetMemberText("RoomCode"));
            // Capacity is set as the string "24", yet it is expected in the value's Int slot, so
            // the array is expected to write it as an XML-RPC int.
            Assert.Equal("24", rooms[1].Struct.Member.Find(x => x.Name == "Capacity").Value.Int);
        }

        private static Value Text(string text, bool date = false)
        {
            // Dates fill the dateTime_iso8601 slot and any other text fills the String slot.
            return date ? new Value { dateTime_iso8601 = text } : new Value { String = text };
        }

        private static LissTtStructureImportItem Structure(string name, string start, string end)
        {
            // Each structure gets exactly one term, whose start and end are compact ISO 8601
            // texts.
            var term = new Struct
            {
                Member = new List<Member>
                {
                    new Member { Name = "StartDate", Value = Text(start, true) },
                    new Member { Name = "EndDate", Value = Text(end, true) }
                }
            };
            // The structure's name goes in TtStructure and its terms in an array of structs.
            return new LissTtStructureImportItem(new Struct
            {
                Member = new List<Member>
                {
                    new Member { Name = "TtStructure", Value = Text(name) },
                    new Member { Name = "Terms", Value = new Value { Array = new XArray { Data = new Data { Value = new List<Value> { new Value { Struct = term } } } } } }
                }
            });
        }

        [Fact]
        public void TimetableStructureIsTheOneWhoseTermCoversTheDate()
        {
            var structures = new TtStructureCollection
            {
                Structure("Term1", "20250203T00:00:00", "20250404T00:00:00"),
                Structure("Term2", "20250422T00:00:00", "20250627T00:00:00")
            };

            // The end date is expected to cover its whole day: 15:00 on 27 June, later than the
            // term's 00:00 end, still gives Term2.
            Assert.Equal("Term2", structures.GetTtStructureKeyFromDateTime(new DateTime(2025, 6, 27, 15, 0, 0), "none"));
            // The start date itself, at midnight, is inside Term1.
            Assert.Equal("Term1", structures.GetTtStructureKeyFromDateTime(new DateTime(2025, 2, 3), "none"));
            // 10 April lies between Term1's end on 4 April and Term2's start on 22 April, so the
            // fallback "none" is returned.
            Assert.Equal("none", structures.GetTtStructureKeyFromDateTime(new DateTime(2025, 4, 10), "none"));
        }
    }
}
