/*
 * Represents one load adjustment tied to a teacher by TeacherCode, with Load, Count and Notes held
 * as text for XmlSerializer. It has the archive reference and error type elements, but unlike
 * several sibling records it has no TimeframeOrderNo element.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "LoadAdjustment")]
    public class LoadAdjustment
    {
        [XmlElement(ElementName = "LoadAdjustmentID", Namespace = "http://www.vendor.example/DOV9")]
        public string LoadAdjustmentID { get; set; }

        [XmlElement(ElementName = "TeacherCode", Namespace = "http://www.vendor.example/DOV9")]
        public string TeacherCode { get; set; }

        /// <summary>
        /// Load and Count are strings, so the serialiser writes them exactly as set and does not
        /// check that they are numbers.
        /// </summary>
        [XmlElement(ElementName = "Load", Namespace = "http://www.vendor.example/DOV9")]
        public string Load { get; set; }

        [XmlElement(ElementName = "Count", Namespace = "http://www.vendor.example/DOV9")]
        public string Count { get; set; }

        [XmlElement(ElementName = "Notes", Namespace = "http://www.vendor.example/DOV9")]
        public string Notes { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }

        public LoadAdjustment()
        {
        }
    }

}
