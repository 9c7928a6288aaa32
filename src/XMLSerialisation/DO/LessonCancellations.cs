/*
 * Collects LessonCancellation records under a single LessonCancellations root element for
 * XmlSerializer.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "LessonCancellations")]
    public class LessonCancellations
    {
        /// <summary>
        /// Each cancellation is written as a repeated LessonCancellation element directly beneath
        /// the root, in list order.
        /// </summary>
        [XmlElement(ElementName = "LessonCancellation", Namespace = "http://www.vendor.example/DOV9")]
        public List<LessonCancellation> LessonCancellation { get; set; }

        public LessonCancellations()
        {
        }

    }

}
