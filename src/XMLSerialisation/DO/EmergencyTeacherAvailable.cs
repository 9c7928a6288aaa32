/*
 * Maps one emergency-teacher availability record to and from an XML element in the DOV9 namespace
 * using XmlSerializer. Each property becomes a child element with the same name. Every value is a
 * string, so the availability flag and order number pass through as raw text. Any element missing
 * from the input leaves its property null.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "EmergencyTeacherAvailable")]
    public class EmergencyTeacherAvailable
    {
        [XmlElement(ElementName = "EmergencyTeacherAvailableID", Namespace = "http://www.vendor.example/DOV9")]
        public string EmergencyTeacherAvailableID { get; set; }

        [XmlElement(ElementName = "EmergencyTeacherID", Namespace = "http://www.vendor.example/DOV9")]
        public string EmergencyTeacherID { get; set; }

        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodCode { get; set; }

        [XmlElement(ElementName = "Available", Namespace = "http://www.vendor.example/DOV9")]
        public string Available { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }

        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.vendor.example/DOV9")]
        public string TimeframeOrderNo { get; set; }

        /// <summary>
        /// XmlSerializer needs this public parameterless constructor to create the object before it
        /// fills the properties. No defaults are set, so every property starts out null.
        /// </summary>
        public EmergencyTeacherAvailable()
        {
        }
    }

}
