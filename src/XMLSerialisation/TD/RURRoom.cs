/*
 * Pairs an RURID with a RoomID as one RURRoom element; an RURID repeated across elements gives
 * separate records, so one RURID can appear with many RoomID values.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RURRoom", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RURRoom
    {
        [XmlElement(ElementName = "RURID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RURID { get; set; }
        [XmlElement(ElementName = "RoomID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RoomID { get; set; }
    }
}
