using System.Xml.Serialization;
using System.Collections.Generic;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    /// <summary>
    /// Repeated Period siblings fill this list in document order; it is null when there are none.
    /// </summary>
    [XmlRoot(ElementName = "Periods", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Periods
    {
        [XmlElement(ElementName = "Period", Namespace = "http://www.timetabling.com.au/TDV9")]
        public List<Period> Period { get; set; }
    }
}
