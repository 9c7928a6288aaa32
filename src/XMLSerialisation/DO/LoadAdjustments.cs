namespace LISSDataManager1V0.XMLSerialisation.DO
{
    using System.Xml.Serialization;

    [XmlRoot(Namespace = "http://www.vendor.example/DOV9", ElementName = "LoadAdjustments")]
    public class LoadAdjustments
    {
        /// <summary>
        /// Holds only one adjustment; repeated elements in the input do not build up a collection.
        /// </summary>
        [XmlElement(ElementName = "LoadAdjustment", Namespace = "http://www.vendor.example/DOV9")]
        public LoadAdjustment LoadAdjustment { get; set; }
        public LoadAdjustments() { }//LoadAdjustments()
    }

}
