/*
 * Wraps the repeated AttendenceChange elements. Because the list uses XmlElement, each item is a
 * direct child of the root, with no extra container element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "AttendenceChanges", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class AttendenceChanges
    {
        [XmlElement(ElementName = "AttendenceChange", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<AttendenceChange> AttendenceChange { get; set; }
    }
}
