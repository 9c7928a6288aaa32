using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.RequestHeaders
{
    /// <summary>
    /// Builds the XML-RPC requests sent to the LISS server. Every call but liss.hello starts with
    /// the authentication struct; the method's own parameters follow in the order they are added.
    /// </summary>
    public static class LissRequestHeader
    {
        /// <summary>
        /// The liss.hello request, which carries no parameters.
        /// </summary>
        public static string BuildTestHeader()
        {
            return MethodCallToString(new MethodCall
            {
                MethodName = "liss.hello",
                Params = new Params { Param = new List<Param>() }
            });
        }

        /// <summary>
        /// A method call whose first parameter is the authentication struct: the same five values,
        /// under the same names, as JsonSerialisation.Authentication.
        /// </summary>
        public static MethodCall BuildRequestHeaderXML(LissConnectionSettings settings, string methodName)
        {
            var authentication = new Struct
            {
                Member = new List<Member>
                {
                    StringMember("School", settings.SchoolId),
                    StringMember("UserName", settings.UserName),
                    StringMember("Password", settings.Password),
                    StringMember("LissVersion", settings.LissVersion),
                    StringMember("UserAgent", settings.UserAgent)
                }
            };
            return new MethodCall
            {
                MethodName = methodName,
                Params = new Params
                {
                    Param = new List<Param> { new Param { Value = new Value { Struct = authentication } } }
                }
            };
        }

        /// <summary>
        /// The as-at date, taken from the start of the given day.
        /// </summary>
        public static Param AddAsAtDate(DateTime date)
        {
            return new Param { Value = new Value { dateTime_iso8601 = date.ToAM().ToLissDateTime() } };
        }

        /// <summary>
        /// The academic year of the date, sent as text as the JSON requests send it.
        /// </summary>
        public static Param AddAcademicYear(DateTime date)
        {
            return new Param { Value = new Value { String = date.Year.ToString() } };
        }

        public static Param AddIntParam(string name, int value)
        {
            return new Param { Name = name, Value = new Value { Int = value.ToString() } };
        }

        public static Param AddDateParam(string name, DateTime value)
        {
            return new Param { Name = name, Value = new Value { dateTime_iso8601 = value.ToLissDateTime() } };
        }

        public static Param AddBoolParam(string name, bool value)
        {
            return new Param { Name = name, Value = new Value { Boolean = value ? "1" : "0" } };
        }

        public static Param AddStringParam(string name, string value)
        {
            return new Param { Name = name, Value = new Value { String = value } };
        }

        /// <summary>
        /// An array parameter holding each item's own value, in the items' order.
        /// </summary>
        public static Param LoadMethodCallArray(IEnumerable<IExportFile> items)
        {
            return new Param
            {
                Value = new Value
                {
                    Array = new XArray { Data = new Data { Value = items.Select(x => x.BuildMethodCallParam()).ToList() } }
                }
            };
        }

        /// <summary>
        /// The request body: the method call as UTF-8 XML without the serializer's namespaces.
        /// </summary>
        public static string MethodCallToString(MethodCall methodCall)
        {
            var serializer = new XmlSerializer(typeof(MethodCall));
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add("", "");
            using (var stringWriter = new Utf8StringWriter())
            {
                using (var writer = XmlWriter.Create(stringWriter))
                {
                    serializer.Serialize(writer, methodCall, namespaces);
                }
                return stringWriter.ToString();
            }
        }

        private static Member StringMember(string name, string value)
        {
            return new Member { Name = name, Value = new Value { String = value } };
        }
    }
}
