/*
 * Maps one PublishedTimetable element to seven string properties, including its dates and a
 * Deleted value, for XmlSerializer.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "PublishedTimetable", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class PublishedTimetable
    {
        [XmlElement(ElementName = "TimetableName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string TimetableName { get; set; }
        [XmlElement(ElementName = "ArchiveName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ArchiveName { get; set; }
        [XmlElement(ElementName = "Folder", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Folder { get; set; }
        /// <summary>
        /// PublishDate and StartDate are kept as raw text rather than DateTime, so any date format
        /// reads without error and parsing is left to callers.
        /// </summary>
        [XmlElement(ElementName = "PublishDate", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PublishDate { get; set; }
        [XmlElement(ElementName = "StartDate", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StartDate { get; set; }
        [XmlElement(ElementName = "Comments", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Comments { get; set; }
        /// <summary>
        /// Deleted gets no boolean conversion here, so values such as "true" and "True" stay
        /// distinct strings.
        /// </summary>
        [XmlElement(ElementName = "Deleted", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Deleted { get; set; }
    }
}
