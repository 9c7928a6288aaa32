/*
 * Maps the single Settings element of the TDV9 namespace to twenty-four string properties.
 * XmlSerializer fills each one from the child element with the same name and namespace. A missing
 * child leaves its property null, and an empty one gives an empty string. Nothing is parsed, so
 * values such as LoadMinutes, DateModified and DOStartDate reach the caller as raw text.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Settings", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Settings
    {
        [XmlElement(ElementName = "ConsecutivePeriods", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ConsecutivePeriods { get; set; }
        [XmlElement(ElementName = "ProposedTeacherLoad", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ProposedTeacherLoad { get; set; }
        [XmlElement(ElementName = "Lopsided", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Lopsided { get; set; }
        [XmlElement(ElementName = "PeriodsTeachersOff", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PeriodsTeachersOff { get; set; }
        /// <summary>
        /// LoadMinutes, like the other numeric-looking settings, must be parsed by the caller; "40"
        /// arrives as the string "40", and a blank element arrives as "", which int.Parse rejects
        /// with a FormatException.
        /// </summary>
        [XmlElement(ElementName = "LoadMinutes", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string LoadMinutes { get; set; }
        [XmlElement(ElementName = "DefaultSuffixLength", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string DefaultSuffixLength { get; set; }
        [XmlElement(ElementName = "MoveBetweenSites", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MoveBetweenSites { get; set; }
        [XmlElement(ElementName = "MaxDaySpread", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MaxDaySpread { get; set; }
        /// <summary>
        /// Successive2Periods and Successive3Periods differ only by one digit in their names, so
        /// their ElementName values must stay exact; swapping them would silently load each value
        /// into the other property.
        /// </summary>
        [XmlElement(ElementName = "Successive2Periods", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Successive2Periods { get; set; }
        [XmlElement(ElementName = "Successive3Periods", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Successive3Periods { get; set; }
        [XmlElement(ElementName = "Allocation", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Allocation { get; set; }
        [XmlElement(ElementName = "Blocking", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Blocking { get; set; }
        /// <summary>
        /// DateModified is kept as text, so its date format is not checked and no time-zone
        /// conversion happens when it is read or written.
        /// </summary>
        [XmlElement(ElementName = "DateModified", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string DateModified { get; set; }
        [XmlElement(ElementName = "SiteNo", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SiteNo { get; set; }
        /// <summary>
        /// Each of the three TeacherSpareFieldTitle properties, like the Student and Option title
        /// properties below, maps to one fixed element name, so the titles never form a list and
        /// adding a fourth needs a new property.
        /// </summary>
        [XmlElement(ElementName = "TeacherSpareFieldTitle1", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string TeacherSpareFieldTitle1 { get; set; }
        [XmlElement(ElementName = "TeacherSpareFieldTitle2", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string TeacherSpareFieldTitle2 { get; set; }
        [XmlElement(ElementName = "TeacherSpareFieldTitle3", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string TeacherSpareFieldTitle3 { get; set; }
        [XmlElement(ElementName = "StudentSpareFieldTitle1", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StudentSpareFieldTitle1 { get; set; }
        [XmlElement(ElementName = "StudentSpareFieldTitle2", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StudentSpareFieldTitle2 { get; set; }
        [XmlElement(ElementName = "StudentSpareFieldTitle3", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StudentSpareFieldTitle3 { get; set; }
        [XmlElement(ElementName = "OptionSpareFieldTitle", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string OptionSpareFieldTitle { get; set; }
        [XmlElement(ElementName = "DOStartDate", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string DOStartDate { get; set; }
        /// <summary>
        /// TimetableNotice may hold multi-line or markup-like text; XmlSerializer escapes markup
        /// characters when writing and restores them when reading, though the XML reader normalizes
        /// CRLF line endings to LF.
        /// </summary>
        [XmlElement(ElementName = "TimetableNotice", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string TimetableNotice { get; set; }
        [XmlElement(ElementName = "DOLastPublishFolder", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string DOLastPublishFolder { get; set; }
    }
}
