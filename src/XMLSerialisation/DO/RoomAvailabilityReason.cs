/*
 * Maps one room availability reason, consisting of an ID, a short code and a name, to and from a
 * RoomAvailabilityReason XML element. All three are stored as strings.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomAvailabilityReason")]
    public class RoomAvailabilityReason
    {
        /// <summary>
        /// The element name RoomAvailablityReasonID is spelled exactly as the one RoomAvailable
        /// uses. Any document must match this spelling for the value to bind.
        /// </summary>
        [XmlElement(ElementName = "RoomAvailablityReasonID", Namespace = "http://www.vendor.example/DOV9")]
        public string RoomAvailablityReasonID { get; set; }

        [XmlElement(ElementName = "Code", Namespace = "http://www.vendor.example/DOV9")]
        public string Code { get; set; }

        [XmlElement(ElementName = "Name", Namespace = "http://www.vendor.example/DOV9")]
        public string Name { get; set; }

        public RoomAvailabilityReason()
        {
        }
    }
}
