/*
 * Wraps a list of Notice records under a Notices root element, writing each one as a repeated
 * Notice child.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "Notices")]
    public class Notices
    {
        /// <summary>
        /// A null list produces a Notices element with no children.
        /// </summary>
        [XmlElement(ElementName = "Notice", Namespace = "http://www.vendor.example/DOV9")]
        public List<Notice> Notice { get; set; }

        public Notices()
        {
        }

    }

}
