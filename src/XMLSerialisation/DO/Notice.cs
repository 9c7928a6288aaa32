/*
 * Maps a single notice, made up of its ID, text and date, to and from XML. All three are strings,
 * so the date has no enforced format.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "Notice")]
    public class Notice
    {
        [XmlElement(ElementName = "NoticeID", Namespace = "http://www.vendor.example/DOV9")]
        public string NoticeID { get; set; }

        /// <summary>
        /// C# does not allow a member to share its enclosing type's name, so the property is called
        /// NoticeText while the XML element stays Notice.
        /// </summary>
        [XmlElement(ElementName = "Notice", Namespace = "http://www.vendor.example/DOV9")]
        public string NoticeText { get; set; }

        [XmlElement(ElementName = "Date", Namespace = "http://www.vendor.example/DOV9")]
        public string Date { get; set; }

        public Notice()
        {
        }
    }

}
