/*
 * Maps one room edit for a lesson to XML. The lesson is located by class, class group row, roll
 * class and period fields, and the new room is given by ReplacementRoomCode. All values are
 * strings, and the class does no lookups or validation.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomEdit")]
    public class RoomEdit
    {
        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassCode { get; set; }

        [XmlElement(ElementName = "ClassGroupRowID", Namespace = "http://www.vendor.example/DOV9")]
        public string ClassGroupRowID { get; set; }

        [XmlElement(ElementName = "RollClassCode", Namespace = "http://www.vendor.example/DOV9")]
        public string RollClassCode { get; set; }

        [XmlElement(ElementName = "PeriodCode", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodCode { get; set; }

        [XmlElement(ElementName = "PeriodNo", Namespace = "http://www.vendor.example/DOV9")]
        public string PeriodNo { get; set; }

        /// <summary>
        /// Only the replacement room's code is carried. The class does not confirm that the room
        /// exists or is free in that period.
        /// </summary>
        [XmlElement(ElementName = "ReplacementRoomCode", Namespace = "http://www.vendor.example/DOV9")]
        public string ReplacementRoomCode { get; set; }

        [XmlElement(ElementName = "ArchiveTimetableReference", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveTimetableReference { get; set; }

        [XmlElement(ElementName = "ArchiveErrorType", Namespace = "http://www.vendor.example/DOV9")]
        public string ArchiveErrorType { get; set; }

        [XmlElement(ElementName = "TimeframeOrderNo", Namespace = "http://www.vendor.example/DOV9")]
        public string TimeframeOrderNo { get; set; }

        /// <summary>
        /// XmlSerializer needs this constructor to instantiate the record. It leaves every property
        /// null.
        /// </summary>
        public RoomEdit()
        {
        }
    }

}
