/*
 * Holds yard duty exclusions that pair a TeacherID with a YardDutySessionID and an Unavailable
 * flag, plus the container that lists them. Both IDs are plain strings with no link to Teacher or
 * YardDutySession objects, so any matching has to be done by the caller.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "TeacherYardDutyUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TeacherYardDutyUnavailable
	{
		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }

		[XmlElement(ElementName = "YardDutySessionID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutySessionID { get; set; }

		[XmlElement(ElementName = "Unavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Unavailable { get; set; }
	}

	[XmlRoot(ElementName = "TeacherYardDutyUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TeacherYardDutyUnavailables
	{
		/// <summary>
		/// Each TeacherYardDutyUnavailable element directly under the container becomes one list
		/// entry, kept in document order.
		/// </summary>
		[XmlElement(ElementName = "TeacherYardDutyUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<TeacherYardDutyUnavailable> TeacherYardDutyUnavailable { get; set; }
	}
}
