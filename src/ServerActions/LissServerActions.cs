/*
 * Carries out every request this app sends to the remote server: a connection test, six imports
 * and seven exports, plus the payload builders and reply parsers they use. Each network method
 * sets the process-wide TLS protocols and certificate callback, then creates a request to
 * settings.ServerUrl. It builds the body either as JSON through Payload.BuildPayLoad or as an XML
 * method call through LissRequestHeader, chosen by the App's useJSON flag, posts it as UTF-8 and
 * parses the reply in that same format. Imports return item lists and throw on failure, exports
 * return a bool with an out message, and the test returns a status string. Within this class no
 * call depends on an earlier one, though the exports take class and structure data that the caller
 * supplies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows;
using System.Xml.Serialization;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.ExportBuilders;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.JsonSerialisation;
using LISSDataManager1V0.JsonSerialisation.Models;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.RequestHeaders;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ServerActions
{
    /// <summary>
    /// Every member is static and reads its switches (useJSON, noTransmit, ignoreServerCheck, SMS)
    /// from the running App on each call, so a changed setting takes effect on the next call
    /// without any reset.
    /// </summary>
    public class LissServerActions
    {
        /// <summary>
        /// Returns "SUCCESS" when the reply passes the parser for the current format, and otherwise
        /// a fault text, an empty string or the string the logger builds for a failure.
        /// </summary>
        public static string TestServerConnection(LissConnectionSettings settings)
        {
            // With ignoreServerCheck set, no request is made at all, so even a wrong URL reports
            // success.
            if (((App)Application.Current).ignoreServerCheck)
            {
                return "SUCCESS";
            }
            try
            {
                // SecurityProtocol and the certificate callback are static on ServicePointManager,
                // so these assignments apply to every later request in the process, not just this
                // one; each method repeats them so none relies on another having run first.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

                ServicePointManager.ServerCertificateValidationCallback =
                    ValidateServerCertificate;

                // WebRequest.Create throws for a malformed or unsupported URL; here that lands in
                // the outer catch and comes back as a message instead of an exception.
                var request = WebRequest.Create(settings.ServerUrl);

                byte[] buffer;
                // The test header is chosen by the same useJSON flag that later picks the reply
                // parser, so within one call the request and reply formats match.
                if (((App)Application.Current).useJSON)
                {
                    buffer = Encoding.UTF8.GetBytes(LissJsonRequestHeader.BuildTestHeader());
                }
                else
                {
                    buffer = Encoding.UTF8.GetBytes(LissRequestHeader.BuildTestHeader());
                }

                request.Method = "POST";
                // Only the JSON form sets a content type here; the XML body is posted without a
                // ContentType assigned by this code.
                if (((App)Application.Current).useJSON)
                {
                    request.ContentType = "application/json";
                }
                request.ContentLength = buffer.Length;
                // Timeout is in milliseconds, so 600000 allows ten minutes; several methods below
                // set no timeout and get the 100-second default instead.
                request.Timeout = 600000;
                try
                {
                    // The number of bytes written must match the ContentLength set above, and
                    // writing the whole buffer in one call keeps them equal.
                    using (var postStream = request.GetRequestStream())
                        postStream.Write(buffer, 0, buffer.Length);

                    // GetResponse throws for HTTP error statuses as well as for network failures,
                    // so an error page from a wrong endpoint also ends in the inner catch.
                    using (var response = request.GetResponse())
                    {
                        using (var dataStream = response.GetResponseStream())
                        {
                            // If the response has no stream, control leaves the using blocks and
                            // reaches the generic message at the end of the method.
                            if (dataStream != null)
                            {
                                using (var reader = new StreamReader(dataStream))
                                {
                                    if (((App)Application.Current).useJSON)
                                    {
                                        return ProcessJSONServerTest(reader);
                                    }

                                    // ProcessXMLServerTest can throw on an unexpected shape, such
                                    // as a struct with one member that isn't "SIS"; the inner
                                    // catch turns that into the logged message.
                                    return ProcessXMLServerTest(reader);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Both catches return whatever Logger.LogException gives back for the
                    // exception and this text, so the caller gets a string rather than an
                    // exception.
                    return Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding");
                }
                
            }
            catch (Exception ex)
            {
                // Handles failures before the send, such as a malformed ServerUrl or an error
                // while building the test header.
                return Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding");
            }
            // Only reached when the response carries no stream.
            return "Your server endpoint URL is either incorrect, or the server is not responding";
        }

        /// <summary>
        /// Fetches the student list; with noTransmit set it returns an empty list without touching
        /// the network, which the return value alone cannot tell apart from a server with no
        /// students.
        /// </summary>
        public static List<LissStudentImportItem> ImportStudents(LissConnectionSettings settings)
        {
            if (((App)Application.Current).noTransmit)
            {
                return new List<LissStudentImportItem>();
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;

            var request = WebRequest.Create(settings.ServerUrl);
            string payload = string.Empty;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
                // The JSON call passes the authentication object and the current time, run through
                // ToAM and then ToLissDateTime, as positional parameters; the XML branch sends the
                // same method name with an as-at date built from DateTime.Now.
                payload = Payload.BuildPayLoad("liss.getStudents",
                        new object[]
                        {
                            new Authentication(settings),
                            DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(DateTime.Now))
                        });
            }
            else
            {
                MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.getStudents");
                methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(DateTime.Now));
                payload = LissRequestHeader.MethodCallToString(methodCall);
            }
            
            // The payload is sent as UTF-8, so accented names arrive as written. ContentLength
            // below is taken from this byte count, so the two stay consistent.
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            request.Timeout = 600000;

            // The request stream is opened outside the try, so a refused connection or timeout
            // while sending reaches the caller as the raw exception, without the log lines in the
            // catch below.
            using (var postStream = request.GetRequestStream())
                postStream.Write(buffer, 0, buffer.Length);
            // Every path that reaches the return below assigns returnList, because each other path
            // throws.
            List<LissStudentImportItem> returnList;
            try
            {
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    // The SMS setting picks the reply shape: for "pcschool" and
                                    // "tass" the items sit under the result member of a wrapper
                                    // object, and for any other value the body is the bare array.
                                    // The comparison is case-sensitive, so "TASS" takes the
                                    // bare-array branch.
                                    if(((App)Application.Current).SMS == "pcschool" || ((App)Application.Current).SMS == "tass")
                                    {
                                        var jsonResponse = JsonUtils.FromJson<ListModel<StudentJsonModel>>(reader.ReadToEnd());
                                        // Each JSON model becomes one import item through its
                                        // constructor, in the order the server sent them.
                                        returnList = jsonResponse.result.Select(x => new LissStudentImportItem(x)).ToList();
                                    }
                                    else
                                    {
                                        var jsonResponse = JsonUtils.FromJson<StudentJsonModel[]>(reader.ReadToEnd());
                                        returnList = jsonResponse.Select(x => new LissStudentImportItem(x)).ToList();
                                    }
                                }
                                else
                                {
                                    // In the XML reply the list is the first param's array, and
                                    // each struct in it becomes one item through the
                                    // LissStudentImportItem constructor.
                                    var serializer = new XmlSerializer(typeof(MethodResponse));
                                    var serverResult = new StringReader(reader.ReadToEnd());
                                    var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                    // Params and Param are null-checked, but Param[0] is indexed
                                    // directly and Value, Array and Data are not, so an empty
                                    // Param list or a param without an array throws instead of
                                    // reaching the fault branch; the catch then reports it.
                                    var dataValue = methodResponse?.Params?.Param?[0].Value.Array.Data.Value;
                                    if (dataValue != null)
                                    {
                                        returnList = dataValue.Select(dataItem => new LissStudentImportItem(dataItem.Struct)).ToList();
                                    }
                                    else
                                    {
                                        // With no data, the message takes the name and string
                                        // value of the second member of the fault struct; this
                                        // exception is caught just below and wrapped again.
                                        throw new Exception("Unexpected Server response: - " + methodResponse?.Fault?.Value?.Struct?.Member[1].Name + " - " + methodResponse?.Fault?.Value?.Struct?.Member[1].Value.String);
                                    }
                                }
                            }
                            // Returning from inside the using blocks still disposes the reader,
                            // the stream and the response.
                            return returnList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The numbered marker shows in the log which import failed; each of the six import
                // methods uses its own number from 1 to 6.
                Logger.LogString("--- Server Error Response Start 1---", "");
                Logger.LogString("--- Use JSON : " + ((App)Application.Current).useJSON + "---", "");

                // The original exception is replaced by a new one whose message is the string
                // Logger.LogException returns, so callers see that text but lose the original
                // exception type and stack trace.
                throw new Exception( Logger.LogException(ex, ""));
            }
            // Only reached when the response has no stream.
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Uses the same request and parsing scheme as ImportStudents, with liss.getTeachers and
        /// teacher models; the "pcschool"/"tass" shape rule applies here too.
        /// </summary>
        public static List<LissTeacherImportItem> ImportTeachers(LissConnectionSettings settings)
        {
            if (((App)Application.Current).noTransmit)
            {
                return new List<LissTeacherImportItem>();
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);
            string payload = string.Empty;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
                payload = Payload.BuildPayLoad("liss.getTeachers",
                        new object[]
                        {
                            new Authentication(settings),
                            DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(DateTime.Now))
                        });
            }
            else
            {
                MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.getTeachers");
                methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(DateTime.Now));
                payload = LissRequestHeader.MethodCallToString(methodCall);
            }
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            request.Timeout = 600000;

            // As with students, the stream is opened before the try, so failures while sending
            // skip the logging below.
            using (var postStream = request.GetRequestStream())
                postStream.Write(buffer, 0, buffer.Length);
            List<LissTeacherImportItem> returnList;
            try
            {
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    if (((App)Application.Current).SMS == "pcschool" || ((App)Application.Current).SMS == "tass")
                                    {
                                        var jsonResponse = JsonUtils.FromJson<ListModel<TeacherJsonModel>>(reader.ReadToEnd());
                                        returnList = jsonResponse.result.Select(x => new LissTeacherImportItem(x)).ToList();
                                    }
                                    else
                                    {
                                        var jsonResponse = JsonUtils.FromJson<TeacherJsonModel[]>(reader.ReadToEnd());
                                        returnList = jsonResponse.Select(x => new LissTeacherImportItem(x)).ToList();
                                    }
                                }
                                else
                                {
                                    var serializer = new XmlSerializer(typeof(MethodResponse));
                                    var serverResult = new StringReader(reader.ReadToEnd());
                                    var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                    // The null-checking is as in the student import: a missing
                                    // Params gives null and the fault message, while a missing
                                    // array under the first param throws and is logged.
                                    var dataValue = methodResponse?.Params?.Param?[0].Value.Array.Data.Value;
                                    if (dataValue != null)
                                    {
                                        returnList = dataValue.Select(dataItem => new LissTeacherImportItem(dataItem.Struct)).ToList();
                                    }
                                    else
                                    {
                                        throw new Exception("Unexpected Server response: - " + methodResponse?.Fault?.Value?.Struct?.Member[1].Name + " - " + methodResponse?.Fault?.Value?.Struct?.Member[1].Value.String);
                                    }
                                }
                            }
                            return returnList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marker 2 identifies the teacher import in the log.
                Logger.LogString("--- Server Error Response Start 2---", "");
                Logger.LogString("--- Use JSON : " + ((App)Application.Current).useJSON + "---", "");
                throw new Exception( Logger.LogException(ex, ""));
            }
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Fetches rooms. Here the XML request carries no as-at date, while the JSON request still
        /// sends the current time as its second parameter.
        /// </summary>
        public static List<LissRoomImportItem> ImportRooms(LissConnectionSettings settings)
        {
            if (((App)Application.Current).noTransmit)
            {
                return new List<LissRoomImportItem>();
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;

            
            var request = WebRequest.Create(settings.ServerUrl);
            string payload = string.Empty;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
                payload = Payload.BuildPayLoad("liss.getRooms",
                        new object[]
                        {
                            new Authentication(settings),
                            DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(DateTime.Now))
                        });
            }
            else
            {
                // Only the method header is sent, with no extra params.
                payload = LissRequestHeader.MethodCallToString(LissRequestHeader.BuildRequestHeaderXML(settings, "liss.getRooms"));
            }
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            request.Timeout = 600000;
            using (var postStream = request.GetRequestStream())
                postStream.Write(buffer, 0, buffer.Length);
            List<LissRoomImportItem> returnList;
            try
            {
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    if (((App)Application.Current).SMS == "pcschool" || ((App)Application.Current).SMS == "tass")
                                    {
                                        var jsonResponse = JsonUtils.FromJson<ListModel<RoomJsonModel>>(reader.ReadToEnd());
                                        returnList = jsonResponse.result.Select(x => new LissRoomImportItem(x)).ToList();
                                    }
                                    else
                                    {
                                        var jsonResponse = JsonUtils.FromJson<RoomJsonModel[]>(reader.ReadToEnd());
                                        returnList = jsonResponse.Select(x => new LissRoomImportItem(x)).ToList();
                                    }
                                }
                                else
                                {
                                    var serializer = new XmlSerializer(typeof(MethodResponse));
                                    var serverResult = new StringReader(reader.ReadToEnd());
                                    var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                    // Every step after Param is null-conditional, so any missing
                                    // level from Value down yields null and leads to the fault
                                    // message; an empty Param list still throws at the indexer.
                                    var dataValue = methodResponse?.Params?.Param?[0].Value?.Array?.Data?.Value;
                                    if (dataValue != null)
                                    {
                                        returnList = dataValue.Select(dataItem => new LissRoomImportItem(dataItem.Struct)).ToList();
                                    }
                                    else
                                    {
                                        // For a reply with neither data nor a fault, each null
                                        // part becomes an empty string, giving "Unexpected Server
                                        // response: -  - "; Member[1] still throws if the fault
                                        // struct has fewer than two members.
                                        throw new Exception("Unexpected Server response: - " + methodResponse?.Fault?.Value?.Struct?.Member[1].Name + " - " + methodResponse?.Fault?.Value?.Struct?.Member[1].Value.String);
                                    }
                                }
                            }
                            return returnList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marker 3 identifies the room import.
                Logger.LogString("--- Server Error Response Start 3---", "");
                Logger.LogString("--- Use JSON : " + ((App)Application.Current).useJSON + "---", "");
                throw new Exception(Logger.LogException(ex, ""));
            }
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Fetches each class's code and date range. The JSON request sends only the authentication
        /// object and the XML request only the header. An XML reply without data, a fault reply
        /// included, yields an empty list rather than an exception.
        /// </summary>
        public static List<LissClassImportItem> ImportClassDetails(LissConnectionSettings settings)
        {
            if (((App)Application.Current).noTransmit)
            {
                return new List<LissClassImportItem>();
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;

            
            var request = WebRequest.Create(settings.ServerUrl);



            // The request and the reply follow the useJSON setting. There is no explicit timeout,
            // so the 100-second default applies.
            string payload;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
                payload = Payload.BuildPayLoad("liss.getClasses", new object[] { new Authentication(settings) });
            }
            else
            {
                payload = LissRequestHeader.MethodCallToString(LissRequestHeader.BuildRequestHeaderXML(settings, "liss.getClasses"));
            }

            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            request.ContentLength = buffer.Length;

            using (var postStream = request.GetRequestStream())
                postStream.Write(buffer, 0, buffer.Length);
            try
            {
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                // A JSON reply is a bare array of classes, read by member name.
                                if (((App)Application.Current).useJSON)
                                {
                                    // The JSON reply is read as ClassExportItem records, and only
                                    // the code and the two dates, run through FromLissDateTime,
                                    // are kept for each one.
                                    return JsonUtils.FromJson<ClassExportItem[]>(reader.ReadToEnd()).Select(x => new LissClassImportItem
                                    {
                                        ClassCode = x.ClassCode,
                                        StartDate = x.StartDate.FromLissDateTime(),
                                        EndDate = x.EndDate.FromLissDateTime()
                                    }).ToList();
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                var dataValue = methodResponse?.Params?.Param?[0].Value.Array.Data.Value;
                                if (dataValue != null)
                                {
                                    // Members are read by position, not by name: member 0 is taken
                                    // as the code, 1 as the start date and 2 as the end date, so
                                    // the server has to send them in that order.
                                    return dataValue.Select(dataItem => new LissClassImportItem
                                    {
                                        ClassCode = dataItem.Struct.Member[0].Value.String,
                                        StartDate =
                                            dataItem.Struct.Member[1].Value.String.FromLissDateTime(),
                                        EndDate =
                                            dataItem.Struct.Member[2].Value.String.FromLissDateTime()
                                    }).ToList();

                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marker 4 identifies the class import.
                Logger.LogString("--- Server Error Response Start 4---", "");
                Logger.LogString("--- Use JSON : " + ((App)Application.Current).useJSON + "---", "");
                throw new Exception(Logger.LogException(ex, ""));
            }
            // Reached when the XML reply has no data array or the response has no stream; in both
            // cases the caller gets an empty list.
            return new List<LissClassImportItem>();
        }

        /// <summary>
        /// Fetches timetable structures. Unlike the student import, the JSON reply is always read
        /// as a bare array whatever the SMS setting, and no explicit timeout is set.
        /// </summary>
        public static List<LissTtStructureImportItem> ImportTtStructureDetails(LissConnectionSettings settings)
        {
            if (((App)Application.Current).noTransmit)
            {
                return new List<LissTtStructureImportItem>();
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);
            string payload = string.Empty;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
                payload = Payload.BuildPayLoad("liss.getTimetableStructures",
                        new object[]
                        {
                            new Authentication(settings),
                            DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(DateTime.Now))
                        });
            }
            else
            {
                MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.getTimetableStructures");
                methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(DateTime.Now));
                payload = LissRequestHeader.MethodCallToString(methodCall);
            }

            byte[] buffer = Encoding.UTF8.GetBytes(payload);
            
            request.Method = "POST";
            
            request.ContentLength = buffer.Length;

            using (var postStream = request.GetRequestStream())
                postStream.Write(buffer, 0, buffer.Length);
            List<LissTtStructureImportItem> returnList;
            try
            {
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    var jsonResponse = JsonUtils.FromJson<TtStructureJsonModel[]>(reader.ReadToEnd());
                                    returnList = jsonResponse.Select(x => new LissTtStructureImportItem(x)).ToList();
                                }
                                else
                                {
                                    var serializer = new XmlSerializer(typeof(MethodResponse));
                                    var serverResult = new StringReader(reader.ReadToEnd());
                                    var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                    // A reply with data gives one structure item per struct, one
                                    // with a fault throws, and one with neither returns an empty
                                    // list.
                                    var dataValue = methodResponse?.Params?.Param?[0].Value.Array.Data.Value;
                                    if (dataValue != null)
                                    {
                                        returnList = dataValue.Select(dataItem => new LissTtStructureImportItem(dataItem.Struct)).ToList();
                                    }
                                    else if (methodResponse?.Fault != null)
                                    {
                                        // A fault response is reported as an error carrying the
                                        // server's fault text.
                                        throw new Exception("Unexpected Server response: - " + methodResponse.Fault.Value?.Struct?.Member[1].Value.String);
                                    }
                                    else
                                    {
                                        // This return leaves the method directly, so a reply with
                                        // neither data nor a fault is not logged.
                                        return new List<LissTtStructureImportItem>();
                                    }
                                }
                            }
                            return returnList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marker 5; the wrapping below also covers the fault exception thrown above.
                Logger.LogString("--- Server Error Response Start 5---", "");
                Logger.LogString("--- Use JSON : " + ((App)Application.Current).useJSON + "---", "");
                throw new Exception(Logger.LogException(ex, ""));
            }

            // Only reached when the response has no stream.
            return new List<LissTtStructureImportItem>();
        }

        /// <summary>
        /// Fetches bell times with liss.getBellTimes. The replies are parsed into the same
        /// LissTtStructureImportItem type used for structures, and each reply case is handled as in
        /// ImportTtStructureDetails, including the empty list for a reply with neither data nor a
        /// fault.
        /// </summary>
        public static List<LissTtStructureImportItem> ImportBellTimes(LissConnectionSettings settings, List<LissTtStructureImportItem> ttstructures)
        {
            if (((App)Application.Current).noTransmit)
            {
                return new List<LissTtStructureImportItem>();
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;

            
            var request = WebRequest.Create(settings.ServerUrl);
            string payload = string.Empty;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
                // Both branches call liss.getBellTimes, and both responses are parsed into
                // timetable-structure items.
                payload = Payload.BuildPayLoad("liss.getBellTimes",
                        new object[]
                        {
                            new Authentication(settings),
                            DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(DateTime.Now))
                        });
            }
            else
            {
                MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.getBellTimes");
                methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(DateTime.Now));
                payload = LissRequestHeader.MethodCallToString(methodCall);
            }

            byte[] buffer = Encoding.UTF8.GetBytes(payload);
            
            request.Method = "POST";
            
            request.ContentLength = buffer.Length;

            // As in the other imports, the send happens before the try.
            using (var postStream = request.GetRequestStream())
                postStream.Write(buffer, 0, buffer.Length);
            List<LissTtStructureImportItem> returnList;
            try
            {
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    var jsonResponse = JsonUtils.FromJson<TtStructureJsonModel[]>(reader.ReadToEnd());
                                    returnList = jsonResponse.Select(x => new LissTtStructureImportItem(x)).ToList();
                                }
                                else
                                {
                                    var serializer = new XmlSerializer(typeof(MethodResponse));
                                    var serverResult = new StringReader(reader.ReadToEnd());
                                    var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                    var dataValue = methodResponse?.Params?.Param?[0].Value.Array.Data.Value;
                                    if (dataValue != null)
                                    {
                                        returnList = dataValue.Select(dataItem => new LissTtStructureImportItem(dataItem.Struct)).ToList();
                                    }
                                    else if (methodResponse?.Fault != null)
                                    {
                                        // As in the structure import, a fault is reported as an
                                        // error carrying the server's fault text.
                                        throw new Exception("Unexpected Server response: - " + methodResponse.Fault.Value?.Struct?.Member[1].Value.String);
                                    }
                                    else
                                    {
                                        return new List<LissTtStructureImportItem>();
                                    }
                                }
                            }
                            return returnList;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Marker 6 identifies the bell-time import.
                Logger.LogString("--- Server Error Response Start 6---", "");
                Logger.LogString("--- Use JSON : " + ((App)Application.Current).useJSON + "---", "");
                throw new Exception(Logger.LogException(ex, ""));
            }

            return new List<LissTtStructureImportItem>();
        }

        /// <summary>
        /// Publishes the class list built from the timetable file, the imported class data and the
        /// structures. It returns true on success, and on false serverResponseMessage holds the
        /// server's text or the logged error.
        /// </summary>
        public static bool ExportClassList(LissConnectionSettings settings, CALLANIXFile timetableFile, List<LissClassImportItem> classData, TtStructureCollection ttStructures, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
           
            // The request is created and the payload built before the noTransmit check, so in that
            // mode a malformed URL or a failing builder still throws; only the send is skipped.
            var request = WebRequest.Create(settings.ServerUrl);

            string payload = BuildClassListPayload(settings, timetableFile, classData, ttStructures);
            if (((App)Application.Current).noTransmit)
            {
                return true;
            }
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            // No Timeout is set here, so the 100-second default applies, unlike the student-class
            // and timetable exports.
            request.ContentLength = buffer.Length;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                // Here the send is inside the try, so connection failures come back as false with
                // a message rather than as an exception.
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    // A JSON reply counts as success when string.IsNullOrEmpty
                                    // holds for it after RemoveQuotes; any other body is returned
                                    // verbatim as the message with false.
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                // Any XML reply without a Fault element counts as success,
                                // whatever its params hold.
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                // The message is the string value of the second fault member; a
                                // fault without a struct, or with fewer than two members, throws
                                // and the catch reports it as false.
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The final message puts ex.Message first and the logger's result after it, so the
                // caller sees the exception text whatever the logger returns.
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            // Only reached when the response has no stream.
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Publishes bell times for a timetable file. The noTransmit check comes before any other
        /// work, so in that mode no payload is built and true is returned.
        /// </summary>
        public static bool ExportBellTimesList(LissConnectionSettings settings, TimetableDevelopmentFile timetableFile,
            TtStructureCollection ttStructures, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            if (((App)Application.Current).noTransmit)
            {
                return true;
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                    | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);

            // BuildBellTimesPayload runs before the try, so an exception from it reaches the
            // caller instead of becoming false.
            string payload = BuildBellTimesPayload(settings, timetableFile, ttStructures);
            
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            // No Timeout here either, so the default applies.
            request.ContentLength = buffer.Length;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                // Replies are handled as in ExportClassList: empty JSON text or an
                                // XML reply without a fault means success.
                                if (((App)Application.Current).useJSON)
                                {
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Publishes the rooms of the timetable file, with the same success rules, message handling
        /// and default timeout as the bell-time export.
        /// </summary>
        public static bool ExportRoomList(LissConnectionSettings settings, CALLANIXFile timetableFile, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            if (((App)Application.Current).noTransmit)
            {
                return true;
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);

            // The builder runs outside the try, so its exceptions reach the caller.
            string payload = BuildRoomsPayload(settings, timetableFile);
            
            byte[] buffer = Encoding.UTF8.GetBytes(payload);
            
            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Publishes class memberships built from the timetable file and the imported class data.
        /// </summary>
        public static bool ExportStudentClassList(LissConnectionSettings settings, CALLANIXFile timetableFile, List<LissClassImportItem> classData, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            if (((App)Application.Current).noTransmit)
            {
                return true;
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);

            string payload = BuildStudentClassListPayload(settings, timetableFile, classData);
            
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            // 600000 ms gives ten minutes for the send and the response.
            request.Timeout = 600000;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Publishes the timetable lessons for the file's date range with a ten-minute timeout;
        /// BuildTimetableClassListPayload decides which dates are sent.
        /// </summary>
        public static bool ExportTimetableClassList(LissConnectionSettings settings, CALLANIXFile timetableFile, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            if(((App)Application.Current).noTransmit)
            {
                return true;
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);

            string payload = BuildTimetableClassListPayload(settings, timetableFile);
            
            byte[] buffer = Encoding.UTF8.GetBytes(payload);

            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            request.Timeout = 600000;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Same two-part message as the other exports: the exception text, then the
                // logger's result.
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Publishes the daily organiser's replacement items for its date range. The payload is
        /// built and the request set up before the noTransmit check, so in that mode builder
        /// failures still throw while the send itself is skipped.
        /// </summary>
        public static bool ExportReplacementsAndCancellations(LissConnectionSettings settings, DailyOrganiserFile dailyOrganiserFile, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);

            string payload = BuildReplacementsPayload(settings, dailyOrganiserFile);

            byte[] buffer = Encoding.UTF8.GetBytes(payload);
            
            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            request.Timeout = 600000;
            if (((App)Application.Current).noTransmit)
            {
                return true;
            }
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Publishes the daily organiser's absence items; noTransmit is checked first, so nothing
        /// is built in that mode.
        /// </summary>
        public static bool ExportAbsencesAndCancellations(LissConnectionSettings settings, DailyOrganiserFile dailyOrganiserFile, out string serverResponseMessage)
        {
            serverResponseMessage = "";
            if (((App)Application.Current).noTransmit)
            {
                return true;
            }
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls
                | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;

            ServicePointManager.ServerCertificateValidationCallback =
                ValidateServerCertificate;
            
            var request = WebRequest.Create(settings.ServerUrl);

            // This payload carries only the authentication and the items, with no date range,
            // unlike the replacements export.
            string payload = BuildAbsencesPayload(settings, dailyOrganiserFile);
            
            byte[] buffer = Encoding.UTF8.GetBytes(payload);
            
            request.Method = "POST";
            
            request.ContentLength = buffer.Length;
            request.Timeout = 600000;
            if (((App)Application.Current).useJSON)
            {
                request.ContentType = "application/json";
            }
            try
            {
                using (var postStream = request.GetRequestStream())
                    postStream.Write(buffer, 0, buffer.Length);
                using (var response = request.GetResponse())
                {
                    using (var dataStream = response.GetResponseStream())
                    {
                        if (dataStream != null)
                        {
                            using (var reader = new StreamReader(dataStream))
                            {
                                if (((App)Application.Current).useJSON)
                                {
                                    string jsonReply = reader.ReadToEnd();
                                    if (string.IsNullOrEmpty(jsonReply.RemoveQuotes()))
                                    {
                                        return true;
                                    }
                                    serverResponseMessage = jsonReply;
                                    return false;
                                }

                                var serializer = new XmlSerializer(typeof(MethodResponse));
                                var serverResult = new StringReader(reader.ReadToEnd());
                                var methodResponse = (MethodResponse)serializer.Deserialize(serverResult);
                                if (methodResponse.Fault == null)
                                {
                                    return true;
                                }
                                serverResponseMessage = methodResponse.Fault.Value.Struct.Member[1].Value.String;
                                return false;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                serverResponseMessage = Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding - Error Response" + ex.Message);
                serverResponseMessage = ex.Message + " " + serverResponseMessage;
                return false;
            }
            serverResponseMessage = "Your server endpoint URL is either incorrect, or the server is not responding";
            return false;
        }

        /// <summary>
        /// Every network method in this class installs this as the process-wide ServicePointManager
        /// callback, so it also governs any other HTTPS request the process makes.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // This callback accepts a certificate only when the platform
            // reports no SSL policy errors. Any name mismatch, untrusted chain or unavailable
            // certificate makes the HTTPS request fail.
            return sslPolicyErrors == SslPolicyErrors.None;
        }

        /// <summary>
        /// Builds the liss.publishClasses body; both formats send the academic year and then the
        /// class items.
        /// </summary>
        public static string BuildClassListPayload(LissConnectionSettings settings, CALLANIXFile timetableFile, List<LissClassImportItem> classData, TtStructureCollection ttStructures)
        {
            // setTeacher stays false and goes to BuildClassItemList only, because the V10 builder
            // takes no such argument.
            const bool setTeacher = false;
            if (((App)Application.Current).useJSON)
            {
                // The file's exact runtime type picks the builder: GetType() equality rather than
                // is, so only a TimetableDevelopmentFile itself takes the first builder, and every
                // other type is cast with as to TimetableDevelopmentV10File, which gives null if
                // it is not one.
                return Payload.BuildPayLoad("liss.publishClasses",
                        new object[]
                        {
                            new Authentication(settings),
                            timetableFile.StartDate.Year.ToString(),
                            timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildClassItemList(timetableFile as TimetableDevelopmentFile, classData,
                                    ttStructures, timetableFile.StartDate, timetableFile.FinishDate, setTeacher)
                                : ClassExportBuilder.BuildV10ClassItemList(timetableFile as TimetableDevelopmentV10File,
                                    classData, ttStructures, timetableFile.StartDate, timetableFile.FinishDate)

                        });
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishClasses");

            // AddAcademicYear receives the whole StartDate, while the JSON branch sends
            // StartDate.Year as a string.
            methodCall.Params.Param.Add(LissRequestHeader.AddAcademicYear(timetableFile.StartDate));

            // Only one branch runs per call, so the item list is built once even though the
            // expression appears in both.
            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(
                timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildClassItemList(timetableFile as TimetableDevelopmentFile, classData,
                                    ttStructures, timetableFile.StartDate, timetableFile.FinishDate, setTeacher)
                                : ClassExportBuilder.BuildV10ClassItemList(timetableFile as TimetableDevelopmentV10File,
                                    classData, ttStructures, timetableFile.StartDate, timetableFile.FinishDate)
                ));

            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Builds the liss.publishClassMemberships body from the file's TimetableData and the class
        /// data. JSON sends authentication, the items, then the file's start date, and XML sends
        /// the header, the items, then an as-at date.
        /// </summary>
        public static string BuildStudentClassListPayload(LissConnectionSettings settings,
            CALLANIXFile timetableFile, List<LissClassImportItem> classData)
        {
            if (((App)Application.Current).useJSON)
            {
                // The date sent is the file's StartDate through ToAM and ToLissDateTime, not the
                // current time as in the imports.
                return Payload.BuildPayLoad("liss.publishClassMemberships",
                        new object[]
                        {
                            new Authentication(settings),
                            timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildStudentClassItemList((timetableFile as TimetableDevelopmentFile).TimetableData, classData)
                                : ClassExportBuilder.BuildV10StudentClassItemList((timetableFile as TimetableDevelopmentV10File).TimetableData,
                                    classData),
                            DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(timetableFile.StartDate))


                        });
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishClassMemberships");

            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(
                timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildStudentClassItemList((timetableFile as TimetableDevelopmentFile).TimetableData, classData)
                                : ClassExportBuilder.BuildV10StudentClassItemList((timetableFile as TimetableDevelopmentV10File).TimetableData,
                                    classData)
                ));

            // The as-at date follows the item array, in the same order as in the JSON form.
            methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(timetableFile.StartDate));

            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Builds the liss.publishTimetable body: lesson items for the file's range, the academic
        /// year, timetable and term ids fixed at 1, a start and an end date, and createClassesFlag
        /// false.
        /// </summary>
        public static string BuildTimetableClassListPayload(LissConnectionSettings settings, CALLANIXFile timetableFile)
        {
            if (((App)Application.Current).useJSON)
            {
                // The JSON form passes the same eight values by position. Its dates go as DateTime
                // values after ToAM or ToPM, without ToLissDateTime.
                return Payload.BuildPayLoad("liss.publishTimetable",
                        new object[]
                        {
                            new Authentication(settings),
                            timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildTimetableItemList((timetableFile as TimetableDevelopmentFile).TimetableData, timetableFile.StartDate, timetableFile.FinishDate)
                                : ClassExportBuilder.BuildV10TimetableItemList((timetableFile as TimetableDevelopmentV10File).TimetableData, timetableFile.StartDate, timetableFile.FinishDate),
                            timetableFile.StartDate.Year.ToString(),
                            1,
                            1,
                            timetableFile.StartDate < DateTime.Now.Date ? DateTimeUtils.ToAM(DateTime.Today) : DateTimeUtils.ToAM(timetableFile.StartDate),
                            DateTimeUtils.ToPM(timetableFile.FinishDate), false


                        });
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishTimetable");

            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(
                timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildTimetableItemList((timetableFile as TimetableDevelopmentFile).TimetableData, timetableFile.StartDate, timetableFile.FinishDate)
                                : ClassExportBuilder.BuildV10TimetableItemList((timetableFile as TimetableDevelopmentV10File).TimetableData, timetableFile.StartDate, timetableFile.FinishDate)
                ));
            // Param order here is the items, the year, the two ids, the two dates, then the flag,
            // the same order as in the JSON branch.
            methodCall.Params.Param.Add(LissRequestHeader.AddAcademicYear(timetableFile.StartDate));
            methodCall.Params.Param.Add(LissRequestHeader.AddIntParam("timetableId", 1));
            methodCall.Params.Param.Add(LissRequestHeader.AddIntParam("termId", 1));
            // The start date sent is never in the past. A file that began last week sends today
            // through ToAM, and one starting next month keeps its own start. The item list above
            // still uses the file's own StartDate, so only this parameter is clamped.
            methodCall.Params.Param.Add(LissRequestHeader.AddDateParam("startDate", timetableFile.StartDate < DateTime.Now.Date ? DateTimeUtils.ToAM(DateTime.Today) : DateTimeUtils.ToAM(timetableFile.StartDate)));
            // The end date is always the file's FinishDate through ToPM.
            methodCall.Params.Param.Add(LissRequestHeader.AddDateParam("endDate",  DateTimeUtils.ToPM(timetableFile.FinishDate)));
            methodCall.Params.Param.Add(LissRequestHeader.AddBoolParam("createClassesFlag", false));


            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Builds the liss.publishDailyDeltas body: the organiser's start through ToAM, its finish
        /// through ToPM, then the replacement items.
        /// </summary>
        public static string BuildReplacementsPayload(LissConnectionSettings settings, DailyOrganiserFile dailyOrganiserFile)
        {
            if (((App)Application.Current).useJSON)
            {
                // In JSON the two dates go as DateTime values and the items as an array, while the
                // XML branch passes the collection itself to LoadMethodCallArray.
                return Payload.BuildPayLoad("liss.publishDailyDeltas", 
                    new object[] { 
                            new Authentication(settings), 
                            DateTimeUtils.ToAM(dailyOrganiserFile.StartDate), 
                            DateTimeUtils.ToPM(dailyOrganiserFile.FinishDate),
                             dailyOrganiserFile.ReplacementItems.ToArray() });
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishDailyDeltas");

            methodCall.Params.Param.Add(LissRequestHeader.AddDateParam("date1", DateTimeUtils.ToAM(dailyOrganiserFile.StartDate)));
            methodCall.Params.Param.Add(LissRequestHeader.AddDateParam("date2", DateTimeUtils.ToPM(dailyOrganiserFile.FinishDate)));

            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(dailyOrganiserFile.ReplacementItems));

            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Builds the liss.publishEventsAndAbsences body from the organiser's absence items alone.
        /// </summary>
        public static string BuildAbsencesPayload(LissConnectionSettings settings, DailyOrganiserFile dailyOrganiserFile)
        {
            if (((App)Application.Current).useJSON)
            {
                return Payload.BuildPayLoad("liss.publishEventsAndAbsences",
                    new object[] { new Authentication(settings), dailyOrganiserFile.AbsenceItems.ToArray() });
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishEventsAndAbsences");

            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(dailyOrganiserFile.AbsenceItems));

            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Builds the liss.publishBellTimes body. The TtStructure parameter is sent as string.Empty
        /// in both forms, followed by the bell times built from the file, the structures and the
        /// file's StartDate.
        /// </summary>
        public static string BuildBellTimesPayload(LissConnectionSettings settings, TimetableDevelopmentFile timetableFile, TtStructureCollection ttStructures)
        {
            if (((App)Application.Current).useJSON)
            {
                return Payload.BuildPayLoad("liss.publishBellTimes",
                    new object[] { new Authentication(settings), string.Empty, ClassExportBuilder.BuildBellTimesList(timetableFile, ttStructures, timetableFile.StartDate).ToArray() });
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishBellTimes");

            methodCall.Params.Param.Add(LissRequestHeader.AddStringParam("TtStructure", string.Empty));


            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray( ClassExportBuilder.BuildBellTimesList(timetableFile, ttStructures, timetableFile.StartDate)));

            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Builds the liss.publishRooms body: an as-at date from the file's StartDate, then the
        /// rooms from its TimetableData, with the builder chosen by the same exact-type test as the
        /// class payloads.
        /// </summary>
        public static string BuildRoomsPayload(LissConnectionSettings settings, CALLANIXFile timetableFile)
        {
            if (((App)Application.Current).useJSON)
            {
                return Payload.BuildPayLoad("liss.publishRooms",
                    new object[] { new Authentication(settings),
                    DateTimeUtils.ToLissDateTime(DateTimeUtils.ToAM(timetableFile.StartDate)),
                    timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildRoomItemList((timetableFile as TimetableDevelopmentFile).TimetableData).ToArray()
                                : ClassExportBuilder.BuildV10RoomItemList((timetableFile as TimetableDevelopmentV10File).TimetableData).ToArray()});
            }

            MethodCall methodCall = LissRequestHeader.BuildRequestHeaderXML(settings, "liss.publishRooms");

            methodCall.Params.Param.Add(LissRequestHeader.AddAsAtDate(timetableFile.StartDate));
            // This is the only XML branch here that converts its list with ToArray before
            // LoadMethodCallArray.
            methodCall.Params.Param.Add(LissRequestHeader.LoadMethodCallArray(
                timetableFile.GetType() == typeof(TimetableDevelopmentFile)
                                ? ClassExportBuilder.BuildRoomItemList((timetableFile as TimetableDevelopmentFile).TimetableData).ToArray()
                                : ClassExportBuilder.BuildV10RoomItemList((timetableFile as TimetableDevelopmentV10File).TimetableData).ToArray()));

            return LissRequestHeader.MethodCallToString(methodCall);
        }

        /// <summary>
        /// Deserialises the XML test reply and returns "SUCCESS" when the first param's struct has
        /// "SIS" as its first or second member name, the fault text when there is a fault, and an
        /// empty string otherwise.
        /// </summary>
        public static string ProcessXMLServerTest(StreamReader streamReader)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MethodResponse));
            StringReader serverResult = new StringReader(streamReader.ReadToEnd());
            MethodResponse methodResponse = (MethodResponse)serializer.Deserialize(serverResult);

            if (methodResponse?.Params?.Param != null)
            {
                // Only the first two member names are checked, case-sensitively. A struct with
                // "SIS" as its third member does not succeed, one with a single member that isn't
                // "SIS" throws at Member[1], and a first param that is not a struct throws too;
                // the caller's catch reports these.
                if (methodResponse.Params.Param[0].Value.Struct.Member[0].Name == "SIS"
                    ||
                    methodResponse.Params.Param[0].Value.Struct.Member[1].Name == "SIS")
                {
                    return "SUCCESS";
                }
            }
            if (methodResponse?.Fault != null)
            {
                // The fault is only looked at when the params test did not pass; a fault without
                // two struct members throws here.
                return "The server responsed with a fault - " + methodResponse.Fault.Value.Struct.Member[1].Value.String;
            }
            // An empty string means the reply parsed but matched neither case;
            // TestServerConnection passes it on unchanged.
            return "";
        }

        public static string ProcessJSONServerTest(StreamReader streamReader)
        {
            // The reply is parsed into a dynamic object and checked against four shapes in order,
            // returning at the first match.
            dynamic jsonResponse = JsonUtils.FromJson<object>(streamReader.ReadToEnd());

            // A response carrying a jsonrpc member counts as success unless it is a JSON-RPC error
            // envelope.
            if (jsonResponse?.jsonrpc != null && jsonResponse?.error == null)
            {
                return "SUCCESS";
            }
            // Checked next for replies without a jsonrpc member and for JSON-RPC replies with an
            // error: SIS at the top level or under result counts as success. A reply with jsonrpc
            // and error but no SIS falls through to the Fault check.
            if (jsonResponse?.SIS != null)
            {
                return "SUCCESS";
            }
            if (jsonResponse?.result?.SIS != null)
            {
                return "SUCCESS";
            }
            // This line has no null-conditional, so a reply that parses to null passes the checks
            // above and throws here, and the caller's catch reports it. Fault is concatenated as a
            // whole, so the message shows its string form.
            if (jsonResponse.PropertyExists("Fault"))
            {
                return "The server responsed with a fault - " + jsonResponse.Fault;
            }
            // Reached when no shape matches, so the test reports an empty string rather than
            // "SUCCESS".
            return "";
        }


    }
}
