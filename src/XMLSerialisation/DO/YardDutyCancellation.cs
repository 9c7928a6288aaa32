/*
 * XmlSerializer mapping for yard duty cancellations in the DOV9 namespace, with a plural wrapper
 * that lists the repeated YardDutyCancellation elements. A cancellation names an area, a period, a
 * session, a duty code and a teacher, plus a reason identifier. It also carries the same three
 * archive and timeframe fields as TeacherAbsence. Every field is a string bound only by its XML
 * element name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "YardDutyCancellation", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class YardDutyCancellation {
        /// <summary>
        /// AreaName is text, not a code, so matching on it depends on the exact spelling in the
        /// XML.
        /// </summary>
        [XmlElement(ElementName = "AreaName", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string AreaName { get; set; }
        /// <summary>
        /// PeriodCode, PeriodNo, Precedes and SessionNo share their element names with
        /// TeacherAbsence and YardDutyReplacement.
        /// </summary>
        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodCode { get; set; }
        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodNo { get; set; }
        [XmlElement(ElementName = "Precedes", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Precedes { get; set; }
        [XmlElement(ElementName = "YardDutyCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string YardDutyCode { get; set; }
        [XmlElement(ElementName = "SessionNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string SessionNo { get; set; }
        [XmlElement(ElementName = "TeacherCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TeacherCode { get; set; }
        /// <summary>
        /// CancelReasonID is stored as text, and no lookup against a reason list happens here.
        /// </summary>
        [XmlElement(ElementName = "CancelReasonID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string CancelReasonID { get; set; }
        /// <summary>
        /// Same element names as the archive fields on TeacherAbsence and YardDutyReplacement.
        /// </summary>
        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveTimetableReference { get; set; }
        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ArchiveErrorType { get; set; }
        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
    }

    [XmlRoot(ElementName = "YardDutyCancellations", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class YardDutyCancellations
    {
        /// <summary>
        /// Each YardDutyCancellation element becomes one list item directly under the
        /// YardDutyCancellations root.
        /// </summary>
        [XmlElement(ElementName = "YardDutyCancellation", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<YardDutyCancellation> YardDutyCancellation { get; set; }
    }
}
