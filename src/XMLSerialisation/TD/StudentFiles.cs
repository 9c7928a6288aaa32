/*
 * Holds StudentFile records as repeated StudentFile children of StudentFiles; a null list and an
 * empty list both write an empty root.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "StudentFiles", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class StudentFiles
    {
        [XmlElement(ElementName = "StudentFile", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<StudentFile> StudentFile { get; set; }
    }
}
