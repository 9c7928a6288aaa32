/*
 * Binds teacher unavailability rows, each linking a TeacherID to a PeriodID with a reason and a
 * flag, and the TeacherUnavailables list that gathers them. Matching these IDs to actual teachers
 * or periods is left to the code that uses these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "TeacherUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TeacherUnavailable
	{
		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }

		[XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string PeriodID { get; set; }

		[XmlElement(ElementName = "Reason", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Reason { get; set; }

		/// <summary>
		/// Unavailable is read as text, so whatever flag value the file uses is passed through
		/// unchanged and unparsed.
		/// </summary>
		[XmlElement(ElementName = "Unavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Unavailable { get; set; }
	}

	[XmlRoot(ElementName = "TeacherUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TeacherUnavailables
	{
		[XmlElement(ElementName = "TeacherUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<TeacherUnavailable> TeacherUnavailable { get; set; }
	}
}
