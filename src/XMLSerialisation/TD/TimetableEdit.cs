/*
 * Represents edits recorded against a timetable and the TimetableEdits list that holds them, for
 * XmlSerializer over TDV9 XML. Each edit names a class group, a period, a type, a row and an item
 * code, and all of these are kept as text without interpretation.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation.TD
{
	[XmlRoot(ElementName = "TimetableEdit", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TimetableEdit
	{
		[XmlElement(ElementName = "TimetableEditID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string TimetableEditID { get; set; }

		[XmlElement(ElementName = "ClassGroupID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ClassGroupID { get; set; }

		[XmlElement(ElementName = "PeriodID", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string PeriodID { get; set; }

		[XmlElement(ElementName = "Type", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Type { get; set; }

		/// <summary>
		/// Row stays a string, so a caller that uses it as a position must parse it. That caller
		/// must also decide what to do when Row is missing or not numeric.
		/// </summary>
		[XmlElement(ElementName = "Row", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string Row { get; set; }

		[XmlElement(ElementName = "ItemCode", Namespace = "http://www.timetabling.com.au/TDV9")]
		public string ItemCode { get; set; }
	}

	[XmlRoot(ElementName = "TimetableEdits", Namespace = "http://www.timetabling.com.au/TDV9")]
	public class TimetableEdits
	{
		[XmlElement(ElementName = "TimetableEdit", Namespace = "http://www.timetabling.com.au/TDV9")]
		public List<TimetableEdit> TimetableEdit { get; set; }
	}
}
