/*
 * Defines the root object of a TDV9 timetable development document, the single type that
 * XmlSerializer maps the whole file onto. Each property holds one top-level section, such as
 * teachers, rooms, periods, yard duties, meetings, timetables or students. The section types
 * defined alongside it each hold a list of records. Deserialising into this class therefore fills
 * the whole object graph in one call. Any section absent from the file is left null, so readers
 * must null-check both the section and its list before iterating.
 */
using System.Xml.Serialization;
using System.Xml;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	/// <summary>
	/// The root name and namespace must match the document element exactly. When XmlSerializer is
	/// built for this type, a root in any other namespace makes Deserialize throw rather than
	/// return an empty object.
	/// </summary>
	[XmlRoot(ElementName = "TimetableDevelopmentData", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TimetableDevelopmentData
	{
		/// <summary>
		/// Child sections are bound by element name within the TDV9 namespace. A section whose name
		/// or namespace differs is skipped as unknown, and its property stays null.
		/// </summary>
		[XmlElement(ElementName = "Settings", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Settings Settings { get; set; }

		[XmlElement(ElementName = "FacultyGroups", Namespace = "http://www.timetabling.com.au/TDV9")]
		public FacultyGroups FacultyGroups { get; set; }

		[XmlElement(ElementName = "Faculties", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Faculties Faculties { get; set; }

		/// <summary>
		/// Teachers, TeacherUnavailables, TeacherYardDutyUnavailables and YardDutyAreaUnavailables
		/// all refer to teachers through TeacherID strings. The serializer does not connect them,
		/// so any joins must be made after loading.
		/// </summary>
		[XmlElement(ElementName = "Teachers", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Teachers Teachers { get; set; }

		[XmlElement(ElementName = "YearLevels", Namespace = "http://www.timetabling.com.au/TDV9")]
		public YearLevels YearLevels { get; set; }

		[XmlElement(ElementName = "Rooms", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Rooms Rooms { get; set; }

		[XmlElement(ElementName = "Classes", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Classes Classes { get; set; }

		[XmlElement(ElementName = "MRCGs", Namespace = "http://www.timetabling.com.au/TDV9")]
		public MRCGs MRCGs { get; set; }

		[XmlElement(ElementName = "MRCGClassGroups", Namespace = "http://www.timetabling.com.au/TDV9")]
		public MRCGClassGroups MRCGClassGroups { get; set; }

		[XmlElement(ElementName = "RollClasses", Namespace = "http://www.timetabling.com.au/TDV9")]
		public RollClasses RollClasses { get; set; }

		[XmlElement(ElementName = "RURs", Namespace = "http://www.timetabling.com.au/TDV9")]
		public RURs RURs { get; set; }

		[XmlElement(ElementName = "RURRooms", Namespace = "http://www.timetabling.com.au/TDV9")]
		public RURRooms RURRooms { get; set; }

		[XmlElement(ElementName = "RURReferences", Namespace = "http://www.timetabling.com.au/TDV9")]
		public RURReferences RURReferences { get; set; }

		[XmlElement(ElementName = "FacultyTeachers", Namespace = "http://www.timetabling.com.au/TDV9")]
		public FacultyTeachers FacultyTeachers { get; set; }

		[XmlElement(ElementName = "Days", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Days Days { get; set; }

		/// <summary>
		/// The PeriodID values in Timetable, TimetableEdit, TeacherUnavailable and YardDutySession
		/// records are plain strings. Matching them against this section is up to the caller.
		/// </summary>
		[XmlElement(ElementName = "Periods", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Periods Periods { get; set; }

		[XmlElement(ElementName = "YardDutyAreas", Namespace = "http://www.timetabling.com.au/TDV9")]
		public YardDutyAreas YardDutyAreas { get; set; }

		[XmlElement(ElementName = "YardDutySessions", Namespace = "http://www.timetabling.com.au/TDV9")]
		public YardDutySessions YardDutySessions { get; set; }

		[XmlElement(ElementName = "YardDuties", Namespace = "http://www.timetabling.com.au/TDV9")]
		public YardDuties YardDuties { get; set; }

		[XmlElement(ElementName = "TeacherYardDutyUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public TeacherYardDutyUnavailables TeacherYardDutyUnavailables { get; set; }

		[XmlElement(ElementName = "ClassGroups", Namespace = "http://www.timetabling.com.au/TDV9")]
		public ClassGroups ClassGroups { get; set; }

		[XmlElement(ElementName = "Courses", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Courses Courses { get; set; }

		[XmlElement(ElementName = "Meetings", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Meetings Meetings { get; set; }

		[XmlElement(ElementName = "MeetingTeachers", Namespace = "http://www.timetabling.com.au/TDV9")]
		public MeetingTeachers MeetingTeachers { get; set; }

		[XmlElement(ElementName = "UnscheduledDuties", Namespace = "http://www.timetabling.com.au/TDV9")]
		public UnscheduledDuties UnscheduledDuties { get; set; }

		[XmlElement(ElementName = "TeacherUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public TeacherUnavailables TeacherUnavailables { get; set; }

		[XmlElement(ElementName = "YardDutyAreaUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public YardDutyAreaUnavailables YardDutyAreaUnavailables { get; set; }

		[XmlElement(ElementName = "Allocations", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Allocations Allocations { get; set; }

		[XmlElement(ElementName = "BlockingAllocations", Namespace = "http://www.timetabling.com.au/TDV9")]
		public BlockingAllocations BlockingAllocations { get; set; }

		[XmlElement(ElementName = "GroupPeriodUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public GroupPeriodUnavailables GroupPeriodUnavailables { get; set; }

		[XmlElement(ElementName = "MeetingAllocations", Namespace = "http://www.timetabling.com.au/TDV9")]
		public MeetingAllocations MeetingAllocations { get; set; }

		[XmlElement(ElementName = "MeetingUnavailables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public MeetingUnavailables MeetingUnavailables { get; set; }

		[XmlElement(ElementName = "MeetingPreallocations", Namespace = "http://www.timetabling.com.au/TDV9")]
		public MeetingPreallocations MeetingPreallocations { get; set; }

		[XmlElement(ElementName = "PublishedTimetables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public PublishedTimetables PublishedTimetables { get; set; }

		/// <summary>
		/// When writing, XmlSerializer emits properties in the order they are declared here. Moving
		/// a property therefore changes the section order in the file it produces.
		/// </summary>
		[XmlElement(ElementName = "TimetableEdits", Namespace = "http://www.timetabling.com.au/TDV9")]
		public TimetableEdits TimetableEdits { get; set; }


		[XmlElement(ElementName = "StudentFiles", Namespace = "http://www.timetabling.com.au/TDV9")]
		public StudentFiles StudentFiles { get; set; }

		[XmlElement(ElementName = "Timetables", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Timetables Timetables { get; set; }

		/// <summary>
		/// Students and StudentLessons are linked only by StudentID strings. A lesson whose
		/// StudentID matches no student still loads without error.
		/// </summary>
		[XmlElement(ElementName = "Students", Namespace = "http://www.timetabling.com.au/TDV9")]
		public Students Students { get; set; }

		[XmlElement(ElementName = "StudentLessons", Namespace = "http://www.timetabling.com.au/TDV9")]
		public StudentLessons StudentLessons { get; set; }

		[XmlAttribute(AttributeName = "xmlns")]
		public string Xmlns { get; set; }
	}
}
