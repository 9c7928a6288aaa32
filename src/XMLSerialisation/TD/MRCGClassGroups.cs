/*
 * Wraps MRCGClassGroup records, each written as a direct MRCGClassGroup child element; XmlRoot
 * names the element only when this class is the object being serialized.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MRCGClassGroups", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MRCGClassGroups
    {
        [XmlElement(ElementName = "MRCGClassGroup", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<MRCGClassGroup> MRCGClassGroup { get; set; }
    }
}
