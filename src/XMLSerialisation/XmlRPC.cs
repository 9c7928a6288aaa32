/*
 * Maps XML-RPC requests and replies onto classes for XmlSerializer, using lowercase element names
 * with no namespace. A Value has one property per possible typed child, and only the child present
 * is filled; Struct and XArray hold further Values, so the types nest to any depth. MethodResponse
 * carries Params or a Fault.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LISSDataManager1V0.XMLSerialisation
{
    [XmlRoot(ElementName = "data")]
    public class Data
    {
        [XmlElement(ElementName = "value")]
        public List<Value> Value { get; set; }
    }

    [XmlRoot(ElementName = "fault")]
    public class Fault
    {
        [XmlElement(ElementName = "value")]
        public Value Value { get; set; }
    }

    [XmlRoot(ElementName = "member")]
    public class Member
    {
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
        [XmlElement(ElementName = "value")]
        public Value Value { get; set; }
    }

    [XmlRoot(ElementName = "struct")]
    public class Struct
    {
        [XmlElement(ElementName = "member")]
        public List<Member> Member { get; set; }

        /// <summary>
        /// The text of the named member's value, whatever its XML-RPC type, or null when the
        /// struct has no such member.
        /// </summary>
        public string GetMemberText(string name)
        {
            var value = Member?.Find(x => x.Name == name)?.Value;
            // Tries the scalar types in a fixed order and returns the first non-null: for
            // <value><i4>7</i4></value>, String and Int are null, so "7" comes from Int4. A member
            // holding a struct or array, a missing member or a null Member list all give null;
            // with duplicate names, Find takes the first.
            return value?.String ?? value?.Int ?? value?.Int4 ?? value?.dateTime_iso8601 ?? value?.Boolean;
        }
    }

    [XmlRoot(ElementName = "value")]
    public class Value
    {
        [XmlElement(ElementName = "string")]
        public string String { get; set; }
        [XmlElement(ElementName = "int")]
        public string Int { get; set; }
        [XmlElement(ElementName = "i4")]
        public string Int4 { get; set; }
        /// <summary>
        /// The element name has a dot, which a C# identifier cannot hold, hence the underscore.
        /// </summary>
        [XmlElement(ElementName = "dateTime.iso8601")]
        public string dateTime_iso8601 { get; set; }
        [XmlElement(ElementName = "struct")]
        public Struct Struct { get; set; }
        [XmlElement(ElementName = "array")]
        public XArray Array { get; set; }
        [XmlElement(ElementName = "boolean")]
        public string Boolean { get; set; }
    }

    [XmlRoot(ElementName = "param")]
    public class Param
    {
        [XmlElement(ElementName = "value")]
        public Value Value { get; set; }
        [XmlElement(ElementName = "name")]
        public string Name { get; set; }
    }

    [XmlRoot(ElementName = "params")]
    public class Params
    {
        [XmlElement(ElementName = "param")]
        public List<Param> Param { get; set; }
    }

    [XmlRoot(ElementName = "methodResponse")]
    public class MethodResponse
    {
        [XmlElement(ElementName = "params")]
        public Params Params { get; set; }
        /// <summary>
        /// Whichever element the reply lacks leaves its property null, so a non-null Fault with
        /// null Params marks an error reply.
        /// </summary>
        [XmlElement(ElementName = "fault")]
        public Fault Fault { get; set; }

    }

    [XmlRoot(ElementName = "methodCall")]
    public class MethodCall
    {
        [XmlElement(ElementName = "methodName")]
        public string MethodName { get; set; }
        [XmlElement(ElementName = "params")]
        public Params Params { get; set; }
    }

    [XmlRoot(ElementName = "array")]
    public class XArray
    {
        [XmlElement(ElementName = "data")]
        public Data Data { get; set; }
    }
}
