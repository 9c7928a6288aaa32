/*
 * Maps one attendance-change record between XML and an object for XmlSerializer. Each public
 * property binds to the child element of the same name in one fixed namespace. Every value is kept
 * as text. Records are usually read or written as items of the AttendenceChanges list.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    /// <summary>
    /// The root name and namespace apply only when this type is serialized on its own. Inside
    /// AttendenceChanges, the element name comes from that list's XmlElement attribute, which gives
    /// the same name.
    /// </summary>
    [XmlRoot(ElementName = "AttendenceChange", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class AttendenceChange
    {
        [XmlElement(ElementName = "StudentCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string StudentCode { get; set; }

        /// <summary>
        /// The Normal* and New* values are independent strings, and nothing here requires one to be
        /// set when the other is.
        /// </summary>
        [XmlElement(ElementName = "NormalPeriodCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NormalPeriodCode { get; set; }

        [XmlElement(ElementName = "NormalRollClassCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NormalRollClassCode { get; set; }

        [XmlElement(ElementName = "NormalClassCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NormalClassCode { get; set; }

        [XmlElement(ElementName = "NormalClassGroupRowID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NormalClassGroupRowID { get; set; }

        [XmlElement(ElementName = "NewRollClassCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NewRollClassCode { get; set; }

        [XmlElement(ElementName = "NewClassCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NewClassCode { get; set; }

        [XmlElement(ElementName = "NewClassGroupRowID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NewClassGroupRowID { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveErrorType { get; set; }

        /// <summary>
        /// TimeframeOrderNo is kept as a string, so empty or non-numeric text deserializes without
        /// error. Callers must parse it before treating it as a number.
        /// </summary>
        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
    }
}
