/*
 * Collects each YearLevel element found directly under YearLevels, one list entry per element,
 * kept in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "YearLevels", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YearLevels
	{
		[XmlElement(ElementName = "YearLevel", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<YearLevel> YearLevel { get; set; }
	}
}
