/*
 * Collects StatisticsFile entries under a StatisticsFiles root in the DOV9 namespace.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "StatisticsFiles")]
    public class StatisticsFiles
    {
        /// <summary>
        /// Each entry is written as a repeated StatisticsFile element directly beneath the root. A
        /// null list writes none.
        /// </summary>
        [XmlElement(ElementName = "StatisticsFile", Namespace = "http://www.vendor.example/DOV9")]
        public List<StatisticsFile> StatisticsFile { get; set; }

        public StatisticsFiles()
        {
        }

    }

}
