/*
 * XmlSerializer mapping for timetable days: each day has a code and a name, and TimetableDays
 * collects the repeated TimetableDay elements, all in the DOV9 namespace.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "TimetableDay", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TimetableDay {
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "TimetableDays", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TimetableDays
    {
        /// <summary>
        /// Each TimetableDay element becomes one list item, in document order, with no container
        /// element between them.
        /// </summary>
        [XmlElement(ElementName = "TimetableDay", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<TimetableDay> TimetableDay { get; set; }
    }
}
