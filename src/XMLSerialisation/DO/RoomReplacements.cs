/*
 * Holds a list of RoomReplacement records under a RoomReplacements root in the DOV9 namespace.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "RoomReplacements")]
    public class RoomReplacements
    {
        /// <summary>
        /// Inside this list, items take the element name given by this attribute rather than the
        /// name in the item class's XmlRoot, and they are written as repeated siblings under the
        /// root.
        /// </summary>
        [XmlElement(ElementName = "RoomReplacements", Namespace = "http://www.vendor.example/DOV9")]
        public List<RoomReplacement> RoomReplacement { get; set; }

        public RoomReplacements()
        {
        }
    }

}
