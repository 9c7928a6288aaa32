/*
 * Maps one Period element of the TDV9 namespace to thirteen string properties. None of them is
 * parsed: Doubles, Load, Index, StartTime and the rest keep their text exactly as written, so
 * converting them to numbers or times, and handling any failure, is left to the caller.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Period", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Period
    {
        [XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PeriodID { get; set; }
        /// <summary>
        /// DayID is held as text, so comparing it with another record's ID is an exact string
        /// match, and "1" and "01" differ.
        /// </summary>
        [XmlElement(ElementName = "DayID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string DayID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Name { get; set; }
        [XmlElement(ElementName = "Doubles", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Doubles { get; set; }
        [XmlElement(ElementName = "Triples", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Triples { get; set; }
        [XmlElement(ElementName = "Quadruples", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Quadruples { get; set; }
        [XmlElement(ElementName = "SiteMove", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SiteMove { get; set; }
        [XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Load { get; set; }
        [XmlElement(ElementName = "Index", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Index { get; set; }
        [XmlElement(ElementName = "Number", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Number { get; set; }
        /// <summary>
        /// StartTime and FinishTime are plain strings, so sorting them by string comparison is only
        /// correct when both use the same fixed-width format; for example, "09:00" sorts before
        /// "10:00" but "9:00" sorts after it.
        /// </summary>
        [XmlElement(ElementName = "StartTime", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StartTime { get; set; }
        [XmlElement(ElementName = "FinishTime", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string FinishTime { get; set; }
    }
}
