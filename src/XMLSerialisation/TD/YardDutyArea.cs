/*
 * Maps yard duty areas, each with an ID, code, name and site, and the YardDutyAreas list onto
 * strings for XmlSerializer. YardDuty and YardDutyAreaUnavailable records refer to these areas
 * through YardDutyAreaID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "YardDutyArea", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDutyArea
	{
		[XmlElement(ElementName = "YardDutyAreaID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutyAreaID { get; set; }

		[XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Code { get; set; }

		[XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Name { get; set; }

		/// <summary>
		/// Site is stored as given. An absent Site element leaves it null, and a null Site is
		/// omitted on writing.
		/// </summary>
		[XmlElement(ElementName = "Site", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Site { get; set; }
	}

	[XmlRoot(ElementName = "YardDutyAreas", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDutyAreas
	{
		[XmlElement(ElementName = "YardDutyArea", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<YardDutyArea> YardDutyArea { get; set; }
	}
}
