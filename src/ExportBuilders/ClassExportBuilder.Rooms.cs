/*
 * Turns timetable room data into flat RoomExportItem lists, either from deserialised TD XML
 * objects or from a JSON token tree for the V10 format, copying room id, code, name, seat count
 * and site number field by field. A private helper converts a clock string with an optional AM/PM
 * marker into an hours:minutes string on the 24-hour clock.
 */
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.XMLSerialisation.TD;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LISSDataManager1V0.ExportBuilders
{
    public partial class ClassExportBuilder 
    {
        /// <summary>
        /// Create a List of Room Export Items from the TD Data.
        /// </summary>

        public static List<RoomExportItem> BuildRoomItemList(TimetableDevelopmentData data)
        {
            var roomItems = new List<RoomExportItem>();

            // Each room yields exactly one item in source order, with no filtering or
            // deduplication.
            roomItems.AddRange((from room in data.Rooms.Room
                          select new RoomExportItem
                          {
                              RoomId = room.RoomID,
                              RoomCode = room.Code,
                              Name = room.Name,
                              Capacity = room.Seats,
                              Campus = room.SiteNo
                          })
                          .ToList()
                );

            return roomItems;
        }

        /// <summary>
        /// Create a List of Room Export Items from the TD Data.
        /// </summary>

        public static List<RoomExportItem> BuildV10RoomItemList(JToken data)
        {
            var roomItems = new List<RoomExportItem>();

            roomItems.AddRange((from room in data["Rooms"]
                          select new RoomExportItem
                          {
                              // Value<string> turns numeric JSON values, such as a seat count,
                              // into their string form.
                              RoomId = room["RoomID"].Value<string>(),
                              RoomCode = room["Code"].Value<string>(),
                              Name = room["Name"].Value<string>(),
                              Capacity = room["Seats"].Value<string>(),
                              Campus = room["SiteNo"].Value<string>()
                          })
                          .ToList()
                );

            return roomItems;
        }

        private static string BuildLissTimestamp(string timeStr)
        {
            // Hours are everything before the first colon and minutes the two characters after it,
            // so "9:05 PM" gives "9" and "05"; a string without a colon throws here.
            var hrs = timeStr.Substring(0, timeStr.IndexOf(':'));
            var mins = timeStr.Substring(timeStr.IndexOf(':') + 1, 2);

            // Afternoon times move to the 24-hour clock; 12 PM is already noon, 12 AM becomes 0,
            // and other AM times keep their hour.
            if (timeStr.IndexOf("PM", StringComparison.OrdinalIgnoreCase) >= 0 && Int32.Parse(hrs) < 12)
            {
                // For example, "9:05 PM" becomes "21:05".
                hrs = (Int32.Parse(hrs) + 12).ToString();
            }
            else if (timeStr.IndexOf("AM", StringComparison.OrdinalIgnoreCase) >= 0 && Int32.Parse(hrs) == 12)
            {
                hrs = "0";
            }

            // Hours are not zero-padded, so "7:15 AM" returns "7:15" and "12:30 AM" returns
            // "0:30".
            return String.Format("{0}:{1}", hrs, mins);
        }
    }
}
