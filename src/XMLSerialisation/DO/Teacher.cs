/*
 * Carries one teacher's record as XML: code, eligibility, priority, an uncounted flag, a per-cycle
 * limit and an overall limit, and three phone numbers. All values are strings for XmlSerializer,
 * so the priority and limits are not parsed as numbers here.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "Teacher")]
    public class Teacher
    {
        [XmlElement(ElementName = "Code", Namespace = "http://www.vendor.example/DOV9")]
        public string Code { get; set; }

        [XmlElement(ElementName = "Eligible", Namespace = "http://www.vendor.example/DOV9")]
        public string Eligible { get; set; }

        [XmlElement(ElementName = "Priority", Namespace = "http://www.vendor.example/DOV9")]
        public string Priority { get; set; }

        [XmlElement(ElementName = "Uncounted", Namespace = "http://www.vendor.example/DOV9")]
        public string Uncounted { get; set; }

        /// <summary>
        /// CycleLimit and OverallLimit are separate elements. This class does not check that one
        /// stays within the other.
        /// </summary>
        [XmlElement(ElementName = "CycleLimit", Namespace = "http://www.vendor.example/DOV9")]
        public string CycleLimit { get; set; }

        [XmlElement(ElementName = "OverallLimit", Namespace = "http://www.vendor.example/DOV9")]
        public string OverallLimit { get; set; }

        /// <summary>
        /// Phone, Mobile and OtherPhone are free text. No format is applied on read or write.
        /// </summary>
        [XmlElement(ElementName = "Phone", Namespace = "http://www.vendor.example/DOV9")]
        public string Phone { get; set; }

        [XmlElement(ElementName = "Mobile", Namespace = "http://www.vendor.example/DOV9")]
        public string Mobile { get; set; }

        [XmlElement(ElementName = "OtherPhone", Namespace = "http://www.vendor.example/DOV9")]
        public string OtherPhone { get; set; }

        /// <summary>
        /// XmlSerializer uses this constructor before assigning properties. Any element absent from
        /// the input stays null.
        /// </summary>
        public Teacher()
        {
        }
    }

}
