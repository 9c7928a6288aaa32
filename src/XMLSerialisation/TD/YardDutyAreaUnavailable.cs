/*
 * Records which teachers are barred from which yard duty areas as TeacherID and YardDutyAreaID
 * pairs, with a container that lists them. Unlike the session form there is no Unavailable flag,
 * so a row carries nothing beyond the pair itself.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "YardDutyAreaUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDutyAreaUnavailable
	{
		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }

		[XmlElement(ElementName = "YardDutyAreaID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutyAreaID { get; set; }
	}

	[XmlRoot(ElementName = "YardDutyAreaUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDutyAreaUnavailables
	{
		/// <summary>
		/// Duplicate pairs are kept as separate entries, because the serializer does not merge
		/// them.
		/// </summary>
		[XmlElement(ElementName = "YardDutyAreaUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<YardDutyAreaUnavailable> YardDutyAreaUnavailable { get; set; }
	}
}
