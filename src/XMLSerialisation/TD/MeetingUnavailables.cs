/*
 * Collects MeetingUnavailable records as repeated direct children of MeetingUnavailables; a null
 * list and an empty list serialize the same way.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingUnavailables
    {
        [XmlElement(ElementName = "MeetingUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<MeetingUnavailable> MeetingUnavailable { get; set; }
    }
}
