/*
 * Describes a yard duty assignment, which joins an area, a session and a teacher by their ID
 * strings and adds a load, together with the YardDuties container. XmlSerializer copies the IDs
 * verbatim, so the YardDutyArea, YardDutySession and Teacher records they point at must be looked
 * up separately.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "YardDuty", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDuty
	{
		[XmlElement(ElementName = "YardDutyID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutyID { get; set; }

		/// <summary>
		/// YardDutyAreaID and YardDutySessionID correspond to the ID elements of YardDutyArea and
		/// YardDutySession, which are also strings.
		/// </summary>
		[XmlElement(ElementName = "YardDutyAreaID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutyAreaID { get; set; }

		[XmlElement(ElementName = "YardDutySessionID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutySessionID { get; set; }

		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }

		[XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Load { get; set; }
	}

	[XmlRoot(ElementName = "YardDuties", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDuties
	{
		[XmlElement(ElementName = "YardDuty", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<YardDuty> YardDuty { get; set; }
	}
}
