/*
 * Holds PublishedTimetable records as repeated direct children of PublishedTimetables; they are
 * read in document order and written in list order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "PublishedTimetables", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class PublishedTimetables
    {
        [XmlElement(ElementName = "PublishedTimetable", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<PublishedTimetable> PublishedTimetable { get; set; }
    }
}
