/*
 * Describes one period replacement as XML. It records which roll class, class and class group row
 * in which period is covered, and by which replacement teacher. It also carries fields such as
 * Load, Count, InLieu and NotRequired. XmlSerializer maps each property to a same-named child
 * element in the DOV9 namespace. Every value is a string, so flags and numbers are written and
 * read as raw text. Elements missing from the input leave their properties null, and null
 * properties are left out when writing.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "PeriodReplacement")]
    public class PeriodReplacement
    {
        [XmlElement(ElementName = "PeriodReplacementID", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodReplacementID { get; set; }

        [XmlElement(ElementName = "RollClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string RollClassCode { get; set; }

        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassCode { get; set; }

        [XmlElement(ElementName = "ClassGroupRowID", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassGroupRowID { get; set; }

        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodCode { get; set; }

        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodNo { get; set; }

        /// <summary>
        /// ReplacementTeacherCode and ReferenceTeacherCode are separate elements. This class does
        /// not link or compare the two.
        /// </summary>
        [XmlElement(ElementName = "ReplacementTeacherCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ReplacementTeacherCode { get; set; }

        [XmlElement(ElementName = "Load", Namespace = "http://www.vendor.example/DOV9")]
        public string Load { get; set; }

        [XmlElement(ElementName = "Count", Namespace = "http://www.vendor.example/DOV9")]
        public string Count { get; set; }

        [XmlElement(ElementName = "InLieu", Namespace = "http://www.vendor.example/DOV9")]
        public string InLieu { get; set; }

        [XmlElement(ElementName = "Notes", Namespace = "http://www.vendor.example/DOV9")]
        public string Notes { get; set; }

        [XmlElement(ElementName = "Index", Namespace = "http://www.vendor.example/DOV9")]
        public string Index { get; set; }

        [XmlElement(ElementName = "NotRequired", Namespace = "http://www.vendor.example/DOV9")]
        public string NotRequired { get; set; }

        /// <summary>
        /// DuplicateReplacementID is a plain string. Nothing here checks that it matches the
        /// PeriodReplacementID of another record.
        /// </summary>
        [XmlElement(ElementName = "DuplicateReplacementID", Namespace = "http://www.vendor.example/DOV9")]
        public string DuplicateReplacementID { get; set; }

        [XmlElement(ElementName = "ActivityCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ActivityCode { get; set; }

        [XmlElement(ElementName = "ReferenceTeacherCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ReferenceTeacherCode { get; set; }

        /// <summary>
        /// The element is named IsComposites (plural), whereas RoomReplacement uses IsComposite. A
        /// document must use this exact spelling or the value is not bound.
        /// </summary>
        [XmlElement(ElementName = "IsComposites", Namespace = "http://www.vendor.example/DOV9")]
        public string IsComposites { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }
        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.vendor.example/DOV9")]
        public string TimeframeOrderNo { get; set; }

        /// <summary>
        /// XmlSerializer calls this constructor before setting properties. It assigns nothing, so
        /// every field defaults to null.
        /// </summary>
        public PeriodReplacement()
        {
        }
    }

}
