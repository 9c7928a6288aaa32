/*
 * Maps one MeetingPreallocation element to MeetingID, ColumnNo and Manual strings for
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingPreallocation", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingPreallocation
    {
        [XmlElement(ElementName = "MeetingID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MeetingID { get; set; }
        /// <summary>
        /// ColumnNo is read as text, so a value such as "3" must be parsed by the caller before it
        /// can be used as a number.
        /// </summary>
        [XmlElement(ElementName = "ColumnNo", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ColumnNo { get; set; }
        [XmlElement(ElementName = "Manual", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Manual { get; set; }
    }
}
