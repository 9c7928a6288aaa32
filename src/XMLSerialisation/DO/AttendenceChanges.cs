using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    /// <summary>
    /// Holds a single AttendenceChange, not a list; if the file has several AttendenceChange
    /// elements, XmlSerializer keeps only the last one it reads.
    /// </summary>
    [XmlRoot(ElementName = "AttendenceChanges", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class AttendenceChanges
    {
        [XmlElement(ElementName = "AttendenceChange", Namespace = "http://www.timetabling.com.au/DOV9")]
        public AttendenceChange AttendenceChange { get; set; }
    }
}
