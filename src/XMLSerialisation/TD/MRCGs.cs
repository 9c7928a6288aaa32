/*
 * Collects MRCG records as repeated MRCG child elements directly under an MRCGs root, with no list
 * element in between.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MRCGs", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MRCGs
    {
        [XmlElement(ElementName = "MRCG", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<MRCG> MRCG { get; set; }
    }
}
