// STAND-IN: a small working replacement of a school's LISS server, for running LISSDataManager1V0
// against on this machine. It is written from the program's own request and reply code
// (ServerActions/LissServerActions.cs, RequestHeaders/*, JsonSerialisation/*), not from any real
// server. One URL takes XML-RPC and JSON-RPC; students, teachers, rooms, classes and timetable
// structures are kept in memory from a seed file, and every publish is stored.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;
using Stubs;

namespace LissServer
{
    /// <summary>
    /// Starts the stand-in: dotnet run --project stubs/LissServer -- [--port 8085] [--seed FILE]
    /// [--wrap-results]. --wrap-results answers the JSON students, teachers and rooms as
    /// {"result":[...]}, the shape the program reads when started with -sms pcschool or tass; it
    /// reads the other lists bare whatever the system.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = StubHost.Option(args, "--port") ?? "8085";
            var seedPath = StubHost.Option(args, "--seed") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            var store = new LissStore(JObject.Parse(File.ReadAllText(seedPath)), args.Contains("--wrap-results"));

            StubHost.Serve(port, $"LISS stand-in listening on http://127.0.0.1:{port}/ (seed {seedPath})", (request, body) =>
            {
                var reply = store.Handle(body, out var contentType);
                return new StubReply { ContentType = contentType, Body = reply };
            });
        }
    }

    /// <summary>
    /// The server's data and its answer to each method. Requests of both formats are read into
    /// JSON tokens, and answers are written back in the request's format.
    /// </summary>
    public class LissStore
    {
        private readonly JObject _data;
        private readonly bool _wrapResults;
        private readonly Dictionary<string, List<JArray>> _published = new Dictionary<string, List<JArray>>();

        public LissStore(JObject seed, bool wrapResults)
        {
            _data = seed;
            _wrapResults = wrapResults;
        }

        private static readonly Dictionary<string, string> Lists = new Dictionary<string, string>
        {
            { "liss.getStudents", "Students" },
            { "liss.getTeachers", "Teachers" },
            { "liss.getRooms", "Rooms" },
            { "liss.getClasses", "Classes" },
            { "liss.getTimetableStructures", "TimetableStructures" },
            { "liss.getBellTimes", "TimetableStructures" }
        };

        /// <summary>
        /// The lists that the program reads wrapped in {"result":[...]} for pcschool and tass.
        /// </summary>
        private static readonly HashSet<string> WrappedLists = new HashSet<string> { "Students", "Teachers", "Rooms" };

        public string Handle(string body, out string contentType)
        {
            var json = body.TrimStart().StartsWith("{");
            contentType = json ? "application/json" : "text/xml";
            string method;
            JArray parameters;
            try
            {
                if (json)
                {
                    var request = JObject.Parse(body);
                    method = (string)request["method"];
                    parameters = request["params"] as JArray ?? new JArray();
                }
                else
                {
                    var request = XDocument.Parse(body).Root;
                    method = (string)request.Element("methodName");
                    parameters = new JArray(request.Element("params")?.Elements("param")
                        .Select(x => FromXml(x.Element("value"))) ?? Enumerable.Empty<JToken>());
                }
            }
            catch (Exception ex)
            {
                return Fault(json, -32700, "Unreadable request: " + ex.Message);
            }

            Console.WriteLine($"{DateTime.Now:T} {method} ({(json ? "JSON" : "XML")})");
            if (method == "liss.hello")
            {
                var hello = new JObject { ["SIS"] = "LISS stand-in", ["LissVersion"] = "10000" };
                return json ? new JObject { ["jsonrpc"] = "2.0", ["result"] = hello, ["id"] = 0 }.ToString() : Reply(hello);
            }

            var authentication = parameters.FirstOrDefault() as JObject;
            if ((string)authentication?["UserName"] != (string)_data["UserName"]
                || (string)authentication?["Password"] != (string)_data["Password"])
            {
                return Fault(json, 401, "Invalid user name or password");
            }

            if (Lists.TryGetValue(method, out var list))
            {
                var rows = _data[list] as JArray ?? new JArray();
                return json ? (_wrapResults && WrappedLists.Contains(list) ? new JObject { ["result"] = rows } : (JToken)rows).ToString() : Reply(rows);
            }

            if (method.StartsWith("liss.publish"))
            {
                var items = parameters.Skip(1).OfType<JArray>().FirstOrDefault() ?? new JArray();
                Publish(method, items);
                return json ? "\"\"" : Reply(new JValue(""));
            }

            return Fault(json, -32601, "Unknown method " + method);
        }

        /// <summary>
        /// Keeps every publish; published rooms and classes replace the lists that getRooms and
        /// getClasses return.
        /// </summary>
        private void Publish(string method, JArray items)
        {
            if (!_published.ContainsKey(method)) _published[method] = new List<JArray>();
            _published[method].Add(items);
            Console.WriteLine($"  stored {items.Count} item(s); {_published[method].Count} publish(es) of {method}");

            if (method == "liss.publishRooms")
            {
                _data["Rooms"] = new JArray(items.Select(x => new JObject
                {
                    ["RoomId"] = x["RoomId"],
                    ["RoomCode"] = x["RoomCode"],
                    ["RoomName"] = x["Name"],
                    ["Capacity"] = x["Capacity"]?.ToString()
                }));
            }
            else if (method == "liss.publishClasses")
            {
                _data["Classes"] = new JArray(items.Select(x => new JObject
                {
                    ["ClassCode"] = x["ClassCode"],
                    ["StartDate"] = x["StartDate"]?.ToString(),
                    ["EndDate"] = x["EndDate"]?.ToString()
                }));
            }
        }

        private static string Fault(bool json, int code, string message)
        {
            if (json)
            {
                return new JObject { ["Fault"] = new JObject { ["faultCode"] = code, ["faultString"] = message } }.ToString();
            }
            var fault = new JObject { ["faultCode"] = code, ["faultString"] = message };
            return new XDocument(new XElement("methodResponse", new XElement("fault", ToXml(fault)))).ToString();
        }

        private static string Reply(JToken result)
        {
            return new XDocument(new XElement("methodResponse",
                new XElement("params", new XElement("param", ToXml(result))))).ToString();
        }

        /// <summary>
        /// An XML-RPC value as a token: structs become objects, arrays arrays, and every scalar
        /// its text.
        /// </summary>
        private static JToken FromXml(XElement value)
        {
            var typed = value?.Elements().FirstOrDefault();
            if (typed == null) return new JValue(value?.Value ?? "");
            switch (typed.Name.LocalName)
            {
                case "struct":
                    return new JObject(typed.Elements("member")
                        .Select(x => new JProperty((string)x.Element("name"), FromXml(x.Element("value")))));
                case "array":
                    return new JArray(typed.Element("data")?.Elements("value").Select(FromXml) ?? Enumerable.Empty<JToken>());
                default:
                    return new JValue(typed.Value);
            }
        }

        private static XElement ToXml(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return new XElement("value", new XElement("struct", ((JObject)token).Properties()
                        .Select(x => new XElement("member", new XElement("name", x.Name), ToXml(x.Value)))));
                case JTokenType.Array:
                    return new XElement("value", new XElement("array", new XElement("data", token.Select(ToXml))));
                case JTokenType.Integer:
                    return new XElement("value", new XElement("int", token.ToString()));
                case JTokenType.Boolean:
                    return new XElement("value", new XElement("boolean", (bool)token ? "1" : "0"));
                default:
                    return new XElement("value", new XElement("string", token.Type == JTokenType.Null ? "" : token.ToString()));
            }
        }
    }
}
