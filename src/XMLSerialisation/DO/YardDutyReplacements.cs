/*
 * XmlSerializer mapping for yard duty replacements in the DOV9 namespace, with a plural wrapper
 * holding the repeated YardDutyReplacement elements. A replacement identifies a duty and its
 * period and session, and names a replacement teacher and a reference teacher. It also carries
 * load, count and in-lieu values, notes, an index, a not-required flag, an activity code and a
 * duplicate link. Like the other records here, it ends with the archive and timeframe fields. All
 * values are strings, so every number or flag reaches callers unparsed.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "YardDutyReplacement", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class YardDutyReplacement {
        /// <summary>
        /// Identifier of this replacement; DuplicateReplacementID below is a separate string in the
        /// same text form.
        /// </summary>
        [XmlElement(ElementName = "YardDutyReplacementID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string YardDutyReplacementID { get; set; }
        /// <summary>
        /// YardDutyCode uses the same element name as on YardDutyCancellation.
        /// </summary>
        [XmlElement(ElementName = "YardDutyCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string YardDutyCode { get; set; }
        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodCode { get; set; }
        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodNo { get; set; }
        [XmlElement(ElementName = "Precedes", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Precedes { get; set; }
        [XmlElement(ElementName = "SessionNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string SessionNo { get; set; }
        /// <summary>
        /// ReplacementTeacherCode and ReferenceTeacherCode are separate elements, so the two
        /// teacher codes are stored independently.
        /// </summary>
        [XmlElement(ElementName = "ReplacementTeacherCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ReplacementTeacherCode { get; set; }
        /// <summary>
        /// Load, Count and InLieu are each kept as text; nothing here computes one from another.
        /// </summary>
        [XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Load { get; set; }
        [XmlElement(ElementName = "Count", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Count { get; set; }
        [XmlElement(ElementName = "InLieu", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string InLieu { get; set; }
        /// <summary>
        /// Notes is stored as free text exactly as received.
        /// </summary>
        [XmlElement(ElementName = "Notes", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Notes { get; set; }
        /// <summary>
        /// Index and NotRequired are strings, so any ordering or flag meaning is applied by the
        /// consuming code.
        /// </summary>
        [XmlElement(ElementName = "Index", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Index { get; set; }
        [XmlElement(ElementName = "NotRequired", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NotRequired { get; set; }
        [XmlElement(ElementName = "ActivityCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ActivityCode { get; set; }
        [XmlElement(ElementName = "ReferenceTeacherCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ReferenceTeacherCode { get; set; }
        /// <summary>
        /// Stored as text only; no link to another replacement is resolved here.
        /// </summary>
        [XmlElement(ElementName = "DuplicateReplacementID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string DuplicateReplacementID { get; set; }
        /// <summary>
        /// ArchiveTimetableReference, ArchiveErrorType and TimeframeOrderNo use the same element
        /// names as on TeacherAbsence and YardDutyCancellation.
        /// </summary>
        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveTimetableReference { get; set; }
        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveErrorType { get; set; }
        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
    }

    [XmlRoot(ElementName = "YardDutyReplacements", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class YardDutyReplacements
    {
        /// <summary>
        /// Each YardDutyReplacement element becomes one list item directly under the
        /// YardDutyReplacements root.
        /// </summary>
        [XmlElement(ElementName = "YardDutyReplacement", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<YardDutyReplacement> YardDutyReplacement { get; set; }
    }
}
