/*
 * XmlSerializer fills this container with every Student element found directly under a Students
 * element in the TDV9 namespace, in document order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Students", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Students
	{
		[XmlElement(ElementName = "Student", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<Student> Student { get; set; }
	}
}
