/*
 * Describes one room replacement for a lesson in a given period and session. It gives both the
 * timetabled and replacement room codes, plus notes and a composite flag. XmlSerializer maps each
 * string property to a child element in the DOV9 namespace. No conversion or checking happens in
 * this class.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomReplacements")]
    public class RoomReplacement
    {
        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodCode { get; set; }

        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodNo { get; set; }

        [XmlElement(ElementName = "SessionNo", Namespace = "http://www.vendor.example/DOV9")]
        public string SessionNo { get; set; }

        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassCode { get; set; }

        [XmlElement(ElementName = "ClassGroupRowID", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassGroupRowID { get; set; }

        [XmlElement(ElementName = "ReplacementRoomCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ReplacementRoomCode { get; set; }

        /// <summary>
        /// This sits beside ReplacementRoomCode so that one record carries both room codes. The
        /// class neither compares them nor requires them to differ.
        /// </summary>
        [XmlElement(ElementName = "TimetabledRoomCode", Namespace = "http://www.vendor.example/DOV9")]
        public string TimetabledRoomCode { get; set; }

        [XmlElement(ElementName = "Notes", Namespace = "http://www.vendor.example/DOV9")]
        public string Notes { get; set; }

        /// <summary>
        /// The composite flag is plain text. Whatever string the document holds is kept as is.
        /// </summary>
        [XmlElement(ElementName = "IsComposite", Namespace = "http://www.vendor.example/DOV9")]
        public string IsComposite { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }

        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.vendor.example/DOV9")]
        public string TimeframeOrderNo { get; set; }

        /// <summary>
        /// The parameterless constructor lets XmlSerializer create the object. No defaults are
        /// applied.
        /// </summary>
        public RoomReplacement()
        {
        }
    }

}
