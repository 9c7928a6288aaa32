/*
 * Binds a list of calendar-activity records for XmlSerializer. CalendarActivities is the root, and
 * each CalendarActivity element sits directly beneath it. Every field of an activity is stored as
 * text: the ID, the reason references, the Cancel* fields and Available. The serializer therefore
 * performs no type conversion and rejects no value on these grounds.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.DO
{
    [XmlRoot(ElementName = "CalendarActivities", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class CalendarActivities
    {
        /// <summary>
        /// If an activity lacks an element, that property stays null after reading. A null property
        /// is left out when writing.
        /// </summary>
        [XmlElement(ElementName = "CalendarActivity", Namespace = "http://www.timetabling.com.au/DOV9")]
        public List<CalendarActivity> CalendarActivity { get; set; }
    }

    [XmlRoot(ElementName = "CalendarActivity", Namespace = "http://www.timetabling.com.au/DOV9")]
    public class CalendarActivity
    {
        [XmlElement(ElementName = "CalendarActivityID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string CalendarActivityID { get; set; }

        [XmlElement(ElementName = "ActivityType", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string ActivityType { get; set; }

        [XmlElement(ElementName = "Code", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Code { get; set; }

        [XmlElement(ElementName = "Name", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Name { get; set; }

        /// <summary>
        /// AbsenceReasonID, RoomAvailabilityReasonID and LessonCancelReasonID are plain strings.
        /// Nothing in these types checks them against any list of reasons.
        /// </summary>
        [XmlElement(ElementName = "AbsenceReasonID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string AbsenceReasonID { get; set; }

        [XmlElement(ElementName = "RoomAvailabilityReasonID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string RoomAvailabilityReasonID { get; set; }

        /// <summary>
        /// TeachersAbsent and RoomsUnavailable are each a single string rather than a collection,
        /// so only the element's text is carried.
        /// </summary>
        [XmlElement(ElementName = "TeachersAbsent", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string TeachersAbsent { get; set; }

        [XmlElement(ElementName = "RoomsUnavailable", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string RoomsUnavailable { get; set; }

        /// <summary>
        /// CancelLessons, CancelMRCGs, CancelComposites and Available are not converted to bool.
        /// Callers decide which strings count as set.
        /// </summary>
        [XmlElement(ElementName = "CancelLessons", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string CancelLessons { get; set; }

        [XmlElement(ElementName = "CancelMRCGs", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string CancelMRCGs { get; set; }

        [XmlElement(ElementName = "CancelComposites", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string CancelComposites { get; set; }

        [XmlElement(ElementName = "LessonCancelReasonID", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string LessonCancelReasonID { get; set; }

        [XmlElement(ElementName = "Available", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Available { get; set; }

        [XmlElement(ElementName = "Note", Namespace = "http://www.timetabling.com.au/DOV9")]
        public string Note { get; set; }
    }
}
