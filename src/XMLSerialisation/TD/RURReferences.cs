/*
 * Collects RURReference records as flat, repeated RURReference children, with no wrapper element
 * between them and the RURReferences root.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RURReferences", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RURReferences
    {
        [XmlElement(ElementName = "RURReference", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<RURReference> RURReference { get; set; }
    }
}
