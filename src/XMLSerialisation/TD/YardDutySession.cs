/*
 * Defines yard duty sessions and the YardDutySessions container. Each session is tied to a
 * PeriodID and carries a code, name, precedes, load and session number as text. YardDuty and
 * TeacherYardDutyUnavailable rows point back here through YardDutySessionID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "YardDutySession", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDutySession
	{
		[XmlElement(ElementName = "YardDutySessionID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string YardDutySessionID { get; set; }

		[XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string PeriodID { get; set; }

		[XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Code { get; set; }

		[XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Name { get; set; }

		/// <summary>
		/// Precedes is passed through as text, and whatever it refers to is not checked by the
		/// serializer.
		/// </summary>
		[XmlElement(ElementName = "Precedes", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Precedes { get; set; }

		[XmlElement(ElementName = "Load", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Load { get; set; }

		/// <summary>
		/// SessionNo is a string, so sorting sessions by it compares text. That puts "10" before
		/// "2" unless the caller parses the value first.
		/// </summary>
		[XmlElement(ElementName = "SessionNo", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string SessionNo { get; set; }
	}

	[XmlRoot(ElementName = "YardDutySessions", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class YardDutySessions
	{
		[XmlElement(ElementName = "YardDutySession", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<YardDutySession> YardDutySession { get; set; }
	}
}
