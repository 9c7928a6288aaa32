/*
 * Maps one MeetingUnavailable element, a MeetingID with a PeriodID and a free-text Reason, to
 * string properties for XmlSerializer.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingUnavailable
    {
        [XmlElement(ElementName = "MeetingID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MeetingID { get; set; }
        [XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PeriodID { get; set; }
        /// <summary>
        /// When the Reason element is absent, the property is left null rather than empty, so
        /// callers must check for both.
        /// </summary>
        [XmlElement(ElementName = "Reason", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Reason { get; set; }
    }
}
