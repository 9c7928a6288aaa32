namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "EmergencyTeacherAvailables")]
    public class EmergencyTeacherAvailables
    {
        /// <summary>
        /// A single object, not a list: if the input repeats this element, a later one replaces the
        /// earlier one.
        /// </summary>
        [XmlElement(ElementName = "EmergencyTeacherAvailable", Namespace = "http://www.vendor.example/DOV9")]
        public EmergencyTeacherAvailable EmergencyTeacherAvailable { get; set; }

        public EmergencyTeacherAvailables() { }//EmergencyTeacherAvailables()
    }

}
