/*
 * Records whether a room is available in one slot. The slot is located by room code, period code
 * and number, session number and timeframe order, with an optional yard duty code and Precedes
 * value. A reason can be referenced by ID. Every field is a string handled by XmlSerializer, so
 * Available is written and read as text rather than a bool.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomAvailable")]
    public class RoomAvailable
    {
        [XmlElement(ElementName = "RoomCode", Namespace = "http://www.vendor.example/DOV9")]
        public string RoomCode { get; set; }

        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodCode { get; set; }

        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodNo { get; set; }

        [XmlElement(ElementName = "YardDutyCode", Namespace = "http://www.vendor.example/DOV9")]
        public string YardDutyCode { get; set; }

        [XmlElement(ElementName = "Precedes", Namespace = "http://www.vendor.example/DOV9")]
        public string Precedes { get; set; }

        [XmlElement(ElementName = "SessionNo", Namespace = "http://www.vendor.example/DOV9")]
        public string SessionNo { get; set; }

        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.vendor.example/DOV9")]
        public string TimeframeOrderNo { get; set; }

        /// <summary>
        /// This element shares its exact name with the ID element in RoomAvailabilityReason, so the
        /// two carry their values under matching element names.
        /// </summary>
        [XmlElement(ElementName = "RoomAvailablityReasonID", Namespace = "http://www.vendor.example/DOV9")]
        public string RoomAvailablityReasonID { get; set; }

        /// <summary>
        /// Available holds whatever text the document supplies. No true/false values are enforced
        /// here.
        /// </summary>
        [XmlElement(ElementName = "Available", Namespace = "http://www.vendor.example/DOV9")]
        public string Available { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }

        /// <summary>
        /// A public parameterless constructor is required by XmlSerializer. Properties not present
        /// in the XML stay null after deserialisation.
        /// </summary>
        public RoomAvailable()
        {
        }
    }

}
