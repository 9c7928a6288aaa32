/*
 * XmlSerializer mapping for a single UnsupervisedClasses element in the DOV9 namespace. It holds a
 * class code, a roll class code and a class group row identifier as strings. It has no plural
 * wrapper, so it maps one element only.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "UnsupervisedClasses", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class UnsupervisedClasses
    {
        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ClassCode { get; set; }
        [XmlElement(ElementName = "RollClassCode", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string RollClassCode { get; set; }
        [XmlElement(ElementName = "ClassGroupRowID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ClassGroupRowID { get; set; }
    }
}
