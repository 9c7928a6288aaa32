/*
 * Maps a timetable data export onto classes for XmlSerializer, with every element in one shared
 * namespace. Each entity is a flat record of string properties, paired with a plural wrapper whose
 * list is marked XmlElement, so items appear as repeated siblings directly inside the wrapper with
 * no extra list element. Records refer to one another through ID text: ClassGroupID, ClassID,
 * FacultyID and FacultyGroupID link allocations, courses, classes, faculties and teachers. No
 * value is converted on reading, so numbers and flags stay as text and a missing element leaves
 * its property null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    /// <summary>
    /// Ties a ClassGroupID to a PeriodID. The XmlRoot name and namespace apply only when an
    /// Allocation is the document root; inside Allocations, the property's XmlElement attribute
    /// gives the element name.
    /// </summary>
    [XmlRoot(ElementName = "Allocation", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Allocation
    {
        [XmlElement(ElementName = "AllocationID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string AllocationID { get; set; }
        [XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassGroupID { get; set; }
        [XmlElement(ElementName = "PeriodID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string PeriodID { get; set; }
        /// <summary>
        /// Manual is read as raw text; any boolean or numeric meaning is left to the code that
        /// reads it.
        /// </summary>
        [XmlElement(ElementName = "Manual", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Manual { get; set; }

    }


    [XmlRoot(ElementName = "Allocations", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Allocations
    {
        /// <summary>
        /// With XmlElement on the list, &lt;Allocations&gt; holds &lt;Allocation&gt; children
        /// directly; switching to XmlArray would expect an extra nesting level that this layout
        /// does not have.
        /// </summary>
        [XmlElement(ElementName = "Allocation", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<Allocation> Allocation { get; set; }
    }

    /// <summary>
    /// Same shape as Allocation but with its own ID element, BlockingAllocationID, so the two lists
    /// serialise under different element names and do not mix.
    /// </summary>
    [XmlRoot(ElementName = "BlockingAllocation", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class BlockingAllocation
    {
        [XmlElement(ElementName = "BlockingAllocationID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string BlockingAllocationID { get; set; }
        [XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassGroupID { get; set; }
        [XmlElement(ElementName = "PeriodID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string PeriodID { get; set; }
        [XmlElement(ElementName = "Manual", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Manual { get; set; }
    }

    [XmlRoot(ElementName = "BlockingAllocations", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class BlockingAllocations
    {
        /// <summary>
        /// Wraps BlockingAllocation items inline, the same way Allocations does.
        /// </summary>
        [XmlElement(ElementName = "BlockingAllocation", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<BlockingAllocation> BlockingAllocation { get; set; }
    }

    //Class
    [XmlRoot(ElementName = "Class", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Class
    {
        /// <summary>
        /// Describes one class; FacultyID ties it to a Faculty record, and the subject name and
        /// code sit on the class itself, with no separate subject record here.
        /// </summary>
        [XmlElement(ElementName = "ClassID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Name { get; set; }
        [XmlElement(ElementName = "FacultyID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string FacultyID { get; set; }
        [XmlElement(ElementName = "Suffix", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Suffix { get; set; }
        [XmlElement(ElementName = "SubjectName", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string SubjectName { get; set; }
        [XmlElement(ElementName = "SubjectCode", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string SubjectCode { get; set; }
        /// <summary>
        /// Three separately named elements rather than a list, so each keeps its own slot even when
        /// an earlier one is empty; a fourth code would need a new property and element.
        /// </summary>
        [XmlElement(ElementName = "BOSClassCode1", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string BOSClassCode1 { get; set; }
        [XmlElement(ElementName = "BOSClassCode2", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string BOSClassCode2 { get; set; }
        [XmlElement(ElementName = "BOSClassCode3", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string BOSClassCode3 { get; set; }
        /// <summary>
        /// Read and written as text like the rest; no comparison with the other codes happens here.
        /// </summary>
        [XmlElement(ElementName = "ClassCodeCheck", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassCodeCheck { get; set; }
    }//end Class

    //Classes
    [XmlRoot(ElementName = "Classes", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Classes
    {
        /// <summary>
        /// Holds each Class as a repeated &lt;Class&gt; element; the property shares its type's
        /// name, which C# allows.
        /// </summary>
        [XmlElement(ElementName = "Class", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<Class> Class { get; set; }
    }// end Classes

    //ClassGroup
    [XmlRoot(ElementName = "ClassGroup", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class ClassGroup
    {
        /// <summary>
        /// A class group is what Allocation, BlockingAllocation and Course records point to through
        /// ClassGroupID; RollClassID and RollClassBlock are kept as text.
        /// </summary>
        [XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassGroupID { get; set; }
        [XmlElement(ElementName = "RollClassID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string RollClassID { get; set; }
        [XmlElement(ElementName = "RollClassBlock", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string RollClassBlock { get; set; }
        [XmlElement(ElementName = "Load", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Load { get; set; }
        /// <summary>
        /// Periods, Doubles, Triples and Quadruples are four independent text fields; nothing here
        /// relates them to each other or to Load.
        /// </summary>
        [XmlElement(ElementName = "Periods", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Periods { get; set; }
        [XmlElement(ElementName = "Doubles", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Doubles { get; set; }
        [XmlElement(ElementName = "Triples", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Triples { get; set; }
        [XmlElement(ElementName = "Quadruples", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Quadruples { get; set; }
        /// <summary>
        /// ColourCode is kept exactly as given, with no format enforced.
        /// </summary>
        [XmlElement(ElementName = "ColourCode", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ColourCode { get; set; }
    }//End ClassGroup

    //ClassGroups
    [XmlRoot(ElementName = "ClassGroups", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class ClassGroups
    {
        /// <summary>
        /// Repeated &lt;ClassGroup&gt; elements sit directly under &lt;ClassGroups&gt;.
        /// </summary>
        [XmlElement(ElementName = "ClassGroup", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<ClassGroup> ClassGroup { get; set; }
    }//End ClassGroups


    /// <summary>
    /// Joins a ClassGroupID to a ClassID, with TeacherID and RoomID plus their share values;
    /// several courses may name the same class group, since no uniqueness is enforced.
    /// </summary>
    [XmlRoot(ElementName = "Course", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Course
    {
        [XmlElement(ElementName = "CourseID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string CourseID { get; set; }
        [XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassGroupID { get; set; }
        [XmlElement(ElementName = "TeacherID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string TeacherID { get; set; }
        [XmlElement(ElementName = "RoomID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string RoomID { get; set; }
        [XmlElement(ElementName = "TeacherShare", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string TeacherShare { get; set; }
        [XmlElement(ElementName = "RoomShare", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string RoomShare { get; set; }
        [XmlElement(ElementName = "ClassID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string ClassID { get; set; }
        [XmlElement(ElementName = "Row", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Row { get; set; }
        /// <summary>
        /// Row and SiteNo stay as text, so ordering them needs a numeric conversion first: as text
        /// "10" sorts before "9".
        /// </summary>
        [XmlElement(ElementName = "SiteNo", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string SiteNo { get; set; }
        /// <summary>
        /// FacultyID is stored on the course as well as on its Class, and nothing here keeps the
        /// two equal.
        /// </summary>
        [XmlElement(ElementName = "FacultyID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string FacultyID { get; set; }
    }


    [XmlRoot(ElementName = "Courses", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Courses
    {
        [XmlElement(ElementName = "Course", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<Course> Course { get; set; }
    }


    /// <summary>
    /// A day record with its own DayID plus a short code and a name; no other type in this file
    /// refers to DayID.
    /// </summary>
    [XmlRoot(ElementName = "Day", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Day
    {
        [XmlElement(ElementName = "DayID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string DayID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "Days", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Days
    {
        [XmlElement(ElementName = "Day", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<Day> Day { get; set; }
    }

    [XmlRoot(ElementName = "Faculties", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Faculties
    {
        [XmlElement(ElementName = "Faculty", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<Faculty> Faculty { get; set; }
    }
    /// <summary>
    /// Each faculty points to its group through FacultyGroupID; LoadLimit is one text value, while
    /// FacultyTeacher carries its own minimum and maximum per teacher.
    /// </summary>
    [XmlRoot(ElementName = "Faculty", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class Faculty
    {
        [XmlElement(ElementName = "FacultyID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string FacultyID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Name { get; set; }
        [XmlElement(ElementName = "FacultyGroupID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string FacultyGroupID { get; set; }
        [XmlElement(ElementName = "LoadLimit", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string LoadLimit { get; set; }
    }

    /// <summary>
    /// Top level of the faculty grouping; Faculty records refer here by FacultyGroupID.
    /// </summary>
    [XmlRoot(ElementName = "FacultyGroup", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class FacultyGroup
    {
        [XmlElement(ElementName = "FacultyGroupID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string FacultyGroupID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "FacultyGroups", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class FacultyGroups
    {
        [XmlElement(ElementName = "FacultyGroup", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<FacultyGroup> FacultyGroup { get; set; }
    }

    /// <summary>
    /// Links a teacher to a faculty, so one teacher may appear under several faculties as separate
    /// records.
    /// </summary>
    [XmlRoot(ElementName = "FacultyTeacher", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class FacultyTeacher
    {
        [XmlElement(ElementName = "FacultyID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string FacultyID { get; set; }
        [XmlElement(ElementName = "TeacherID", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string TeacherID { get; set; }
        [XmlElement(ElementName = "LoadLimitMin", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string LoadLimitMin { get; set; }
        /// <summary>
        /// Both limits are plain text; nothing here checks that LoadLimitMin is not above
        /// LoadLimitMax.
        /// </summary>
        [XmlElement(ElementName = "LoadLimitMax", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public string LoadLimitMax { get; set; }
    }

    [XmlRoot(ElementName = "FacultyTeachers", Namespace = "http://www.northwind-scheduling.example/TDV9")]
    public class FacultyTeachers
    {
        /// <summary>
        /// Repeated &lt;FacultyTeacher&gt; elements sit directly under &lt;FacultyTeachers&gt;.
        /// </summary>
        [XmlElement(ElementName = "FacultyTeacher", Namespace = "http://www.northwind-scheduling.example/TDV9")]
        public List<FacultyTeacher> FacultyTeacher { get; set; }
    }

}
