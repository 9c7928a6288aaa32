/*
 * Holds RURRoom records as repeated RURRoom child elements of RURRooms, kept in document order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RURRooms", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RURRooms
    {
        [XmlElement(ElementName = "RURRoom", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<RURRoom> RURRoom { get; set; }
    }
}
