/*
 * Wraps RoomAvailabilityReason records under a RoomAvailabilityReasons root for XmlSerializer.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomAvailabilityReasons")]
    public class RoomAvailabilityReasons
    {
        /// <summary>
        /// Items are written as repeated RoomAvailabilityReason elements with no wrapping element.
        /// A null list writes none.
        /// </summary>
        [XmlElement(ElementName = "RoomAvailabilityReason", Namespace = "http://www.vendor.example/DOV9")]
        public List<RoomAvailabilityReason> RoomAvailabilityReason { get; set; }
        public RoomAvailabilityReasons() { }
    }

}
