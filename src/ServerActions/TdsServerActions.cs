/*
 * Talks to a remote server over HTTPS: one call posts credentials to check the connection, and
 * four calls fetch students, teachers, subjects and rooms as JSON arrays. Each method sets the
 * process-wide ServicePointManager protocol and certificate-validation settings, builds a request
 * from the settings' server URL and authorization header, reads the whole response body and
 * deserializes it with Newtonsoft.Json. The connection test reports its outcome as a string and
 * stores the returned authentication details on the settings object. The import methods return
 * lists and report every failure by throwing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using LISSDataManager1V0.ImportTypes.Tds;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.RequestHeaders;
using LISSDataManager1V0.Utilities;
using Newtonsoft.Json;

namespace LISSDataManager1V0.ServerActions
{
    /// <summary>
    /// Has only static methods and no fields, so the only state the calls share is the global
    /// ServicePointManager configuration that each method sets again.
    /// </summary>
    public class TdsServerActions
    {
        public static string TestServerConnection(TdsConnectionSettings settings)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; //some servers use deprecated security methodology we need to force .net to use
            // ServicePointManager settings are process-wide, so this callback and the protocol
            // mask also apply to every other request the process makes after this point.
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;
            var request = WebRequest.Create(settings.serverUrl + "/authentication/authenticateuser");
            // Uses the preliminary authentication header, while the import methods use the other
            // basic-authentication builder.
            request.Headers.Add("Authorization", TdsRequestHeader.BuildPrelimBasicAuthentication(settings));

            request.ContentType = "application/json";
            // ASCII encoding turns any non-ASCII character in the payload into '?', so the bytes
            // sent can differ from the built string.
            var data = System.Text.Encoding.ASCII.GetBytes(TdsRequestHeader.BuildAuthenticationPayload(settings));
            request.Method = "POST";
            // ContentLength must equal the number of bytes written to the request stream below, or
            // the request fails when it is sent.
            request.ContentLength = data.Length;
            // 600000 milliseconds is a ten-minute limit for the synchronous response.
            request.Timeout = 600000;

            try
            {
                using (var stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }

                // GetResponse throws WebException for non-success HTTP statuses and network
                // failures, and the catch below turns these into a message string.
                using (var response = request.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                var authenticationResponse = JsonConvert.DeserializeObject<AuthenticationDetails>(reader.ReadToEnd());
                                // Mutates the caller's settings instance, so the deserialized
                                // details stay available to later code that holds the same object.
                                settings.AuthenticationDetails = authenticationResponse;
                                // Callers can tell success from failure only by comparing the
                                // result with this exact text, because every failure path also
                                // returns a string.
                                return "SUCCESS";
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Returns, rather than throws, whatever text the logger produces for the
                // exception.
                return Logger.LogException(ex, "Your server endpoint URL is either incorrect, or the server is not responding");
            }
            // Reached only when the response stream is null, because every other path either
            // returns inside the using blocks or goes to the catch.
            return "Your server endpoint URL is either incorrect, or the server is not responding";
        }

        /// <summary>
        /// Fetches the full student list in one GET and turns the JSON array into a list.
        /// </summary>
        public static List<TdsStudentImportModel> ImportStudents(TdsConnectionSettings settings)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; //some servers use deprecated security methodology we need to force .net to use
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;

            var request = WebRequest.Create(settings.serverUrl + "/students");
            // Uses the ordinary basic-authentication header rather than the preliminary one used
            // by the connection test.
            request.Headers.Add("Authorization", TdsRequestHeader.BuildBasicAuthentication(settings));
            request.Method = "GET";
            request.Timeout = 600000;

            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                string apiResponseText = reader.ReadToEnd();
                                // An empty body or the JSON literal null gives a null array, so
                                // ToList throws ArgumentNullException, which the catch then
                                // rewraps.
                                var importedStudents = JsonConvert.DeserializeObject<TdsStudentImportModel[]>(apiResponseText);
                                return importedStudents.ToList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the logger's returned text goes into the new exception, and an empty
                // context string is passed.
                throw new Exception(Logger.LogException(ex, ""));
            }
            // Thrown only when the response stream is null.
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Follows the same request, read and deserialize steps as the student import, against the
        /// teachers path.
        /// </summary>
        public static List<TdsTeacherImportModel> ImportTeachers(TdsConnectionSettings settings)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; //some servers use deprecated security methodology we need to force .net to use
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;

            var request = WebRequest.Create(settings.serverUrl + "/teachers");
            request.Headers.Add("Authorization", TdsRequestHeader.BuildBasicAuthentication(settings));
            request.Method = "GET";
            request.Timeout = 600000;

            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                string apiResponseText = reader.ReadToEnd();
                                // As with students, a null deserialization result makes ToList
                                // throw inside the try, so the caller sees the wrapped exception.
                                var importedTeachers = JsonConvert.DeserializeObject<TdsTeacherImportModel[]>(apiResponseText);
                                return importedTeachers.ToList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Logger.LogException(ex, ""));
            }
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Follows the same steps as the other imports, against the subjects path.
        /// </summary>
        public static List<TdsSubjectImportModel> ImportSubjects(TdsConnectionSettings settings)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; //some servers use deprecated security methodology we need to force .net to use
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;

            var request = WebRequest.Create(settings.serverUrl + "/subjects");
            request.Headers.Add("Authorization", TdsRequestHeader.BuildBasicAuthentication(settings));
            request.Method = "GET";
            request.Timeout = 600000;

            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                string apiResponseText = reader.ReadToEnd();
                                var importedSubjects = JsonConvert.DeserializeObject<TdsSubjectImportModel[]>(apiResponseText);
                                return importedSubjects.ToList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Logger.LogException(ex, ""));
            }
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Follows the same steps as the other imports, against the rooms path.
        /// </summary>
        public static List<TdsRoomImportModel> ImportRooms(TdsConnectionSettings settings)
        {
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12; //some servers use deprecated security methodology we need to force .net to use
            ServicePointManager.ServerCertificateValidationCallback = ValidateServerCertificate;

            var request = WebRequest.Create(settings.serverUrl + "/rooms");
            request.Headers.Add("Authorization", TdsRequestHeader.BuildBasicAuthentication(settings));
            request.Method = "GET";
            request.Timeout = 600000;

            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    using (var responseStream = response.GetResponseStream())
                    {
                        if (responseStream != null)
                        {
                            using (var reader = new StreamReader(responseStream))
                            {
                                string apiResponseText = reader.ReadToEnd();
                                var importedRooms = JsonConvert.DeserializeObject<TdsRoomImportModel[]>(apiResponseText);
                                return importedRooms.ToList();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception(Logger.LogException(ex, ""));
            }
            throw new Exception("Your server endpoint URL is either incorrect, or the server is not responding");
        }

        /// <summary>
        /// Registered as the global certificate callback by every method above, so it decides TLS
        /// acceptance for all requests in the process.
        /// </summary>
        public static bool ValidateServerCertificate(object sender, X509Certificate certification, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            // Accepts only when the platform reports no policy errors, so a name mismatch, a chain
            // error or a missing remote certificate each makes the connection fail.
            return sslPolicyErrors == SslPolicyErrors.None;
        }
    }
}
