/*
 * Holds every Meeting child of a Meetings element in document order, each one mapped through the
 * Meeting class.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Meetings", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Meetings
    {
        [XmlElement(ElementName = "Meeting", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<Meeting> Meeting { get; set; }
    }
}
