/*
 * Maps one StudentFile element to a StudentFileID, a FileName and a Lines value, all as strings
 * for XmlSerializer.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "StudentFile", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class StudentFile
    {
        [XmlElement(ElementName = "StudentFileID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string StudentFileID { get; set; }
        [XmlElement(ElementName = "FileName", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string FileName { get; set; }
        /// <summary>
        /// Lines is kept as text, so a numeric value such as "120" arrives unparsed.
        /// </summary>
        [XmlElement(ElementName = "Lines", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Lines { get; set; }
    }
}
