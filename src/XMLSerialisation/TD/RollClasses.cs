/*
 * Holds RollClass records as repeated RollClass child elements; the list is filled in document
 * order when read.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "RollClasses", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class RollClasses
    {
        [XmlElement(ElementName = "RollClass", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<RollClass> RollClass { get; set; }
    }
}
