/*
 * XmlSerializer mapping for validation periods in the DOV9 namespace. Each has an identifier, a
 * day number, a period flag and a timeframe number. ValidationPeriods collects the repeated
 * ValidationPeriod elements into one list.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "ValidationPeriod", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class ValidationPeriod {
        [XmlElement(ElementName = "ValidationID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ValidationID { get; set; }
        [XmlElement(ElementName = "DayNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string DayNo { get; set; }
        /// <summary>
        /// IsPeriod is a string, so whatever true or false text the XML uses is kept as is.
        /// </summary>
        [XmlElement(ElementName = "IsPeriod", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string IsPeriod { get; set; }
        [XmlElement(ElementName = "TimeframeNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TimeframeNo { get; set; }
    }

    [XmlRoot(ElementName = "ValidationPeriods", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class ValidationPeriods
    {
        /// <summary>
        /// Each ValidationPeriod element becomes one list item directly under the ValidationPeriods
        /// root.
        /// </summary>
        [XmlElement(ElementName = "ValidationPeriod", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<ValidationPeriod> ValidationPeriod { get; set; }
    }
}
