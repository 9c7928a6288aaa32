/*
 * Wraps a list of EmergencyTeacherAvailable records under one EmergencyTeacherAvailables root
 * element.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "EmergencyTeacherAvailables")]
    public class EmergencyTeacherAvailables
    {
        /// <summary>
        /// Because this is XmlElement rather than XmlArray, each item is written as a repeated
        /// sibling element directly under the root, with no inner wrapper.
        /// </summary>
        [XmlElement(ElementName = "EmergencyTeacherAvailable", Namespace = "http://www.vendor.example/DOV9")]
        public List<EmergencyTeacherAvailable> EmergencyTeacherAvailable { get; set; }

        public EmergencyTeacherAvailables() { }
    }

}
