/*
 * Holds MeetingTeacher records as repeated MeetingTeacher children; when the XML is read, the list
 * keeps them in document order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingTeachers", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingTeachers
    {
        [XmlElement(ElementName = "MeetingTeacher", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<MeetingTeacher> MeetingTeacher { get; set; }
    }
}
