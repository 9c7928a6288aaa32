/*
 * Carries one lesson cancellation as XML. The lesson is located by class code, class group row,
 * roll class and period fields, and the cancel reason is linked by its ID. All values stay
 * strings, so numeric-looking fields such as PeriodNo are neither parsed nor checked here.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "LessonCancellation")]
    public class LessonCancellation
    {
        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassCode { get; set; }

        [XmlElement(ElementName = "ClassGroupRowID", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassGroupRowID { get; set; }

        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodCode { get; set; }

        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodNo { get; set; }

        [XmlElement(ElementName = "RollClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string RollClassCode { get; set; }

        /// <summary>
        /// Only the reason's identifier is carried, as text. The class does not check that it
        /// matches any known reason.
        /// </summary>
        [XmlElement(ElementName = "CancelReasonID", Namespace = "http://www.vendor.example/DOV9")]
        public string CancelReasonID { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }

        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.vendor.example/DOV9")]
        public string TimeframeOrderNo { get; set; }
        /// <summary>
        /// The parameterless constructor lets XmlSerializer create the record during
        /// deserialisation. It sets nothing, so absent elements stay null.
        /// </summary>
        public LessonCancellation()
        {
        }
    }

}
