/*
 * Maps one MRCG element to four string fields for XmlSerializer. Matching uses both the element
 * name and the TDV9 namespace, so a Code element without that namespace, or with other casing, is
 * skipped and its property stays null.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MRCG", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MRCG
    {
        [XmlElement(ElementName = "MRCGID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MRCGID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "DefaultCode", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string DefaultCode { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Name { get; set; }
    }
}
