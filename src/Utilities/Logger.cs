/*
 * Appends entries to one log file per day in a folder under the user's Personal folder, then
 * returns a message for the caller to show. LogException passes the stack trace and a message to
 * LogString. LogString creates the folder if needed, reads the day's lines, adds one line and
 * rewrites the file. Read and write errors don't throw; their texts are added to the returned
 * message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace LISSDataManager1V0.Utilities
{
    public class Logger
    {
        public static string LogException(Exception exception, string defaultMessage = "")
        {
            // A non-blank defaultMessage replaces the exception's own Message in the entry.
            return LogString(exception.StackTrace, string.IsNullOrWhiteSpace(defaultMessage) ? exception.Message : defaultMessage);
        }

        public static string LogString(string error, string defaultMessage = "")
        {
            var message = "";
            string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Timetable Data\\LDM";
            if (!ValidateLogDirectory(appDataPath))
                return "Unable to save a log file to the directory " + appDataPath;

            // Uses the local date as yyyy_MM_dd.log, so all entries from the same day share one
            // file.
            var date = DateTime.Now.ToString("yyyy_MM_dd");
            var logFile = appDataPath + "\\" + date + ".log";
            var entries = new List<string>();
            if (File.Exists(logFile))
            {
                try
                {
                    // The old lines are kept because WriteAllLines overwrites the file. If the
                    // read fails, its error is noted and the write goes ahead with only the new
                    // entry.
                    entries.AddRange(File.ReadAllLines(logFile).ToList());
                }
                catch(Exception exLock)
                {
                    message += " - " + exLock.Message + ";"; 
                }
            }
            // The line is the timestamp, then the version, then defaultMessage with error added
            // directly after it, with no separator.
            entries.Add(DateTime.Now.ToString("G") + " - " + VersionNo() + " - " + defaultMessage + error);
            try
            {
                File.WriteAllLines(logFile, entries.ToArray());
            }
            catch(Exception err)
            {
                message += err.Message;
            }
            return defaultMessage + message;
        }
        private static string VersionNo()
        {
            return (Assembly.GetExecutingAssembly().GetName().Version.Major).ToString() + "." +
                    (Assembly.GetExecutingAssembly().GetName().Version.Minor).ToString() + "." +
                    (Assembly.GetExecutingAssembly().GetName().Version.Build).ToString() + "." +
                    (Assembly.GetExecutingAssembly().GetName().Version.Revision).ToString();
        }

        /// <summary>
        /// Returns false when the folder can't be created or its access control can't be read;
        /// LogString then writes nothing.
        /// </summary>
        private static bool ValidateLogDirectory(string appDataPath)
        {
            try
            {
                if (!Directory.Exists(appDataPath)) Directory.CreateDirectory(appDataPath);
                Directory.GetAccessControl(appDataPath);
            }
            catch
            {
                return false;
            }
            return true;
        }
    }
}
