/*
 * Describes a teacher record and its Teachers container for XmlSerializer when reading or writing
 * the TDV9 timetabling XML. Every value is kept as raw text, including loads, counts and
 * unavailability lists. Callers that need numbers must convert them themselves and must cope with
 * null when an element is missing.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "Teacher", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class Teacher
	{
		[XmlElement(ElementName = "TeacherID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TeacherID { get; set; }

		[XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Code { get; set; }

		[XmlElement(ElementName = "FirstName", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string FirstName { get; set; }

		[XmlElement(ElementName = "MiddleName", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string MiddleName { get; set; }

		[XmlElement(ElementName = "LastName", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string LastName { get; set; }

		[XmlElement(ElementName = "Salutation", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Salutation { get; set; }

		/// <summary>
		/// DaysUnavailable and PeriodsUnavailable are copied as whole strings, and any structure
		/// inside them is not split or checked here.
		/// </summary>
		[XmlElement(ElementName = "DaysUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string DaysUnavailable { get; set; }

		[XmlElement(ElementName = "PeriodsUnavailable", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string PeriodsUnavailable { get; set; }

		/// <summary>
		/// The three load values are independent strings. Nothing here relates ProposedLoad,
		/// ActualLoad and FinalLoad to each other or checks that they are numeric.
		/// </summary>
		[XmlElement(ElementName = "ProposedLoad", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ProposedLoad { get; set; }

		[XmlElement(ElementName = "ActualLoad", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ActualLoad { get; set; }

		[XmlElement(ElementName = "FinalLoad", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string FinalLoad { get; set; }

		[XmlElement(ElementName = "ConsecutivePeriods", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ConsecutivePeriods { get; set; }

		[XmlElement(ElementName = "MaxYardDutyLoad", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string MaxYardDutyLoad { get; set; }

		[XmlElement(ElementName = "PeriodsOff", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string PeriodsOff { get; set; }
		[XmlElement(ElementName = "Email", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Email { get; set; }

        /// <summary>
        /// The spare fields round-trip whatever text the document holds. On writing, a null value
        /// omits its element rather than emitting an empty one.
        /// </summary>
        [XmlElement(ElementName = "SpareField1", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SpareField1 { get; set; }

        [XmlElement(ElementName = "SpareField2", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SpareField2 { get; set; }

        [XmlElement(ElementName = "SpareField3", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SpareField3 { get; set; }

    }

    [XmlRoot(ElementName = "Teachers", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Teachers
    {
        /// <summary>
        /// Repeated Teacher elements appear directly under Teachers with no extra wrapper, and each
        /// one becomes one list entry.
        /// </summary>
        [XmlElement(ElementName = "Teacher", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<Teacher> Teacher { get; set; }
    }
}
