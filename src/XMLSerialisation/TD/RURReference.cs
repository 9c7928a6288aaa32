/*
 * Pairs an RURID with a ReferenceID as one RURReference element; both stay strings, so "A1" and
 * "a1" are distinct values.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RURReference", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RURReference
    {
        [XmlElement(ElementName = "RURID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RURID { get; set; }
        [XmlElement(ElementName = "ReferenceID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ReferenceID { get; set; }
    }
}
