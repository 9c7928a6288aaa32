/*
 * Maps one MeetingAllocation element, holding a MeetingID, a PeriodID and a Manual value, all as
 * strings.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingAllocation", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingAllocation
    {
        [XmlElement(ElementName = "MeetingID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MeetingID { get; set; }
        [XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PeriodID { get; set; }
        /// <summary>
        /// Manual stays as raw text, so the serializer accepts any content here and does no
        /// conversion to bool or number.
        /// </summary>
        [XmlElement(ElementName = "Manual", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Manual { get; set; }
    }
}
