/*
 * Maps one Meeting element to four string properties for XmlSerializer, so nothing here parses or
 * checks their values.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Meeting", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Meeting
    {
        [XmlElement(ElementName = "MeetingID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MeetingID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Name { get; set; }
        /// <summary>
        /// Load keeps the raw text of its element, so "2.5" stays "2.5", and any numeric parsing,
        /// along with its failure on bad text, happens in the caller.
        /// </summary>
        [XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Load { get; set; }
    }
}
