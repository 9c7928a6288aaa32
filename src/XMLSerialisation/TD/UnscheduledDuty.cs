/*
 * Binds unscheduled duties and the UnscheduledDuties list that holds them. Each duty has its own
 * ID, a TeacherID, a code, a name and a load, and unlike Timetable rows it carries no PeriodID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "UnscheduledDuty", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class UnscheduledDuty
	{
		[XmlElement(ElementName = "UnscheduledDutyID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string UnscheduledDutyID { get; set; }

		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }

		[XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Code { get; set; }

		[XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Name { get; set; }

		/// <summary>
		/// Load is text, so adding it to other loads requires the caller to parse it. A missing
		/// element leaves it null.
		/// </summary>
		[XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Load { get; set; }
	}

	[XmlRoot(ElementName = "UnscheduledDuties", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class UnscheduledDuties
	{
		[XmlElement(ElementName = "UnscheduledDuty", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<UnscheduledDuty> UnscheduledDuty { get; set; }
	}
}
