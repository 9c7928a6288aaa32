/*
 * Collects RUR records as repeated RUR children directly under an RURs root element.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RURs", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RURs
    {
        [XmlElement(ElementName = "RUR", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<RUR> RUR { get; set; }
    }
}
