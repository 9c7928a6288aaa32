/*
 * Describes one statistics file entry, with an ID, file name, start and end dates and a file type,
 * all as strings for XmlSerializer.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "StatisticsFile")]
    public class StatisticsFile
    {
        [XmlElement(ElementName = "FileId", Namespace = "http://www.vendor.example/DOV9")]
        public string FileId { get; set; }

        [XmlElement(ElementName = "FileName", Namespace = "http://www.vendor.example/DOV9")]
        public string FileName { get; set; }

        [XmlElement(ElementName = "StartDate", Namespace = "http://www.vendor.example/DOV9")]
        public string StartDate { get; set; }

        /// <summary>
        /// EndDate and StartDate are free text. The class does not parse them or check that one
        /// precedes the other.
        /// </summary>
        [XmlElement(ElementName = "EndDate", Namespace = "http://www.vendor.example/DOV9")]
        public string EndDate { get; set; }

        [XmlElement(ElementName = "FileType", Namespace = "http://www.vendor.example/DOV9")]
        public string FileType { get; set; }

        /// <summary>
        /// This public parameterless constructor lets XmlSerializer instantiate the entry during
        /// deserialisation.
        /// </summary>
        public StatisticsFile() { }
    }

}
