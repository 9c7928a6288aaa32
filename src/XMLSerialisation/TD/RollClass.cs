/*
 * Maps one RollClass element to RollClassID, Code, Name and YearLevelID strings through
 * XmlSerializer.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RollClass", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RollClass
    {
        [XmlElement(ElementName = "RollClassID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RollClassID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Name { get; set; }
        /// <summary>
        /// YearLevelID is a string rather than a nested object, so the serializer reads only its
        /// text and resolves nothing.
        /// </summary>
        [XmlElement(ElementName = "YearLevelID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string YearLevelID { get; set; }
    }
}
