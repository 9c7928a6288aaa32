/*
 * Maps one GroupPeriodUnavailable element in the TDV9 namespace to three string properties through
 * XmlSerializer; an element missing from the input leaves its property null, and an empty element
 * gives an empty string.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "GroupPeriodUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class GroupPeriodUnavailable
    {
        [XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PeriodID { get; set; }
        [XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ClassGroupID { get; set; }
        [XmlElement(ElementName = "Reason", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Reason { get; set; }
    }
}
