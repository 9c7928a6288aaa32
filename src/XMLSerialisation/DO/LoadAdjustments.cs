/*
 * Groups LoadAdjustment records under one LoadAdjustments root in the DOV9 namespace.
 */
namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "LoadAdjustments")]
    public class LoadAdjustments
    {
        /// <summary>
        /// List items are written as repeated LoadAdjustment elements with no wrapping element.
        /// </summary>
        [XmlElement(ElementName = "LoadAdjustment", Namespace = "http://www.vendor.example/DOV9")]
        public List<LoadAdjustment> LoadAdjustment { get; set; }
        public LoadAdjustments() { }
    }

}
