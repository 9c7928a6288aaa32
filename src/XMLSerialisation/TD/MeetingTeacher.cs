/*
 * Pairs a TeacherID with a MeetingID as one MeetingTeacher element; several elements with the same
 * MeetingID and different TeacherID values stay separate records, since nothing here merges them.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MeetingTeacher", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MeetingTeacher
    {
        [XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string TeacherID { get; set; }
        [XmlElement(ElementName = "MeetingID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MeetingID { get; set; }
    }
}
