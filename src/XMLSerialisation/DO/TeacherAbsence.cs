/*
 * XmlSerializer mappings for teacher absence records and absence reasons, in the DOV9 namespace.
 * Each record type has a plural wrapper class whose list collects the repeated child elements
 * directly under the wrapper's root. Binding depends on ElementName and Namespace, not on the C#
 * property names. All values are strings, so any numeric or flag meaning is applied by the code
 * that reads them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    /// <summary>
    /// If the namespace on the root or on any element is changed, matching XML no longer binds to
    /// these properties.
    /// </summary>
    [XmlRoot(ElementName = "TeacherAbsence", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TeacherAbsence
    {
        /// <summary>
        /// Identifier of this absence record, kept as text exactly as it appears in the XML.
        /// </summary>
        [XmlElement(ElementName = "TeacherAbsenceID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TeacherAbsenceID { get; set; }
        [XmlElement(ElementName = "TeacherCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TeacherCode { get; set; }
        /// <summary>
        /// SessionNo, Precedes, PeriodCode and PeriodNo use the same element names in
        /// YardDutyCancellation and YardDutyReplacement, so the three records line up on those
        /// fields.
        /// </summary>
        [XmlElement(ElementName = "SessionNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string SessionNo { get; set; }
        [XmlElement(ElementName = "Precedes", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Precedes { get; set; }
        [XmlElement(ElementName = "IsYardDuty", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string IsYardDuty { get; set; }
        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodCode { get; set; }
        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodNo { get; set; }
        /// <summary>
        /// Uses the same element name as the identifier on TeacherAbsenceReason below.
        /// </summary>
        [XmlElement(ElementName = "TeacherAbsenceReasonID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TeacherAbsenceReasonID { get; set; }
        /// <summary>
        /// Counted also appears on TeacherAbsenceReason; the two are separate strings, and nothing
        /// here copies one into the other.
        /// </summary>
        [XmlElement(ElementName = "Counted", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Counted { get; set; }
        [XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Load { get; set; }
        /// <summary>
        /// ArchiveTimetableReference, ArchiveErrorType and TimeframeOrderNo are repeated with the
        /// same element names on both yard duty record types.
        /// </summary>
        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveTimetableReference { get; set; }
        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveErrorType { get; set; }
        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
    }

    /// <summary>
    /// A reason entry has an identifier, a code, a display name and its own Counted value, all as
    /// strings.
    /// </summary>
    [XmlRoot(ElementName = "TeacherAbsenceReason", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TeacherAbsenceReason
    {
        [XmlElement(ElementName = "TeacherAbsenceReasonID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TeacherAbsenceReasonID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Name { get; set; }
        [XmlElement(ElementName = "Counted", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Counted { get; set; }
    }

    [XmlRoot(ElementName = "TeacherAbsenceReasons", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TeacherAbsenceReasons
    {
        /// <summary>
        /// XmlElement on a List writes each reason as a repeated element directly under
        /// TeacherAbsenceReasons, with no extra container element between them.
        /// </summary>
        [XmlElement(ElementName = "TeacherAbsenceReason", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<TeacherAbsenceReason> TeacherAbsenceReason { get; set; }
    }

    [XmlRoot(ElementName = "TeacherAbsences", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TeacherAbsences
    {
        /// <summary>
        /// Same repeated-element layout as TeacherAbsenceReasons, applied to absence records.
        /// </summary>
        [XmlElement(ElementName = "TeacherAbsence", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<TeacherAbsence> TeacherAbsence { get; set; }
    }
}
