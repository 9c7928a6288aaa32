/*
 * Maps the Liss layout: a LissData root holds one LissClasses element, which repeats LissClass
 * items, each with a class code, start and finish dates and a campus. These types use a namespace
 * different from the DO and SO types. An element binds here only when its namespace matches
 * exactly; otherwise the property stays null.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.LISS
{
    [XmlRoot(ElementName = "LissClass", Namespace = "http://www.timetabling.com.au/Liss")]
    public class LissClass
    {
        [XmlElement(ElementName = "ClassCode", Namespace = "http://www.timetabling.com.au/Liss")]
        public string ClassCode { get; set; }

        /// <summary>
        /// StartDate and FinishDate stay as text, so the serializer neither checks nor converts
        /// their format.
        /// </summary>
        [XmlElement(ElementName = "StartDate", Namespace = "http://www.timetabling.com.au/Liss")]
        public string StartDate { get; set; }

        [XmlElement(ElementName = "FinishDate", Namespace = "http://www.timetabling.com.au/Liss")]
        public string FinishDate { get; set; }

        [XmlElement(ElementName = "Campus", Namespace = "http://www.timetabling.com.au/Liss")]
        public string Campus { get; set; }
    }

    [XmlRoot(ElementName = "LissClasses", Namespace = "http://www.timetabling.com.au/Liss")]
    public class LissClasses
    {
        [XmlElement(ElementName = "LissClass", Namespace = "http://www.timetabling.com.au/Liss")]
        public List<LissClass> LissClass { get; set; }
    }

    [XmlRoot(ElementName = "LissData", Namespace = "http://www.timetabling.com.au/Liss")]
    public class LissData
    {
        /// <summary>
        /// If the LissClasses element is absent, this property stays null. Code that reads
        /// LissClasses.LissClass must allow for that.
        /// </summary>
        [XmlElement(ElementName = "LissClasses", Namespace = "http://www.timetabling.com.au/Liss")]
        public LissClasses LissClasses { get; set; }
    }
}
