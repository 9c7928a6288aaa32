/*
 * Holds a list of EmergencyTeacher records serialised under an EmergencyTeachers root in the DOV9
 * namespace.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "EmergencyTeachers")]
    public class EmergencyTeachers
    {
        /// <summary>
        /// Items appear as flat, repeated EmergencyTeacher elements under the root. A null list
        /// writes no child elements.
        /// </summary>
        [XmlElement(ElementName = "EmergencyTeacher", Namespace = "http://www.vendor.example/DOV9")]
        public List<EmergencyTeacher> EmergencyTeacher { get; set; }

        public EmergencyTeachers()
        {
        }

    }

}
