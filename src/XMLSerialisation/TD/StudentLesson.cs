/*
 * Maps each student-to-lesson record of the TDV9 timetabling XML, and the StudentLessons container
 * that holds these records, onto plain string properties for XmlSerializer. Nothing is parsed or
 * validated, and an absent child element leaves its property null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "StudentLesson", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class StudentLesson
	{
		[XmlElement(ElementName = "StudentID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string StudentID { get; set; }

		[XmlElement(ElementName = "CourseID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string CourseID { get; set; }

		[XmlElement(ElementName = "LessonType", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string LessonType { get; set; }

		[XmlElement(ElementName = "ClassCode", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ClassCode { get; set; }

		[XmlElement(ElementName = "RollClassCode", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string RollClassCode { get; set; }
    }

    [XmlRoot(ElementName = "StudentLessons", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class StudentLessons
    {
        /// <summary>
        /// With XmlElement on a list and no wrapping XmlArray, each StudentLesson element sits
        /// directly under StudentLessons and becomes one list entry, in document order.
        /// </summary>
        [XmlElement(ElementName = "StudentLesson", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<StudentLesson> StudentLesson { get; set; }
    }
}
