/*
 * Maps a single year level, an ID and code pair, for XmlSerializer. The XmlRoot applies only when
 * a YearLevel is serialised on its own; otherwise the parent's element name is used.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "YearLevel", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YearLevel
	{
		[XmlElement(ElementName = "YearLevelID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YearLevelID { get; set; }

		[XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Code { get; set; }
	}
}
