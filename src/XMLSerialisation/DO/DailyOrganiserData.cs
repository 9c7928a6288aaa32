/*
 * Maps a daily-organiser XML document onto plain classes for
 * System.Xml.Serialization.XmlSerializer. DailyOrganiserData is the document root. Most of its
 * properties hold a wrapper object whose single list property collects repeated child elements,
 * and each Date entry carries its own per-day wrappers in the same way. Every element is bound in
 * one shared namespace and every leaf value is kept as a string, so parsing numbers and dates, and
 * joining records on their ID fields, is left to calling code. The classes hold no logic and no
 * shared state; XmlSerializer creates and fills them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO 
{ 
    /// <summary>
    /// XmlRoot only takes effect when this type itself is the object being serialized, for example
    /// when a lone CalendarActivityDay fragment is read. When it is nested, the XmlElement
    /// attribute on the parent property decides the element name and namespace, as with every other
    /// XmlRoot in this file.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityDay", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityDay
    {
        /// <summary>
        /// The element names in these attributes must match the XML exactly, including case and
        /// namespace. A child element that does not match is skipped as unknown when reading, so a
        /// mismatch leaves this property null without raising an error.
        /// </summary>
        [XmlElement(ElementName="CalendarActivityID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityID { get; set; }
        [XmlElement(ElementName="CalendarActivityDayID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityDayID { get; set; }
        [XmlElement(ElementName="Date", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Date { get; set; }
        [XmlElement(ElementName="AddTeachers", Namespace="http://www.timetabling.com.au/DOV9")]
        public string AddTeachers { get; set; }
        [XmlElement(ElementName="AddRooms", Namespace="http://www.timetabling.com.au/DOV9")]
        public string AddRooms { get; set; }
    }

    /// <summary>
    /// A wrapper type like the other plural classes below. It exists only so the parent's
    /// CalendarActivityDays element can hold a repeated list of days.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityDays", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityDays
    {
        /// <summary>
        /// XmlElement on a List makes each item a sibling CalendarActivityDay element directly
        /// inside CalendarActivityDays, with no extra container element per item. Serializing
        /// writes the items in list order.
        /// </summary>
        [XmlElement(ElementName="CalendarActivityDay", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityDay> CalendarActivityDay { get; set; }
    }

    /// <summary>
    /// CalendarActivityDayID here is only a string copy of a day's ID. Nothing in these classes
    /// resolves it to a CalendarActivityDay, so a caller joining them compares text, and "01" will
    /// not match "1".
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityPeriod", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityPeriod
    {
        [XmlElement(ElementName="CalendarActivityDayID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityDayID { get; set; }
        [XmlElement(ElementName="PeriodCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string PeriodCode { get; set; }
        /// <summary>
        /// PeriodNo and TimeframeOrderNo are strings, so sorting them directly is lexical: "10"
        /// comes before "9" unless the caller parses them to integers first.
        /// </summary>
        [XmlElement(ElementName="PeriodNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string PeriodNo { get; set; }
        [XmlElement(ElementName="TimeframeOrderNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityPeriods", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityPeriods
    {
        [XmlElement(ElementName="CalendarActivityPeriod", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityPeriod> CalendarActivityPeriod { get; set; }
    }

    /// <summary>
    /// Pairs a calendar activity with a roll class code. Nothing here checks that the code exists
    /// elsewhere in the document.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityRollClass", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityRollClass
    {
        [XmlElement(ElementName="CalendarActivityID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityID { get; set; }
        [XmlElement(ElementName="RollClassCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string RollClassCode { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityRollClasses", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityRollClasses
    {
        [XmlElement(ElementName="CalendarActivityRollClass", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityRollClass> CalendarActivityRollClass { get; set; }
    }

    /// <summary>
    /// Each room entry is keyed by a day ID rather than an activity ID, so a room can differ from
    /// one day of the same activity to another.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityRoom", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityRoom
    {
        [XmlElement(ElementName="CalendarActivityDayID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityDayID { get; set; }
        [XmlElement(ElementName="RoomCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string RoomCode { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityRooms", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityRooms
    {
        [XmlElement(ElementName="CalendarActivityRoom", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityRoom> CalendarActivityRoom { get; set; }
    }

    /// <summary>
    /// Student entries reference a teacher-room link record by its ID string, not a day or activity
    /// directly. Reaching the day means going through CalendarActivityTeacherRoomLink.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityStudent", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityStudent
    {
        [XmlElement(ElementName="CalendarActivityTeacherRoomLinkID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityTeacherRoomLinkID { get; set; }
        [XmlElement(ElementName="StudentCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string StudentCode { get; set; }
        /// <summary>
        /// The two Archive fields are carried through as raw text. Whatever values they hold are
        /// neither checked nor interpreted here.
        /// </summary>
        [XmlElement(ElementName="ArchiveTimetableReference", Namespace="http://www.timetabling.com.au/DOV9")]
        public string ArchiveTimetableReference { get; set; }
        [XmlElement(ElementName="ArchiveErrorType", Namespace="http://www.timetabling.com.au/DOV9")]
        public string ArchiveErrorType { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityStudents", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityStudents
    {
        [XmlElement(ElementName="CalendarActivityStudent", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityStudent> CalendarActivityStudent { get; set; }
    }

    /// <summary>
    /// Same shape as CalendarActivityRoom but with a teacher code, keyed per day.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityTeacher", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityTeacher
    {
        [XmlElement(ElementName="CalendarActivityDayID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityDayID { get; set; }
        [XmlElement(ElementName="TeacherCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string TeacherCode { get; set; }
    }

    /// <summary>
    /// Carries three ID strings, for the link, the day and the activity, together with teacher and
    /// room codes. Students point at this record through CalendarActivityTeacherRoomLinkID.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityTeacherRoomLink", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityTeacherRoomLink
    {
        [XmlElement(ElementName="CalendarActivityTeacherRoomLinkID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityTeacherRoomLinkID { get; set; }
        [XmlElement(ElementName="CalendarActivityDayID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityDayID { get; set; }
        [XmlElement(ElementName="CalendarActivityID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityID { get; set; }
        [XmlElement(ElementName="TeacherCodeLink", Namespace="http://www.timetabling.com.au/DOV9")]
        public string TeacherCodeLink { get; set; }
        [XmlElement(ElementName="RoomCodeLink", Namespace="http://www.timetabling.com.au/DOV9")]
        public string RoomCodeLink { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityTeacherRoomLinks", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityTeacherRoomLinks
    {
        [XmlElement(ElementName="CalendarActivityTeacherRoomLink", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityTeacherRoomLink> CalendarActivityTeacherRoomLink { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityTeachers", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityTeachers
    {
        [XmlElement(ElementName="CalendarActivityTeacher", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityTeacher> CalendarActivityTeacher { get; set; }
    }

    /// <summary>
    /// The collection class appears before its item class. C# does not care about declaration
    /// order, and XmlSerializer reads the element names from the attributes, not from where the
    /// classes sit in the file.
    /// </summary>
    [XmlRoot(ElementName="CalendarActivityYardDuties", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityYardDuties
    {
        [XmlElement(ElementName="CalendarActivityYardDuty", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivityYardDuty> CalendarActivityYardDuty { get; set; }
    }

    [XmlRoot(ElementName="CalendarActivityYardDuty", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CalendarActivityYardDuty
    {
        [XmlElement(ElementName="CalendarActivityDayID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityDayID { get; set; }
        [XmlElement(ElementName="YardDutySessionCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string YardDutySessionCode { get; set; }
        /// <summary>
        /// Precedes, SessionNo, PeriodNo and TimeframeOrderNo are all plain strings. Any comparison
        /// or ordering between yard-duty sessions and periods needs the caller to convert them
        /// first.
        /// </summary>
        [XmlElement(ElementName="Precedes", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Precedes { get; set; }
        [XmlElement(ElementName="SessionNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string SessionNo { get; set; }
        [XmlElement(ElementName="PeriodNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string PeriodNo { get; set; }
        [XmlElement(ElementName="TimeframeOrderNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
    }

    /// <summary>
    /// The CancelReasonID element here is spelled differently from the CancellationReasonID element
    /// in ClassCancellation. Each property binds only to its own spelling.
    /// </summary>
    [XmlRoot(ElementName="CancelReason", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CancelReason
    {
        [XmlElement(ElementName="CancelReasonID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CancelReasonID { get; set; }
        [XmlElement(ElementName="Code", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Code { get; set; }
        [XmlElement(ElementName="Name", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName="CancelReasons", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CancelReasons
    {
        [XmlElement(ElementName="CancelReason", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CancelReason> CancelReason { get; set; }
    }

    /// <summary>
    /// The document root, and the type to pass to XmlSerializer. The root element must be
    /// DailyOrganiserData in this namespace; a root with another name or namespace makes
    /// Deserialize throw InvalidOperationException instead of returning an object.
    /// </summary>
    [XmlRoot(ElementName="DailyOrganiserData", Namespace="http://www.timetabling.com.au/DOV9")]
    public class DailyOrganiserData
    {
        /// <summary>
        /// Each section property stays null when its element is absent from the input, because
        /// XmlSerializer does not create an object for an element it never sees. Check for null
        /// before walking any section.
        /// </summary>
        [XmlElement(ElementName="Dates", Namespace="http://www.timetabling.com.au/DOV9")]
        public Dates Dates { get; set; }
        [XmlElement(ElementName="TeacherAbsenceReasons", Namespace="http://www.timetabling.com.au/DOV9")]
        public TeacherAbsenceReasons TeacherAbsenceReasons { get; set; }
        [XmlElement(ElementName="CancelReasons", Namespace="http://www.timetabling.com.au/DOV9")]
        public CancelReasons CancelReasons { get; set; }
        [XmlElement(ElementName="Bulletins", Namespace="http://www.timetabling.com.au/DOV9")]
        public Bulletins Bulletins { get; set; }
        [XmlElement(ElementName="EmergencyTeachers", Namespace="http://www.timetabling.com.au/DOV9")]
        public EmergencyTeachers EmergencyTeachers { get; set; }
        /// <summary>
        /// When writing, the sections come out in the order the properties are declared here.
        /// Reordering these properties changes the element order of the output document.
        /// </summary>
        [XmlElement(ElementName="CalendarActivities", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivities CalendarActivities { get; set; }
        /// <summary>
        /// The calendar activity tables below are flat lists joined only by shared ID strings, not
        /// nested objects. A consumer has to build its own lookups, for example day ID to day, to
        /// relate them.
        /// </summary>
        [XmlElement(ElementName="CalendarActivityDays", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityDays CalendarActivityDays { get; set; }
        [XmlElement(ElementName="CalendarActivityPeriods", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityPeriods CalendarActivityPeriods { get; set; }
        [XmlElement(ElementName="CalendarActivityYardDuties", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityYardDuties CalendarActivityYardDuties { get; set; }
        [XmlElement(ElementName="CalendarActivityRollClasses", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityRollClasses CalendarActivityRollClasses { get; set; }
        [XmlElement(ElementName="CalendarActivityRooms", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityRooms CalendarActivityRooms { get; set; }
        [XmlElement(ElementName="CalendarActivityTeachers", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityTeachers CalendarActivityTeachers { get; set; }
        [XmlElement(ElementName="CalendarActivityTeacherRoomLinks", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityTeacherRoomLinks CalendarActivityTeacherRoomLinks { get; set; }
        [XmlElement(ElementName="CalendarActivityStudents", Namespace="http://www.timetabling.com.au/DOV9")]
        public CalendarActivityStudents CalendarActivityStudents { get; set; }
        [XmlElement(ElementName="CycleDates", Namespace="http://www.timetabling.com.au/DOV9")]
        public CycleDates CycleDates { get; set; }
        [XmlElement(ElementName="RoomAvailabilityReasons", Namespace="http://www.timetabling.com.au/DOV9")]
        public RoomAvailabilityReasons RoomAvailabilityReasons { get; set; }
        [XmlElement(ElementName="UnsupervisedClasses", Namespace="http://www.timetabling.com.au/DOV9")]
        public UnsupervisedClasses UnsupervisedClasses { get; set; }
        [XmlElement(ElementName="Notices", Namespace="http://www.timetabling.com.au/DOV9")]
        public Notices Notices { get; set; }
        [XmlElement(ElementName="TeacherArchives", Namespace="http://www.timetabling.com.au/DOV9")]
        public TeacherArchives TeacherArchives { get; set; }
        [XmlElement(ElementName="Teachers", Namespace="http://www.timetabling.com.au/DOV9")]
        public Teachers Teachers { get; set; }
        [XmlElement(ElementName="TimetableDays", Namespace="http://www.timetabling.com.au/DOV9")]
        public TimetableDays TimetableDays { get; set; }
        [XmlElement(ElementName="StatisticsFiles", Namespace="http://www.timetabling.com.au/DOV9")]
        public StatisticsFiles StatisticsFiles { get; set; }
        [XmlElement(ElementName="ValidationPeriods", Namespace="http://www.timetabling.com.au/DOV9")]
        public ValidationPeriods ValidationPeriods { get; set; }
        [XmlElement(ElementName="Settings", Namespace="http://www.timetabling.com.au/DOV9")]
        public Settings Settings { get; set; }
        [XmlAttribute(AttributeName="xmlns")]
        public string Xmlns { get; set; }
    }

    /// <summary>
    /// Like the other records, every field is a string, and an empty element yields an empty string
    /// while a missing element yields null. Callers should treat the two cases as distinct.
    /// </summary>
    [XmlRoot(ElementName="ClassCancellation", Namespace="http://www.timetabling.com.au/DOV9")]
    public class ClassCancellation
    {
        [XmlElement(ElementName="TeacherCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string TeacherCode { get; set; }
        [XmlElement(ElementName="ClassGroupRowID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string ClassGroupRowID { get; set; }
        [XmlElement(ElementName="TimeframeOrderNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string TimeframeOrderNo { get; set; }
        [XmlElement(ElementName="CancellationReasonID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CancellationReasonID { get; set; }
        /// <summary>
        /// Both ClassGroupRowID and YardDutyCode exist on the same record. Nothing here requires
        /// exactly one of them to be set.
        /// </summary>
        [XmlElement(ElementName="YardDutyCode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string YardDutyCode { get; set; }
    }

    [XmlRoot(ElementName="ClassCancellations", Namespace="http://www.timetabling.com.au/DOV9")]
    public class ClassCancellations
    {
        [XmlElement(ElementName="ClassCancellation", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<ClassCancellation> ClassCancellation { get; set; }
    }

    /// <summary>
    /// Type, Date and DayNo are kept as text. DateDay is a nested object, so it stays null when its
    /// element is absent, as any section does.
    /// </summary>
    [XmlRoot(ElementName="CycleDate", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CycleDate
    {
        [XmlElement(ElementName="Type", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Type { get; set; }
        [XmlElement(ElementName="Date", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Date { get; set; }
        /// <summary>
        /// The nested DateDay repeats a Date value of its own. Nothing keeps it in step with the
        /// outer Date string.
        /// </summary>
        [XmlElement(ElementName="DateDay", Namespace="http://www.timetabling.com.au/DOV9")]
        public DateDay DateDay { get; set; }
        [XmlElement(ElementName="DayNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string DayNo { get; set; }
    }

    [XmlRoot(ElementName="CycleDates", Namespace="http://www.timetabling.com.au/DOV9")]
    public class CycleDates
    {
        [XmlElement(ElementName="CycleDate", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<CycleDate> CycleDate { get; set; }
    }

    /// <summary>
    /// One entry per calendar date inside Dates. Each entry holds the per-day change sections
    /// listed below, each following the same wrapper pattern as the root sections.
    /// </summary>
    [XmlRoot(ElementName="Date", Namespace="http://www.timetabling.com.au/DOV9")]
    public class Date
    {
        /// <summary>
        /// The property is named SerialDate, but the element it binds to is Date, nested inside the
        /// outer Date element. Renaming the property is harmless, while changing ElementName breaks
        /// reading.
        /// </summary>
        [XmlElement(ElementName="Date", Namespace="http://www.timetabling.com.au/DOV9")]
        public string SerialDate { get; set; }
        [XmlElement(ElementName="DateString", Namespace="http://www.timetabling.com.au/DOV9")]
        public string DateString { get; set; }
        [XmlElement(ElementName="Day", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Day { get; set; }
        /// <summary>
        /// Each per-day section is null when the day has no element for it. Iterating a day's
        /// changes needs a null check on every section.
        /// </summary>
        [XmlElement(ElementName="TeacherAbsences", Namespace="http://www.timetabling.com.au/DOV9")]
        public TeacherAbsences TeacherAbsences { get; set; }
        [XmlElement(ElementName="RoomAvailables", Namespace="http://www.timetabling.com.au/DOV9")]
        public RoomAvailables RoomAvailables { get; set; }
        [XmlElement(ElementName="PeriodReplacements", Namespace="http://www.timetabling.com.au/DOV9")]
        public PeriodReplacements PeriodReplacements { get; set; }
        [XmlElement(ElementName="YardDutyReplacements", Namespace="http://www.timetabling.com.au/DOV9")]
        public YardDutyReplacements YardDutyReplacements { get; set; }
        [XmlElement(ElementName="RoomReplacements", Namespace="http://www.timetabling.com.au/DOV9")]
        public RoomReplacements RoomReplacements { get; set; }
        [XmlElement(ElementName="RoomEdits", Namespace="http://www.timetabling.com.au/DOV9")]
        public RoomEdits RoomEdits { get; set; }
        [XmlElement(ElementName="YardDutyCancellations", Namespace="http://www.timetabling.com.au/DOV9")]
        public YardDutyCancellations YardDutyCancellations { get; set; }
        [XmlElement(ElementName="LessonCancellations", Namespace="http://www.timetabling.com.au/DOV9")]
        public LessonCancellations LessonCancellations { get; set; }
        [XmlElement(ElementName="EmergencyTeacherAvailables", Namespace="http://www.timetabling.com.au/DOV9")]
        public EmergencyTeacherAvailables EmergencyTeacherAvailables { get; set; }
        [XmlElement(ElementName="LoadAdjustments", Namespace="http://www.timetabling.com.au/DOV9")]
        public LoadAdjustments LoadAdjustments { get; set; }
        /// <summary>
        /// The element name must keep this exact spelling to bind to the incoming XML. Changing it
        /// in the attribute would leave the section null after reading.
        /// </summary>
        [XmlElement(ElementName="AttendenceChanges", Namespace="http://www.timetabling.com.au/DOV9")]
        public AttendenceChanges AttendenceChanges { get; set; }
        [XmlElement(ElementName="ClassCancellations", Namespace="http://www.timetabling.com.au/DOV9")]
        public ClassCancellations ClassCancellations { get; set; }
    }

    /// <summary>
    /// DayIndex and CycleNo are strings, so any arithmetic on them requires parsing. A non-numeric
    /// value is only discovered when the caller converts it.
    /// </summary>
    [XmlRoot(ElementName="DateDay", Namespace="http://www.timetabling.com.au/DOV9")]
    public class DateDay
    {
        [XmlElement(ElementName="Date", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Date { get; set; }
        [XmlElement(ElementName="DayIndex", Namespace="http://www.timetabling.com.au/DOV9")]
        public string DayIndex { get; set; }
        [XmlElement(ElementName="CycleNo", Namespace="http://www.timetabling.com.au/DOV9")]
        public string CycleNo { get; set; }
    }

    /// <summary>
    /// Holds the repeated Date elements directly under Dates. XmlElement on the List means no
    /// per-item container element is expected.
    /// </summary>
    [XmlRoot(ElementName="Dates", Namespace="http://www.timetabling.com.au/DOV9")]
    public class Dates
    {
        [XmlElement(ElementName="Date", Namespace="http://www.timetabling.com.au/DOV9")]
        public List<Date> Date { get; set; }
    }

    /// <summary>
    /// Contact fields are copied verbatim as strings. No format is enforced for email, phone or
    /// postcode.
    /// </summary>
    [XmlRoot(ElementName="EmergencyTeacher", Namespace="http://www.timetabling.com.au/DOV9")]
    public class EmergencyTeacher
    {
        [XmlElement(ElementName="EmergencyTeacherID", Namespace="http://www.timetabling.com.au/DOV9")]
        public string EmergencyTeacherID { get; set; }
        [XmlElement(ElementName="Code", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Code { get; set; }
        [XmlElement(ElementName="FirstName", Namespace="http://www.timetabling.com.au/DOV9")]
        public string FirstName { get; set; }
        [XmlElement(ElementName="MiddleName", Namespace="http://www.timetabling.com.au/DOV9")]
        public string MiddleName { get; set; }
        [XmlElement(ElementName="LastName", Namespace="http://www.timetabling.com.au/DOV9")]
        public string LastName { get; set; }
        [XmlElement(ElementName="Salutation", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Salutation { get; set; }
        [XmlElement(ElementName="Email", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Email { get; set; }
        [XmlElement(ElementName="Address", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Address { get; set; }
        [XmlElement(ElementName="Suburb", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Suburb { get; set; }
        [XmlElement(ElementName="State", Namespace="http://www.timetabling.com.au/DOV9")]
        public string State { get; set; }
        [XmlElement(ElementName="Postcode", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Postcode { get; set; }
        [XmlElement(ElementName="Phone", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Phone { get; set; }
        [XmlElement(ElementName="Mobile", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Mobile { get; set; }
        [XmlElement(ElementName="OtherPhone", Namespace="http://www.timetabling.com.au/DOV9")]
        public string OtherPhone { get; set; }
        /// <summary>
        /// Priority is text, so ordering emergency teachers by it directly is lexical: "10" sorts
        /// before "2". Parse it to a number before ranking.
        /// </summary>
        [XmlElement(ElementName="Priority", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Priority { get; set; }
        [XmlElement(ElementName="Notes", Namespace="http://www.timetabling.com.au/DOV9")]
        public string Notes { get; set; }
        /// <summary>
        /// The three spare fields are carried through unchanged. These classes give them no
        /// meaning.
        /// </summary>
        [XmlElement(ElementName="SpareField1", Namespace="http://www.timetabling.com.au/DOV9")]
        public string SpareField1 { get; set; }
        [XmlElement(ElementName="SpareField2", Namespace="http://www.timetabling.com.au/DOV9")]
        public string SpareField2 { get; set; }
        [XmlElement(ElementName="SpareField3", Namespace="http://www.timetabling.com.au/DOV9")]
        public string SpareField3 { get; set; }
    }
}
