/*
 * Collects RoomAvailable records under one RoomAvailables root in the DOV9 namespace.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomAvailables")]
    public class RoomAvailables
    {
        /// <summary>
        /// Each record is written as a repeated RoomAvailable element directly beneath the root.
        /// </summary>
        [XmlElement(ElementName = "RoomAvailable", Namespace = "http://www.vendor.example/DOV9")]
        public List<RoomAvailable> RoomAvailable { get; set; }

        public RoomAvailables()
        {
        }

    }

}
