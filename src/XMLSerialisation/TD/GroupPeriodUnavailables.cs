/*
 * XmlElement on the List makes each GroupPeriodUnavailable a direct, repeated child with no
 * wrapper element, so a null list and an empty list both serialize to no children.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "GroupPeriodUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class GroupPeriodUnavailables
    {
        [XmlElement(ElementName = "GroupPeriodUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<GroupPeriodUnavailable> GroupPeriodUnavailable { get; set; }
    }
}
