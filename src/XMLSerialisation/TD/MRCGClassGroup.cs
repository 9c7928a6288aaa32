/*
 * Pairs an MRCGID string with a ClassGroupID string as one MRCGClassGroup element; both stay text,
 * so IDs such as "07" and "7" count as different when compared.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "MRCGClassGroup", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class MRCGClassGroup
    {
        [XmlElement(ElementName = "MRCGID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string MRCGID { get; set; }
        [XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string ClassGroupID { get; set; }
    }
}
