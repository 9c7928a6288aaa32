/*
 * Maps a whole student-options document for XmlSerializer as a tree. StudentOptionsData is the
 * root and holds one Settings element plus six wrappers: Students, Subjects, Lines, Options,
 * Preferences and Classes. Each wrapper repeats its item element directly beneath it. Items refer
 * to each other only through ID strings: Preference to a student, an option and a class; Option to
 * a subject; Class to a line and an option. One deserialize call yields the tree, and callers
 * resolve the IDs into related records.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.SO
{
    /// <summary>
    /// Serialize or deserialize through this type to handle a complete document. A section property
    /// stays null when its element is missing from the input, and a null section is skipped on
    /// output.
    /// </summary>
    [XmlRoot(ElementName = "StudentOptionsData", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class StudentOptionsData
    {
        /// <summary>
        /// Settings is the only section that is a single record rather than a wrapper around a
        /// list.
        /// </summary>
        [XmlElement(ElementName = "Settings", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Settings Settings { get; set; }

        [XmlElement(ElementName = "Students", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Students Students { get; set; }

        [XmlElement(ElementName = "Subjects", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Subjects Subjects { get; set; }

        [XmlElement(ElementName = "Lines", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Lines Lines { get; set; }

        [XmlElement(ElementName = "Options", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Options Options { get; set; }

        [XmlElement(ElementName = "Preferences", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Preferences Preferences { get; set; }

        /// <summary>
        /// Classes holds items of the Class type, which is declared separately in the same
        /// namespace.
        /// </summary>
        [XmlElement(ElementName = "Classes", Namespace = "http://www.timetabling.com.au/S0V9")]
        public Classes Classes { get; set; }
    }

    [XmlRoot(ElementName = "Classes", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Classes
    {
        /// <summary>
        /// Item elements are written in list order, so the order of Class entries in the output
        /// follows this list.
        /// </summary>
        [XmlElement(ElementName = "Class", Namespace = "http://www.timetabling.com.au/S0V9")]
        public List<Class> Class { get; set; }
    }

    /// <summary>
    /// Line record. Its LineID is the value that Class.LineID carries.
    /// </summary>
    [XmlRoot(ElementName = "Line", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Line
    {
        [XmlElement(ElementName = "LineID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string LineID { get; set; }

        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Code { get; set; }

        /// <summary>
        /// SubgridNo also appears on Option. Both are strings, and nothing here ties their values
        /// together.
        /// </summary>
        [XmlElement(ElementName = "SubgridNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubgridNo { get; set; }

        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Name { get; set; }

        [XmlElement(ElementName = "LineNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string LineNo { get; set; }

        [XmlElement(ElementName = "LineTagID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string LineTagID { get; set; }

        /// <summary>
        /// ClassNo, LineNo and LineTagID are text: a value such as "3" stays the string "3" until a
        /// caller parses it.
        /// </summary>
        [XmlElement(ElementName = "ClassNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ClassNo { get; set; }
    }

    [XmlRoot(ElementName = "Lines", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Lines
    {
        [XmlElement(ElementName = "Line", Namespace = "http://www.timetabling.com.au/S0V9")]
        public List<Line> Line { get; set; }
    }

    /// <summary>
    /// Option record. It refers to a subject through SubjectID, and its OptionID is the value that
    /// Class.OptionID and Preference.OptionID repeat.
    /// </summary>
    [XmlRoot(ElementName = "Option", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Option
    {
        [XmlElement(ElementName = "OptionID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string OptionID { get; set; }

        [XmlElement(ElementName = "SubjectID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubjectID { get; set; }

        [XmlElement(ElementName = "SubgridNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubgridNo { get; set; }

        /// <summary>
        /// NoLessons, NoLines and NoTeachers are strings, so an empty element yields an empty
        /// string, not zero.
        /// </summary>
        [XmlElement(ElementName = "NoLessons", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string NoLessons { get; set; }

        [XmlElement(ElementName = "NoLines", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string NoLines { get; set; }

        [XmlElement(ElementName = "NoTeachers", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string NoTeachers { get; set; }

        /// <summary>
        /// When the AutoCreate, AlternateName and AlternateCode elements are missing, their
        /// properties stay null.
        /// </summary>
        [XmlElement(ElementName = "AutoCreate", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string AutoCreate { get; set; }

        [XmlElement(ElementName = "AlternateName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string AlternateName { get; set; }

        [XmlElement(ElementName = "AlternateCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string AlternateCode { get; set; }
    }

    [XmlRoot(ElementName = "Options", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Options
    {
        [XmlElement(ElementName = "Option", Namespace = "http://www.timetabling.com.au/S0V9")]
        public List<Option> Option { get; set; }
    }

    /// <summary>
    /// Preference links a student, an option and a class by ID strings. None of the IDs is checked
    /// against the other sections.
    /// </summary>
    [XmlRoot(ElementName = "Preference", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Preference
    {
        [XmlElement(ElementName = "StudentID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string StudentID { get; set; }

        [XmlElement(ElementName = "OptionID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string OptionID { get; set; }

        /// <summary>
        /// PreferenceNo is a string, so sorting by it compares text: "10" sorts before "2" unless
        /// the values are parsed first.
        /// </summary>
        [XmlElement(ElementName = "PreferenceNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string PreferenceNo { get; set; }

        [XmlElement(ElementName = "ClassID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ClassID { get; set; }
    }

    [XmlRoot(ElementName = "Preferences", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Preferences
    {
        [XmlElement(ElementName = "Preference", Namespace = "http://www.timetabling.com.au/S0V9")]
        public List<Preference> Preference { get; set; }
    }

    /// <summary>
    /// Settings gathers document-wide values as text. The Show* and Add* fields and
    /// RestartSuffixOnEachLine are not converted to bool, so callers decide which strings count as
    /// true.
    /// </summary>
    [XmlRoot(ElementName = "Settings", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Settings
    {
        [XmlElement(ElementName = "GridLines", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string GridLines { get; set; }

        [XmlElement(ElementName = "ShowRollClass", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ShowRollClass { get; set; }

        [XmlElement(ElementName = "ShowHomeGroup", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ShowHomeGroup { get; set; }

        [XmlElement(ElementName = "ShowYearLevel", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ShowYearLevel { get; set; }

        [XmlElement(ElementName = "ShowStudentCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ShowStudentCode { get; set; }

        [XmlElement(ElementName = "ShowGender", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ShowGender { get; set; }

        [XmlElement(ElementName = "ShowHouse", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ShowHouse { get; set; }

        [XmlElement(ElementName = "DefaultPeriods", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string DefaultPeriods { get; set; }

        [XmlElement(ElementName = "DefaultCodeLength", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string DefaultCodeLength { get; set; }

        [XmlElement(ElementName = "DefaultUnits", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string DefaultUnits { get; set; }

        [XmlElement(ElementName = "AddSuffix", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string AddSuffix { get; set; }

        [XmlElement(ElementName = "SuffixType", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SuffixType { get; set; }

        [XmlElement(ElementName = "RestartSuffixOnEachLine", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string RestartSuffixOnEachLine { get; set; }

        [XmlElement(ElementName = "AddSubgridNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string AddSubgridNo { get; set; }

        [XmlElement(ElementName = "AddLineChar", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string AddLineChar { get; set; }

        /// <summary>
        /// DateModified holds the raw element text and is not parsed into a date, so its format is
        /// whatever the source wrote.
        /// </summary>
        [XmlElement(ElementName = "DateModified", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string DateModified { get; set; }

        [XmlElement(ElementName = "TimetableNotice", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string TimetableNotice { get; set; }

        [XmlElement(ElementName = "TimetableClassesSaved", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string TimetableClassesSaved { get; set; }

        [XmlElement(ElementName = "SubgridTotal", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubgridTotal { get; set; }

        /// <summary>
        /// StudentSpareField1Name to StudentSpareField3Name match Student.SpareField1 to
        /// SpareField3 by name only, and OptionSpareFieldName sits beside them. No code here links
        /// a name to its field.
        /// </summary>
        [XmlElement(ElementName = "StudentSpareField1Name", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string StudentSpareField1Name { get; set; }

        [XmlElement(ElementName = "StudentSpareField2Name", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string StudentSpareField2Name { get; set; }

        [XmlElement(ElementName = "StudentSpareField3Name", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string StudentSpareField3Name { get; set; }

        [XmlElement(ElementName = "OptionSpareFieldName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string OptionSpareFieldName { get; set; }
    }

    /// <summary>
    /// Student record. StudentID is the value that Preference.StudentID repeats; StudentCode is a
    /// separate field.
    /// </summary>
    [XmlRoot(ElementName = "Student", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Student
    {
        [XmlElement(ElementName = "StudentID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string StudentID { get; set; }

        [XmlElement(ElementName = "StudentCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string StudentCode { get; set; }

        [XmlElement(ElementName = "FirstName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string FirstName { get; set; }

        [XmlElement(ElementName = "MiddleName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string MiddleName { get; set; }

        [XmlElement(ElementName = "LastName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string LastName { get; set; }

        [XmlElement(ElementName = "PreferredName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string PreferredName { get; set; }

        [XmlElement(ElementName = "Gender", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Gender { get; set; }

        [XmlElement(ElementName = "Units", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Units { get; set; }

        /// <summary>
        /// Inside a Student, the Options element is plain text. At the root, an element with the
        /// same name is bound to the Options list type, so the element name maps differently
        /// depending on where it appears.
        /// </summary>
        [XmlElement(ElementName = "Options", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Options { get; set; }

        [XmlElement(ElementName = "House", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string House { get; set; }

        [XmlElement(ElementName = "HomeGroup", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string HomeGroup { get; set; }

        [XmlElement(ElementName = "RollClass", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string RollClass { get; set; }

        [XmlElement(ElementName = "YearLevel", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string YearLevel { get; set; }

        [XmlElement(ElementName = "WCSet", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string WCSet { get; set; }

        [XmlElement(ElementName = "BOSCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string BOSCode { get; set; }

        [XmlElement(ElementName = "Lock", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Lock { get; set; }

        [XmlElement(ElementName = "Email", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Email { get; set; }

        /// <summary>
        /// SpareField1 to SpareField3 are free text with no type beyond string.
        /// </summary>
        [XmlElement(ElementName = "SpareField1", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SpareField1 { get; set; }

        [XmlElement(ElementName = "SpareField2", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SpareField2 { get; set; }

        [XmlElement(ElementName = "SpareField3", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SpareField3 { get; set; }
    }

    [XmlRoot(ElementName = "Students", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Students
    {
        /// <summary>
        /// Repeated Student elements sit directly under Students. A null list writes an empty
        /// Students element.
        /// </summary>
        [XmlElement(ElementName = "Student", Namespace = "http://www.timetabling.com.au/S0V9")]
        public List<Student> Student { get; set; }
    }

    /// <summary>
    /// Subject record. SubjectID is the value that Option.SubjectID repeats.
    /// </summary>
    [XmlRoot(ElementName = "Subject", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Subject
    {
        [XmlElement(ElementName = "SubjectID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubjectID { get; set; }

        [XmlElement(ElementName = "Gender", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Gender { get; set; }

        [XmlElement(ElementName = "SubjectCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubjectCode { get; set; }

        [XmlElement(ElementName = "SubjectName", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SubjectName { get; set; }

        [XmlElement(ElementName = "Units", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Units { get; set; }

        /// <summary>
        /// CorrespondingLines, Subgrids and SameStudents are each a single string, and nothing here
        /// splits their text into parts.
        /// </summary>
        [XmlElement(ElementName = "CorrespondingLines", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string CorrespondingLines { get; set; }

        /// <summary>
        /// ClassSizeMaximum is text, like Class.MaxClassSize, and these types do not compare the
        /// two.
        /// </summary>
        [XmlElement(ElementName = "ClassSizeMaximum", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ClassSizeMaximum { get; set; }

        [XmlElement(ElementName = "BOSCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string BOSCode { get; set; }

        [XmlElement(ElementName = "Subgrids", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Subgrids { get; set; }

        [XmlElement(ElementName = "SameStudents", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SameStudents { get; set; }

        [XmlElement(ElementName = "SpareField", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string SpareField { get; set; }
    }

    [XmlRoot(ElementName = "Subjects", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Subjects
    {
        /// <summary>
        /// Each Subject element appears directly under Subjects, with no further wrapper.
        /// </summary>
        [XmlElement(ElementName = "Subject", Namespace = "http://www.timetabling.com.au/S0V9")]
        public List<Subject> Subject { get; set; }
    }
}
