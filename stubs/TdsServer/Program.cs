// STAND-IN: a small working replacement of the TDS datastore, for running LISSDataManager1V0's TDS
// screen against on this machine. It is written from the program's own calls
// (ServerActions/TdsServerActions.cs, RequestHeaders/TdsRequestHeader.cs) and the Tds import
// models, not from any real server. Students, subjects, teachers and rooms come from a seed file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Stubs;

namespace TdsServer
{
    /// <summary>
    /// Starts the stand-in: dotnet run --project stubs/TdsServer -- [--port 8086] [--seed FILE].
    /// The program's "TDS Server URL" setting is then http://127.0.0.1:8086/api.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = StubHost.Option(args, "--port") ?? "8086";
            var seedPath = StubHost.Option(args, "--seed") ?? Path.Combine(AppContext.BaseDirectory, "seed.json");
            var store = new TdsStore(JObject.Parse(File.ReadAllText(seedPath)));

            StubHost.Serve(port, $"TDS stand-in listening on http://127.0.0.1:{port}/api (seed {seedPath})", (request, body) =>
            {
                var status = store.Handle(request.HttpMethod, request.Url.AbsolutePath, request.Headers["Authorization"], body, out var reply);
                return new StubReply { Status = status, Body = reply };
            });
        }
    }

    /// <summary>
    /// Sign-in and the four lists. Sign-in needs Basic token:secret and the seeded user name and
    /// password, and opens a session; the lists need Basic token:session of an open session.
    /// </summary>
    public class TdsStore
    {
        private readonly JObject _data;
        private readonly HashSet<string> _sessions = new HashSet<string>();

        public TdsStore(JObject seed)
        {
            _data = seed;
        }

        public int Handle(string method, string path, string authorization, string body, out string reply)
        {
            if (method == "POST" && path.EndsWith("/authentication/authenticateuser"))
            {
                var user = ParseObject(body);
                if (authorization != Basic((string)_data["SystemToken"], (string)_data["SystemSharedSecret"])
                    || (string)user?["UserName"] != (string)_data["UserName"]
                    || (string)user?["Password"] != (string)_data["Password"])
                {
                    reply = "{\"Message\":\"Invalid system token, user name or password\"}";
                    return 401;
                }
                var session = Guid.NewGuid().ToString("N");
                _sessions.Add(session);
                reply = new JObject
                {
                    ["IsAdmin"] = true,
                    ["IsSystemAdmin"] = false,
                    ["Response"] = 1,
                    ["SessionIdentifier"] = session
                }.ToString();
                return 200;
            }

            var list = new[] { "students", "subjects", "teachers", "rooms" }.FirstOrDefault(x => path.EndsWith("/" + x));
            if (method == "GET" && list != null)
            {
                if (!_sessions.Any(x => authorization == Basic((string)_data["SystemToken"], x)))
                {
                    reply = "{\"Message\":\"Sign in first\"}";
                    return 401;
                }
                reply = (_data[char.ToUpper(list[0]) + list.Substring(1)] ?? new JArray()).ToString();
                return 200;
            }

            reply = "{\"Message\":\"Unknown request\"}";
            return 404;
        }

        private static JObject ParseObject(string body)
        {
            try
            {
                return JObject.Parse(body);
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Basic(string name, string secret)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(name + ":" + secret));
        }
    }
}
