/*
 * Maps scheduled timetable entries, each tying a roll class, period, class, room and teacher
 * together by ID strings, and the Timetables container that lists them. The IDs are not resolved
 * here, and an entry with an absent element simply carries null for that ID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "Timetable", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class Timetable
	{
		[XmlElement(ElementName = "TimetableID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TimetableID { get; set; }

		[XmlElement(ElementName = "RollClassID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string RollClassID { get; set; }

		[XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string PeriodID { get; set; }

		[XmlElement(ElementName = "ClassID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ClassID { get; set; }

		[XmlElement(ElementName = "RoomID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string RoomID { get; set; }

		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }
	}

	[XmlRoot(ElementName = "Timetables", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class Timetables
	{
		/// <summary>
		/// No XmlArray wrapper is declared, so the list receives one Timetable per element directly
		/// under Timetables, in file order.
		/// </summary>
		[XmlElement(ElementName = "Timetable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<Timetable> Timetable { get; set; }
	}
}
