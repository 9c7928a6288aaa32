/*
 * Maps one Student element to seventeen string properties for XmlSerializer. Name, contact and
 * grouping fields all stay as text, so RollClass and YearLevel hold whatever the element contains
 * rather than references to other records.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Student", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Student
    {
        [XmlElement(ElementName = "StudentID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StudentID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "FirstName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string FirstName { get; set; }
        /// <summary>
        /// PreferredName is a separate element; when it is absent the property stays null, and any
        /// fallback to FirstName is up to the caller.
        /// </summary>
        [XmlElement(ElementName = "PreferredName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string PreferredName { get; set; }
        [XmlElement(ElementName = "MiddleName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MiddleName { get; set; }
        [XmlElement(ElementName = "FamilyName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string FamilyName { get; set; }
        [XmlElement(ElementName = "Gender", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Gender { get; set; }
        /// <summary>
        /// Email is not validated, so any text, including an empty string, is accepted when
        /// reading.
        /// </summary>
        [XmlElement(ElementName = "Email", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Email { get; set; }
        [XmlElement(ElementName = "House", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string House { get; set; }
        /// <summary>
        /// This RollClass is a plain string, not the RollClass type in this namespace, so the
        /// serializer reads only the element text and links no record.
        /// </summary>
        [XmlElement(ElementName = "RollClass", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RollClass { get; set; }
        [XmlElement(ElementName = "YearLevel", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string YearLevel { get; set; }
        [XmlElement(ElementName = "HomeGroup", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string HomeGroup { get; set; }
        [XmlElement(ElementName = "WCSet", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string WCSet { get; set; }
        [XmlElement(ElementName = "BOSCode", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string BOSCode { get; set; }
        /// <summary>
        /// SpareField1 to SpareField3 are separate fixed elements, each read as raw text; a missing
        /// one leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "SpareField1", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SpareField1 { get; set; }
        [XmlElement(ElementName = "SpareField2", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SpareField2 { get; set; }
        [XmlElement(ElementName = "SpareField3", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SpareField3 { get; set; }
    }
}
