/*
 * Holds general configuration as a single Settings XML element. It contains a start and finish
 * date with a Continuous flag, a start day, and one Use flag for each weekday from Sunday to
 * Saturday. It also has three spare field names, an emergency teacher name, an active date and an
 * archive path. XmlSerializer maps each string property to a same-named element in the DOV9
 * namespace. Dates and flags are kept as text, with no format enforced.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "Settings")]
    public class Settings
    {
        [XmlElement(ElementName = "StartDate", Namespace = "http://www.vendor.example/DOV9")]
        public string StartDate { get; set; }

        /// <summary>
        /// FinishDate is not compared with StartDate here, so a finish date earlier than the start
        /// passes through unchanged.
        /// </summary>
        [XmlElement(ElementName = "FinishDate", Namespace = "http://www.vendor.example/DOV9")]
        public string FinishDate { get; set; }

        [XmlElement(ElementName = "Continuous", Namespace = "http://www.vendor.example/DOV9")]
        public string Continuous { get; set; }

        [XmlElement(ElementName = "StartDay", Namespace = "http://www.vendor.example/DOV9")]
        public string StartDay { get; set; }

        /// <summary>
        /// The seven Use flags are independent strings. Nothing here requires at least one day to
        /// be enabled or ties them to StartDay.
        /// </summary>
        [XmlElement(ElementName = "UseSunday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseSunday { get; set; }

        [XmlElement(ElementName = "UseMonday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseMonday { get; set; }

        [XmlElement(ElementName = "UseTuesday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseTuesday { get; set; }

        [XmlElement(ElementName = "UseWednesday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseWednesday { get; set; }

        [XmlElement(ElementName = "UseThursday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseThursday { get; set; }

        [XmlElement(ElementName = "UseFriday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseFriday { get; set; }

        [XmlElement(ElementName = "UseSaturday", Namespace = "http://www.vendor.example/DOV9")]
        public string UseSaturday { get; set; }

        /// <summary>
        /// The three numbered spare field name elements are separate strings, each bound only to
        /// its own element name.
        /// </summary>
        [XmlElement(ElementName = "EmergencyTeacherSpareFieldName1", Namespace = "http://www.vendor.example/DOV9")]
        public string EmergencyTeacherSpareFieldName1 { get; set; }

        [XmlElement(ElementName = "EmergencyTeacherSpareFieldName2", Namespace = "http://www.vendor.example/DOV9")]
        public string EmergencyTeacherSpareFieldName2 { get; set; }

        [XmlElement(ElementName = "EmergencyTeacherSpareFieldName3", Namespace = "http://www.vendor.example/DOV9")]
        public string EmergencyTeacherSpareFieldName3 { get; set; }

        [XmlElement(ElementName = "EmergencyTeacherName", Namespace = "http://www.vendor.example/DOV9")]
        public string EmergencyTeacherName { get; set; }

        [XmlElement(ElementName = "ActiveDate", Namespace = "http://www.vendor.example/DOV9")]
        public string ActiveDate { get; set; }

        /// <summary>
        /// ArchivePath is stored as a plain string. No check is made that the path exists or is
        /// well formed.
        /// </summary>
        [XmlElement(ElementName = "ArchivePath", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchivePath { get; set; }
        /// <summary>
        /// XmlSerializer needs this constructor to create the Settings object. Any element not
        /// present in the XML leaves its property null.
        /// </summary>
        public Settings()
        {
        }
    }

}
