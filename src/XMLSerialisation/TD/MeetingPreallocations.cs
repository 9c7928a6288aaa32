/*
 * Holds the MeetingPreallocation records of one MeetingPreallocations element; each item becomes a
 * sibling child element because XmlElement, not XmlArray, is set on the list.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingPreallocations", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingPreallocations
    {
        [XmlElement(ElementName = "MeetingPreallocation", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<MeetingPreallocation> MeetingPreallocation { get; set; }
    }
}
