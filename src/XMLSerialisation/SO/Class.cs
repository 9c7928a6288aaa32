/*
 * Describes one class entry in the student-options data, read and written by XmlSerializer as an
 * item of the Classes list in StudentOptionsData. Through LineID and OptionID it points at a Line
 * and an Option. Its size, period, lesson, room, teacher and code details are held as text.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.SO
{
    [XmlRoot(ElementName = "Class", Namespace = "http://www.timetabling.com.au/S0V9")]
    public class Class
    {
        /// <summary>
        /// Preference.ClassID, Line.LineID and Option.OptionID use the same element names as the
        /// IDs here. These types hold only strings, so joining the records and checking that a
        /// target exists is left to callers.
        /// </summary>
        [XmlElement(ElementName = "ClassID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ClassID { get; set; }

        [XmlElement(ElementName = "LineID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string LineID { get; set; }

        [XmlElement(ElementName = "OptionID", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string OptionID { get; set; }

        /// <summary>
        /// MaxClassSize, NoPeriods and LessonNo are strings, so a value such as "25" is stored as
        /// written and must be parsed before any arithmetic.
        /// </summary>
        [XmlElement(ElementName = "MaxClassSize", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string MaxClassSize { get; set; }

        [XmlElement(ElementName = "TagNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string TagNo { get; set; }

        [XmlElement(ElementName = "NoPeriods", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string NoPeriods { get; set; }

        [XmlElement(ElementName = "LessonNo", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string LessonNo { get; set; }

        [XmlElement(ElementName = "RoomCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string RoomCode { get; set; }

        [XmlElement(ElementName = "TeacherCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string TeacherCode { get; set; }

        [XmlElement(ElementName = "RollClassCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string RollClassCode { get; set; }

        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string ClassCode { get; set; }

        [XmlElement(ElementName = "Suffix", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Suffix { get; set; }

        /// <summary>
        /// Lock has no type of its own; the element's text is kept as it is.
        /// </summary>
        [XmlElement(ElementName = "Lock", Namespace = "http://www.timetabling.com.au/S0V9")]
        public string Lock { get; set; }
    }
}
