/*
 * Lists MeetingAllocation records as flat, repeated child elements; with no items, the
 * MeetingAllocations element is still written, but empty.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingAllocations", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingAllocations
    {
        [XmlElement(ElementName = "MeetingAllocation", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<MeetingAllocation> MeetingAllocation { get; set; }
    }
}
