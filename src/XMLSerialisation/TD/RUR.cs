/*
 * Maps one RUR element to RURID, Code, Name and RURType strings for XmlSerializer.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RUR", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RUR
    {
        [XmlElement(ElementName = "RURID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RURID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Name { get; set; }
        /// <summary>
        /// RURType is kept as text, so the serializer accepts any value here and does not check it
        /// against a fixed set of types.
        /// </summary>
        [XmlElement(ElementName = "RURType", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RURType { get; set; }
    }
}
