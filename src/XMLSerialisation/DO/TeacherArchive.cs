/*
 * XmlSerializer mappings for archived teacher details, for the TeacherArchives list, and for a
 * Teachers list of Teacher elements, all in the DOV9 namespace. Every field is a string bound by
 * its XML element name. Names, contact details, availability, load figures and limits pass through
 * as text, with no parsing or checks. Any conversion to numbers or lists is left to whatever code
 * reads these objects.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "TeacherArchive", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TeacherArchive {
        /// <summary>
        /// Code is the identifier written out for each archived teacher.
        /// </summary>
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Code { get; set; }
        /// <summary>
        /// The name fields and Salutation are stored as separate strings; no combined display name
        /// is built here.
        /// </summary>
        [XmlElement(ElementName = "FirstName", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string FirstName { get; set; }
        [XmlElement(ElementName = "MiddleName", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string MiddleName { get; set; }
        [XmlElement(ElementName = "LastName", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string LastName { get; set; }
        [XmlElement(ElementName = "Salutation", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Salutation { get; set; }
        /// <summary>
        /// DaysUnavailable and PeriodsUnavailable are each a single string, so any list encoded
        /// inside them is carried as raw text.
        /// </summary>
        [XmlElement(ElementName = "DaysUnavailable", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string DaysUnavailable { get; set; }
        [XmlElement(ElementName = "PeriodsUnavailable", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodsUnavailable { get; set; }
        /// <summary>
        /// ProposedLoad, ActualLoad and FinalLoad are three independent strings; nothing here
        /// checks that they agree or are numeric.
        /// </summary>
        [XmlElement(ElementName = "ProposedLoad", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ProposedLoad { get; set; }
        [XmlElement(ElementName = "ActualLoad", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ActualLoad { get; set; }
        [XmlElement(ElementName = "FinalLoad", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string FinalLoad { get; set; }
        /// <summary>
        /// ConsecutivePeriods, MaxYardDutyLoad and PeriodsOff are likewise kept as unparsed text.
        /// </summary>
        [XmlElement(ElementName = "ConsecutivePeriods", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ConsecutivePeriods { get; set; }
        [XmlElement(ElementName = "MaxYardDutyLoad", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string MaxYardDutyLoad { get; set; }
        [XmlElement(ElementName = "PeriodsOff", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string PeriodsOff { get; set; }
        /// <summary>
        /// Email and the three phone fields are taken as given, with no format check during
        /// deserialisation.
        /// </summary>
        [XmlElement(ElementName = "Email", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Email { get; set; }
        /// <summary>
        /// The three spare fields carry whatever text the XML supplies under those element names.
        /// </summary>
        [XmlElement(ElementName = "SpareField1", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string SpareField1 { get; set; }
        [XmlElement(ElementName = "SpareField2", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string SpareField2 { get; set; }
        [XmlElement(ElementName = "SpareField3", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string SpareField3 { get; set; }
        /// <summary>
        /// Eligible, Priority and Uncounted are strings, so a flag or rank arrives in whatever form
        /// the XML uses.
        /// </summary>
        [XmlElement(ElementName = "Eligible", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Eligible { get; set; }
        [XmlElement(ElementName = "Priority", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Priority { get; set; }
        [XmlElement(ElementName = "Uncounted", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Uncounted { get; set; }
        /// <summary>
        /// CycleLimit and OverallLimit are separate limits, each kept as text.
        /// </summary>
        [XmlElement(ElementName = "CycleLimit", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string CycleLimit { get; set; }
        [XmlElement(ElementName = "OverallLimit", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string OverallLimit { get; set; }
        [XmlElement(ElementName = "Phone", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Phone { get; set; }
        [XmlElement(ElementName = "Mobile", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Mobile { get; set; }
        [XmlElement(ElementName = "OtherPhone", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string OtherPhone { get; set; }
    }

    [XmlRoot(ElementName = "TeacherArchives", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class TeacherArchives
    {
        /// <summary>
        /// Each TeacherArchive element becomes one list item directly under the TeacherArchives
        /// root.
        /// </summary>
        [XmlElement(ElementName = "TeacherArchive", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<TeacherArchive> TeacherArchive { get; set; }
    }

    /// <summary>
    /// Uses the same wrapper layout as TeacherArchives, but for elements named Teacher.
    /// </summary>
    [XmlRoot(ElementName = "Teachers", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class Teachers
    {
        [XmlElement(ElementName = "Teacher", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<Teacher> Teacher { get; set; }
    }
}
