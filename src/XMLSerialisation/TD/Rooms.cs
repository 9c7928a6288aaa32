/*
 * Collects Room records as repeated Room children directly under a Rooms root, with no wrapper
 * element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Rooms", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Rooms
    {
        [XmlElement(ElementName = "Room", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<Room> Room { get; set; }
    }
}
