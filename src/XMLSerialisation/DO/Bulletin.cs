/*
 * Defines a bulletin record and the Bulletins root that repeats it. Both are bound for
 * XmlSerializer in the same namespace as the other DO types, and every field is text.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "Bulletin", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class Bulletin
    {
        [XmlElement(ElementName = "BulletinID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string BulletinID { get; set; }

        [XmlElement(ElementName = "Heading", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Heading { get; set; }

        [XmlElement(ElementName = "FileName", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string FileName { get; set; }

        /// <summary>
        /// IsBulletin and NewPage stay strings, so whatever flag text the source writes passes
        /// through without conversion.
        /// </summary>
        [XmlElement(ElementName = "IsBulletin", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string IsBulletin { get; set; }

        [XmlElement(ElementName = "NewPage", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string NewPage { get; set; }
    }

    [XmlRoot(ElementName = "Bulletins", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class Bulletins
    {
        /// <summary>
        /// Each Bulletin element is a direct child of Bulletins. A null list serializes as an empty
        /// Bulletins element.
        /// </summary>
        [XmlElement(ElementName = "Bulletin", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<Bulletin> Bulletin { get; set; }
    }
}
