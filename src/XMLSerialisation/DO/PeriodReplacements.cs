/*
 * Holds a list of PeriodReplacement records under a PeriodReplacements root in the DOV9 namespace.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "PeriodReplacements")]
    public class PeriodReplacements
    {

        /// <summary>
        /// Each replacement is written as a repeated PeriodReplacement element directly under the
        /// root, without an inner wrapper.
        /// </summary>
        [XmlElement(Namespace = "http://www.vendor.example/DOV9", ElementName = "PeriodReplacement")]
        public List<PeriodReplacement> PeriodReplacement { get; set; }

        public PeriodReplacements()
        {
        }

    }

}
