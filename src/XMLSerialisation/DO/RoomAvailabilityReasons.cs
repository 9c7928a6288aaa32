namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomAvailabilityReasons")]
    public class RoomAvailabilityReasons
    {
        /// <summary>
        /// Holds only one reason; repeated elements are not collected.
        /// </summary>
        [XmlElement(ElementName = "RoomAvailabilityReason", Namespace = "http://www.vendor.example/DOV9")]
        public RoomAvailabilityReason RoomAvailabilityReason { get; set; }
        public RoomAvailabilityReasons() { }
    }

}
