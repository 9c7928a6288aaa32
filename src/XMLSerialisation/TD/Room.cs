/*
 * Maps one Room element to six string properties for XmlSerializer and leaves every value
 * unparsed.
 */
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
    [XmlRoot(ElementName = "Room", Namespace = "http://www.timetabling.com.au/TDV9")]
    public class Room
    {
        [XmlElement(ElementName = "RoomID", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string RoomID { get; set; }
        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Code { get; set; }
        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Name { get; set; }
        /// <summary>
        /// Seats stays as text, like SiteNo below, so "30" must be parsed by the caller, and a
        /// non-numeric value reads without error.
        /// </summary>
        [XmlElement(ElementName = "Seats", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Seats { get; set; }
        [XmlElement(ElementName = "SiteNo", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string SiteNo { get; set; }
        /// <summary>
        /// Notes may hold free text; XmlSerializer escapes characters such as &lt; and &amp; when
        /// it writes the value.
        /// </summary>
        [XmlElement(ElementName = "Notes", Namespace = "http://www.timetabling.com.au/TDV9")]
        public string Notes { get; set; }
    }
}
