/*
 * Loads a timetable JSON document from Path into the TimetableData tree and works on it in three
 * ways: it builds import-item lists, writes edited teachers, rooms and class dates back, and
 * checks the data with two sets of validation rules that produce user-facing messages. OpenFile or
 * OpenFileAsync must succeed first, because every other member reads TimetableData and throws a
 * NullReferenceException while it is still null. Teacher and room saves change the in-memory tree
 * and then pass the whole tree to SaveJsonData. Class dates and campuses are kept apart in an XML
 * file, which BuildClassImportItemsList reads and SaveLissClassData merges into. Each validator
 * returns an empty list when nothing is flagged, or a list with exactly one message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.LISS;
using Newtonsoft.Json.Linq;

namespace LISSDataManager1V0.Files
{
    public class TimetableDevelopmentV10File : CALLANIXFile
    {

        /// <summary>
        /// The path sits under the current user's Documents folder and does not depend on Path.
        /// Every instance therefore reads and writes the same XML file, whichever timetable is
        /// open. BuildClassImportItemsList reads it, and SaveLissClassData reads, merges and
        /// rewrites it.
        /// </summary>
        private string LISS_FILE_PATH = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\Timetable Data\LissData.xml";

        /// <summary>
        /// The two dates are stored as an inclusive window that is used when class items are built.
        /// The finish date is stretched to the last second of its day, and the start date is moved
        /// to the current time of day.
        /// </summary>
        public TimetableDevelopmentV10File(string path, DateTime startDate, DateTime finishDate)
            : base(path)
        {
            Description = "Timetable Development V10 File - " + Filename;
            // A finish date at midnight becomes 23:59:59 of that same day. If the value already
            // carries a time, the extra 23:59:59 is added on top of that time.
            FinishDate = finishDate + new TimeSpan(23, 59, 59);
            // For example, a start date at midnight, given while the clock reads 14:30, becomes
            // 14:30 on that start day.
            StartDate = startDate + DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// Null until BuildFileData parses the file. Each successful open replaces the whole tree.
        /// The delete methods swap in new arrays under the "Teachers" and "Rooms" keys instead of
        /// editing the existing arrays.
        /// </summary>
        public JToken TimetableData { get; private set; }

        #region Opening / Closing

        public override void OpenFile()
        {
            BuildFileData();
        }

        /// <summary>
        /// Reports busy state through OnFileOpening (true before the read, false after), then
        /// parses on a thread-pool thread so the UI stays responsive. The method is async void, so
        /// callers cannot await it. A failure reaches them only through errorHandler, which is also
        /// given the callback.
        /// </summary>
        public override async void OpenFileAsync(Action<string, string, Action> errorHandler, Action callback)
        {
            OnFileOpening?.Invoke(true);
            await Task.Run(() =>
            {
                try
                {
                    BuildFileData();
                }
                catch (Exception ex)
                {
                    // The exception is caught on the worker thread. Logging and the error handler
                    // are posted to the WPF dispatcher so that any UI the handler shows runs on
                    // the UI thread. BeginInvoke queues the work and does not wait for it.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Logger.LogException(ex);
                        errorHandler("Failed to load Timetable Development data.", ex.ToString(), callback);
                    }));
                }
            });
            // This runs whether or not parsing failed, because the catch inside the task swallows
            // the exception. It can fire before the queued error handler has run.
            OnFileOpening?.Invoke(false);
        }
        #endregion

        #region Liss Import

        /// <summary>
        /// Maps each entry of the "Teachers" array to one import item, in array order.
        /// PreferredName and FirstName both come from "FirstName", and DisplayName and Gender are
        /// left empty. Every item starts with status DELETED. A document with no "Teachers" key
        /// gives an empty list.
        /// </summary>
        public List<LissTeacherImportItem> BuildLissTeacherImportItemsList()
        {
            if (TimetableData["Teachers"] == null)
            {
                return new List<LissTeacherImportItem>();
            }
            return TimetableData["Teachers"].Select(dataItem => new LissTeacherImportItem
            {
                TeacherId = dataItem["TeacherID"].Value<string>(),
                TeacherCode = dataItem["Code"].Value<string>(),
                PreferredName = dataItem["FirstName"].Value<string>(),
                Surname = dataItem["LastName"].Value<string>(),
                FirstName = dataItem["FirstName"].Value<string>(),
                DisplayName = "",
                Gender = "",
                Type = ListItemStatus.DELETED,
            }).ToList();
        }

        /// <summary>
        /// Maps each "Rooms" entry one to one. The numeric "Seats" value is read as a string into
        /// Capacity, and every item starts with status DELETED. A missing "Rooms" key gives an
        /// empty list.
        /// </summary>
        public List<LissRoomImportItem> BuildLissRoomImportItemsList()
        {
            if (TimetableData["Rooms"] == null)
            {
                return new List<LissRoomImportItem>();
            }
            return TimetableData["Rooms"].Select(dataItem => new LissRoomImportItem()
            {
                RoomId = dataItem["RoomID"].Value<string>(),
                RoomCode = dataItem["Code"].Value<string>(),
                RoomName = dataItem["Name"].Value<string>(),
                Capacity = dataItem["Seats"].Value<string>(),
                Type = ListItemStatus.DELETED,
            }).ToList();
        }

        /// <summary>
        /// Builds class items from "ClassNames" and appends items from "YardDutyAreas". Start and
        /// end dates are clamped so neither falls before today. If the saved XML file exists,
        /// classes whose code appears there take their dates and campus from it instead.
        /// </summary>
        public List<LissClassImportItem> BuildClassImportItemsList()
        {
            // A missing array is replaced by an empty list, so the queries below run over nothing
            // instead of throwing.
            List<JToken> classNames = TimetableData["ClassNames"]?.ToList() ?? new List<JToken>();
            List<JToken> _rooms = TimetableData["Rooms"]?.ToList() ?? new List<JToken>();

            // Each class is paired with the first room whose RoomID matches. A missing RoomID on
            // either side compares as "", so a class without one pairs with the first room that
            // also lacks one. The class code is SubjectCode, a space, then Suffix. Codes are
            // de-duplicated, and the first class with each code wins. For example, "MAT" with
            // suffix "1" gives "MAT 1". Campus falls back to "1" when no room or SiteNo is found.
            var importedClassItems = classNames.Select(className => new { className, room = _rooms.FirstOrDefault(x => (x["RoomID"]?.Value<string>() ?? "") == (className["RoomID"]?.Value<string>() ?? "")) }).Select(a => new LissClassImportItem
            {
                ClassCode = a.className == null ? "" : a.className["SubjectCode"]?.Value<string>() + " " + a.className["Suffix"]?.Value<string>(),
                StartDate = StartDate >= DateTime.Now.Date ? StartDate : DateTime.Now.Date,
                EndDate = FinishDate >= DateTime.Now.Date ? FinishDate : DateTime.Now.Date,
                Campus = a.room?["SiteNo"]?.Value<string>() ?? "1"
            }).Where(x => x.ClassCode != string.Empty).GroupBy(x => x.ClassCode).Select(y => y.First()).ToList();

            // Yard duty area codes are de-duplicated only among themselves. If an area code equals
            // a class code, both items end up in the result. An area without "Site" gets an empty
            // campus instead of "1".
            List<JToken> _ydas = TimetableData["YardDutyAreas"]?.ToList() ?? new List<JToken>();

            importedClassItems.AddRange(_ydas.Select(yda => new LissClassImportItem()
            {
                ClassCode = yda["Code"]?.Value<string>() ?? "",
                StartDate = StartDate >= DateTime.Now.Date ? StartDate : DateTime.Now.Date,
                EndDate = FinishDate >= DateTime.Now.Date ? FinishDate : DateTime.Now.Date,
                Campus = yda["Site"]?.Value<string>() ?? ""
            }).Where(x => x.ClassCode != string.Empty).GroupBy(x => x.ClassCode).Select(y => y.First()).ToList());

            // Without the saved XML file, the clamped constructor dates and the JSON-derived
            // campuses stand as they are.
            if (!File.Exists(LISS_FILE_PATH))
            {
                return importedClassItems;
            }

            LissData lissData = new LissData();

            XmlSerializer serialiser = new XmlSerializer(typeof(LissData));
            using (StreamReader reader = new StreamReader(LISS_FILE_PATH))
            {
                StringReader xmlReader = new StringReader(reader.ReadToEnd());
                lissData = (LissData)serialiser.Deserialize(xmlReader);
            }

            // Matching is by exact ClassCode. Items with no saved entry keep the values set above.
            // Saved dates replace the clamped ones as they are, so a saved date in the past is not
            // moved to today.
            importedClassItems.ForEach(clss =>
            {
                LissClass lissClass = lissData.LissClasses.LissClass.FirstOrDefault(x => x.ClassCode == clss.ClassCode);

                if (lissClass == null)
                {
                    return;
                }

                clss.StartDate = DateTimeUtils.FromLissDateTime(lissClass.StartDate);
                clss.EndDate = DateTimeUtils.FromLissDateTime(lissClass.FinishDate);
                // A blank saved campus becomes "1", the same default used for classes without a
                // room.
                clss.Campus = string.IsNullOrEmpty(lissClass.Campus) ? "1" : lissClass.Campus;
            });

            return importedClassItems;
        }
        #endregion

        #region File Data Access

        /// <summary>
        /// Reads the whole file and replaces TimetableData only on success. A read or parse failure
        /// is logged and passed on to the caller, so OpenFileAsync reports it to its error handler.
        /// </summary>
        private void BuildFileData()
        {
            try
            {
                string json;
                using (StreamReader reader = new StreamReader(Path))
                {
                    json = reader.ReadToEnd();
                }
                TimetableData = JObject.Parse(json);
            }
            catch (Exception ex)
            {
                Logger.LogString("Unable to read SO V10 JSON File");
                Logger.LogException(ex);
                throw;
            }
        }

        //Liss Saves
        public void SaveLissTeacherDataToFile(List<LissTeacherImportItem> data)
        {
            // Applies two kinds of selected items, those with Edit set, to the "Teachers" array.
            // CHANGED items rename the existing teachers that have the same Code, and NEW items
            // are appended as fresh teacher objects. The whole tree is then passed to
            // SaveJsonData. Items of other statuses, or with Edit unset, are ignored.
            var toEdit = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();

            // Creating the array first lets the update loop and the cast to JArray below work on a
            // document that had no teachers.
            if (TimetableData["Teachers"] == null)
            {
                TimetableData["Teachers"] = new JArray();
            }
            // Every teacher is checked against every edit. If several edits share a code, they are
            // applied in list order, so the last one's names win. Only FirstName and LastName
            // change, and the rest of the teacher object is kept.
            foreach (var item in TimetableData["Teachers"])
            {
                foreach (var edit in toEdit)
                {
                    if (item["Code"].Value<string>() != edit.TeacherCode)
                    {
                        continue;
                    }
                    item["FirstName"] = edit.FirstName;
                    item["LastName"] = edit.Surname;
                }
            }

            JArray teachersArray = TimetableData["Teachers"] as JArray;

            // Each new teacher gets a fresh GUID in "B" format (braces around the hyphenated
            // digits) as its TeacherID. All other fields, including the empty Class, Room and Duty
            // arrays, are filled with fixed defaults. The ToList materialises the new tokens
            // before any is added to the array.
            foreach (var jobject in data.Where(x => x.Type == ListItemStatus.NEW && x.Edit).Select(y => JToken.FromObject(new
            {
                TeacherID = Guid.NewGuid().ToString("B"),
                Code = y.TeacherCode,
                FirstName = y.FirstName,
                LastName = y.Surname,
                Location1 = "",
                Location2 = "",
                StaffNo = 0,
                SiteNo = 0,
                ExternalRef = 0,
                Active = true,
                ColourOrder = 0,
                IsAProfile = false,
                Notes = "",
                Address1 = "",
                Address2 = "",
                Email = "",
                Class = new JArray(),
                Room = new JArray(),
                Duty = new JArray()
            })).ToList())
            {
                teachersArray.Add(jobject);
            }

            SaveJsonData(TimetableData);
        }

        public void DeleteLissTeacherDataFromFile(List<LissTeacherImportItem> data)
        {
            // Removes teachers whose TeacherID matches a DELETED item with Edit set, then saves
            // the whole tree. The filter calls Where on TimetableData["Teachers"], so a document
            // without that key throws ArgumentNullException.
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.TeacherId).ToList();

            TimetableData["Teachers"] = new JArray(TimetableData["Teachers"].Where(x => !deletable.Contains(x["TeacherID"].Value<string>())));

            SaveJsonData(TimetableData);
        }

        public void SaveLissRoomDataToFile(List<LissRoomImportItem> data)
        {
            // Works like the teacher save, keyed on room Code. A changed room gets the new Name
            // and a Seats value parsed from Capacity, and its SiteNo is reset to 1. New rooms are
            // appended with a fresh braced GUID and SiteNo 1.
            var toEdit = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();

            if (TimetableData["Rooms"] == null)
            {
                TimetableData["Rooms"] = new JArray();
            }
            foreach (var item in TimetableData["Rooms"])
            {
                foreach (var edit in toEdit)
                {
                    if (item["Code"].Value<string>() != edit.RoomCode)
                    {
                        continue;
                    }
                    var existingRoomName = item["Name"].Value<string>();
                    item["Name"] = edit.RoomName;
                    // Capacity must parse as an int. A value such as "" or "20 seats" throws a
                    // FormatException. Any rooms already updated earlier in the loop then stay
                    // changed in memory, but SaveJsonData is never reached.
                    item["Seats"] = int.Parse(edit.Capacity);
                    item["SiteNo"] = 1;
                }
            }

            JArray roomsArray = TimetableData["Rooms"] as JArray;

            // The same parse applies to new rooms. It runs inside ToList, so a bad capacity stops
            // the save before any new room is added.
            foreach (var jobject in data.Where(x => x.Type == ListItemStatus.NEW && x.Edit).Select(y => JToken.FromObject(new
            {
                RoomID = Guid.NewGuid().ToString("B"),
                Code = y.RoomCode,
                Name = y.RoomName,
                Seats = int.Parse(y.Capacity),
                Location1 = "",
                SiteNo = 1
            })).ToList())
            {
                roomsArray.Add(jobject);
            }

            SaveJsonData(TimetableData);
        }

        public void DeleteLissRoomDataFromFile(List<LissRoomImportItem> data)
        {
            // Removes rooms whose RoomID matches a DELETED item with Edit set. Like the teacher
            // delete, it needs the "Rooms" key to exist.
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.RoomId).ToList();

            TimetableData["Rooms"] = new JArray(TimetableData["Rooms"].Where(x => !deletable.Contains(x["RoomID"].Value<string>())));

            SaveJsonData(TimetableData);
        }

        /// <summary>
        /// Converts every item, whatever its status, to a saved class entry. It then merges these
        /// into the XML file, where an incoming entry replaces any stored entry with the same
        /// ClassCode and other stored entries are kept.
        /// </summary>
        public void SaveLissClassData(List<LissClassImportItem> data)
        {
            // This query is lazy. It runs again inside every All check below and once more for
            // AddRange, building new LissClass objects each time.
            IEnumerable<LissClass> lissClasses = data.Select(x => new LissClass
            {
                ClassCode = x.ClassCode,
                StartDate = DateTimeUtils.ToLissDateTime(x.StartDate),
                FinishDate = DateTimeUtils.ToLissDateTime(x.EndDate),
                Campus = x.Campus
            });

            LissData lissData = new LissData();
            XmlSerializer serialiser = new XmlSerializer(typeof(LissData));

            // When the file exists, its full contents are deserialised so that entries not in this
            // batch survive the rewrite. Otherwise an empty class list is created so the merge
            // below has something to filter.
            if (File.Exists(LISS_FILE_PATH))
            {
                using (StreamReader reader = new StreamReader(LISS_FILE_PATH))
                {
                    StringReader xmlReader = new StringReader(reader.ReadToEnd());
                    lissData = (LissData)serialiser.Deserialize(xmlReader);
                }
            }
            else
            {
                lissData.LissClasses = new LissClasses { LissClass = new List<LissClass>() };
            }

            // Stored entries are kept only when no incoming entry shares their code, and the
            // incoming ones are appended after them. For example, stored A, B with incoming B, C
            // gives A, the new B, then C.
            lissData.LissClasses.LissClass = lissData.LissClasses.LissClass.Where(x => lissClasses.All(y => y.ClassCode != x.ClassCode)).ToList();
            lissData.LissClasses.LissClass.AddRange(lissClasses);

            serialiser = new XmlSerializer(typeof(LissData));

            // The XML is serialised into an in-memory Utf8StringWriter, and the resulting string
            // replaces the file's whole contents.
            using (Utf8StringWriter textWriter = new Utf8StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(textWriter))
                {
                    serialiser.Serialize(xmlWriter, lissData);
                    File.WriteAllText(LISS_FILE_PATH, textWriter.ToString());
                }
            }
        }
        #endregion

        /// <summary>
        /// Counts every element of each student's "StudentLessons" array, across all students.
        /// Students without that key add 0, and a document with no "Students" gives "0".
        /// </summary>
        public string StudentClassTotal
        {
            get
            {
                int total = 0;
                if (TimetableData["Students"] != null)
                {
                    foreach (var student in TimetableData["Students"])
                    {
                        total += student["StudentLessons"]?.Value<JArray>().Count() ?? 0;
                    }
                }
                return total.ToString();
            }
        }

        /// <summary>
        /// This count and the ones that follow report the length of one top-level array as a
        /// string, and a missing key gives "0".
        /// </summary>
        public string RoomTotal
        {
            get
            {
                int total = TimetableData["Rooms"]?.Count() ?? 0;
                return total.ToString();
            }
        }

        public string StudentTotal
        {
            get
            {
                int total = TimetableData["Students"]?.Count() ?? 0;
                return total.ToString();
            }
        }

        /// <summary>
        /// Average lessons per student, to two decimals. It re-parses the StudentClassTotal string.
        /// For example, 1200 lessons over 300 students gives "4.00". A zero on either side gives
        /// "0.00", so division by zero cannot happen.
        /// </summary>
        public string ClassAvg
        {
            get
            {
                int studentClassTotal = int.Parse(StudentClassTotal);
                int studentTotal = TimetableData["Students"]?.Count() ?? 0;

                if (studentClassTotal == 0 || studentTotal == 0)
                {
                    return "0.00";
                }
                // The "F2" format uses the current culture, so the decimal separator can be a
                // comma instead of a point.
                return ((decimal)studentClassTotal / studentTotal).ToString("F2");
            }
        }

        public string ClassTotal
        {
            get
            {
                int total = TimetableData["ClassNames"]?.Count() ?? 0;
                return total.ToString();
            }
        }

        public string TimetableClassTotal
        {
            get
            {
                int total = TimetableData["Timetable"]?.Count() ?? 0;
                return total.ToString();
            }
        }

        public string DayTotal
        {
            get
            {
                int total = TimetableData["Days"]?.Count() ?? 0;
                return total.ToString();
            }
        }

        /// <summary>
        /// Periods per day, for example 30 periods over 5 days gives "6.00". It returns "0.00" when
        /// either count is zero.
        /// </summary>
        public string PeriodAverage
        {
            get
            {
                int daysTotal = TimetableData["Days"]?.Count() ?? 0;
                int periodsTotal = TimetableData["Periods"]?.Count() ?? 0;

                if (daysTotal == 0 || periodsTotal == 0)
                {
                    return "0.00";
                }
                return ((decimal)periodsTotal / daysTotal).ToString("F2");
            }
        }

        /// <summary>
        /// Despite the local variable names, the numerator is the "Timetable" entry count and the
        /// denominator is the "Periods" count. For example, 600 entries over 30 periods gives
        /// "20.00".
        /// </summary>
        public string ClassPeriodAverage 
        {
            get
            {
                int daysTotal = TimetableData["Timetable"]?.Value<JArray>().Count() ?? 0;
                int periodsTotal = TimetableData["Periods"]?.Value<JArray>().Count() ?? 0;

                if (daysTotal == 0 || periodsTotal == 0)
                {
                    return "0.00";
                }
                return ((decimal)daysTotal / periodsTotal).ToString("F2");
            }
        }

        #region Validation

        /// <summary>
        /// Flags periods whose parsed finish time is not after their start time and names each one
        /// as dayCode:periodCode. Any exception, such as a missing field or a time string that
        /// TimeSpanFromTimeStr cannot parse, is logged. In that case the generic errorText is
        /// returned instead of a list of names.
        /// </summary>
        public List<string> ValidatePeriodTimes()
        {
            string errorText = "One or more periods in this timetable file have invalid start or end times. Class information can not be sent using periods that have either no start or end time, or a start time equal or greater than the end time";

            var returnItems = new List<string>();

            try
            {
                // The inner join drops periods whose DayID matches no day, so those periods are
                // never checked. A missing "Periods" or "Days" array makes Join throw, and the
                // catch turns that into the generic message.
                var invalidTimes = TimetableData["Periods"]
                    .Join(TimetableData["Days"], prd => prd["DayID"].Value<string>(), day => day["DayID"].Value<string>(), (prd, day) => new
                    {
                        prd,
                        day
                    })
                    .ToList()
                    .Select(prd => new
                    {
                        dayCode = prd.day["Code"].Value<string>(),
                        periodCode = prd.prd["Code"].Value<string>(),
                        startTime = TimeSpanFromTimeStr(prd.prd["StartTime"].Value<string>()),
                        endTime = TimeSpanFromTimeStr(prd.prd["FinishTime"].Value<string>())
                    })
                    .Where(prd => prd.endTime.Ticks <= prd.startTime.Ticks)
                    .Select(x => x.dayCode + ":" + x.periodCode)
                    .ToArray();

                // The message lists at most five day:period pairs. The "others" count is the rest,
                // so 7 invalid periods show five names and "and 2 others".
                var errorMessage = string.Join(", ", invalidTimes.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The period(s) " + errorMessage + (invalidTimes.Count() > 5 ? string.Format(" and {0} others", invalidTimes.Count() - 5) : string.Empty) + " have invalid start or end times. Class information can not be sent using periods that have either no start or end time, or a start time equal or greater than the end time.");
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                returnItems.Add(errorText);

            }

            return returnItems;
        }

        /// <summary>
        /// Flags classes whose SubjectCode is shorter than 3 or longer than 20 characters, or whose
        /// SubjectCode plus Suffix contains anything but ASCII letters and digits. The message
        /// lists their Code values.
        /// </summary>
        public List<string> ValidateSubjectCodeLength()
        {

            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {

                // The * quantifier lets an empty string match, so an empty suffix passes the
                // character check.
                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                var invalidTimes = string.Join(", ", TimetableData["ClassNames"].Where(x => x["SubjectCode"].Value<string>().Length < 3 || x["SubjectCode"].Value<string>().Length > 20 || !alphaNumericRegEx.IsMatch(x["SubjectCode"].Value<string>() + x["Suffix"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidTimes))
                {
                    returnItems.Add("The class(es) " + invalidTimes + " have a subject code that is either too short, too long or contains invalid characters. Subject codes must be between 3 and 20 characters long and only contain alphanumeric codes. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Flags subject names shorter than 5 or longer than 50 characters. It lists the names
        /// themselves, not the class codes.
        /// </summary>
        public List<string> ValidateSubjectNameLength()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                var invalidTimes = string.Join(", ", TimetableData["ClassNames"].Where(x => x["SubjectName"].Value<string>().Length < 5 || x["SubjectName"].Value<string>().Length > 50).Select(x => x["SubjectName"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidTimes))
                {
                    returnItems.Add("The class(es) " + invalidTimes + " have a subject name that is either too short, too long or contains invalid characters. Subject names must be between 3 and 20 characters long and only contain alphanumeric codes. Adjust in Timetable Development Module [7C] Class Names​.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Groups classes by SubjectName and reports every member of each group with more than one
        /// member. For example, two classes named "English" with codes 7E1 and 7E2 give
        /// "7E1:English, 7E2:English".
        /// </summary>
        public List<string> ValidateSubjectNameDuplicates()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                var invalidTimes = string.Join(", ", TimetableData["ClassNames"].GroupBy(x => x["SubjectName"].Value<string>()).Where(y => y.Count() > 1).SelectMany(x => x.Select(z => z["Code"].Value<string>() + ":" + x.Key)).ToArray());

                if (!string.IsNullOrEmpty(invalidTimes))
                {
                    returnItems.Add("The classes(es) " + invalidTimes + " have a subject names that are used more than once. Subject names of classes cannot be duplicated. Adjust in Timetable Development Module [7C] Class Names​.");
                }
            }

            return returnItems;
        }

        public List<string> ValidateSubjectCodes()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {

                // \w also accepts underscores and non-ASCII letters and digits, so a code like
                // "MAT_1" passes here but fails the ASCII-only check in ValidateSubjectCodeLength.
                Regex alphaNumericRegEx = new Regex(@"^[\w]*$");

                var invalidTimes = string.Join(", ", TimetableData["ClassNames"].Where(x => !alphaNumericRegEx.IsMatch(x["SubjectCode"].Value<string>()) || !alphaNumericRegEx.IsMatch(x["Suffix"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidTimes))
                {
                    returnItems.Add("The class(es) " + invalidTimes + " have a subject code that contains invalid characters. Subject codes must only contain alphanumeric codes. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Finds pairs in which one class's SubjectCode plus its non-empty Suffix equals another
        /// class's SubjectCode. For example, "MAT" with suffix "1" beside a class whose SubjectCode
        /// is "MAT1" reports "A and B", using their Code values.
        /// </summary>
        public List<string> ValidateSubjectCodeAndClassCodeLength()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {

                // The string key is converted to a JValue so that it compares against the
                // SubjectCode tokens. JValue equality compares values, so identical text matches.
                var invalidTimes = string.Join(", ", TimetableData["ClassNames"].Where(x => x["Suffix"].Value<string>() != string.Empty).Join(TimetableData["ClassNames"], a => (JToken)(a["SubjectCode"].Value<string>() + a["Suffix"].Value<string>()), b => b["SubjectCode"], (a, b) => a["Code"].Value<string>() + " and " + b["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidTimes))
                {
                    returnItems.Add("The class(es) " + invalidTimes + " have a subject code and a class code that are equal. You need to make sure all class codes and subject codes are different. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Codes may contain only ASCII letters and digits, and an empty code passes. The offending
        /// codes are listed in array order.
        /// </summary>
        public List<string> ValidateTeacherCodes()
        {
            var returnItems = new List<string>();

            if (TimetableData["Teachers"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                var invalidTeachers = string.Join(", ", TimetableData["Teachers"].Where(x => !alphaNumericRegEx.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidTeachers))
                {
                    returnItems.Add("The teacher(s) " + invalidTeachers + " have a code that contains invalid characters. Teacher codes must only contain alphanumeric codes. Adjust in Timetable Development Module [4A] Teacher Names.");
                }
            }

            return returnItems;
        }

        public List<string> ValidateRoomCodes()
        {
            var returnItems = new List<string>();

            if (TimetableData["Rooms"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                var invalidRooms = string.Join(", ", TimetableData["Rooms"].Where(x => !alphaNumericRegEx.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidRooms))
                {
                    returnItems.Add("The room(s) " + invalidRooms + " have a code that contains invalid characters. Room codes must only contain alphanumeric codes.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// This rule differs from the teacher and room code checks in one way: hyphens are allowed
        /// as well as letters and digits.
        /// </summary>
        public List<string> ValidateStudentCodes()
        {
            var returnItems = new List<string>();

            if (TimetableData["Students"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9-]*$");

                var invalidStudents = string.Join(", ", TimetableData["Students"].Where(x => !alphaNumericRegEx.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidStudents))
                {
                    returnItems.Add("The student(s) " + invalidStudents + " have a code that contains invalid characters. Student codes must only contain alphanumeric codes. Adjust in Student Options Module [2A] Student Names");
                }
            }

            return returnItems;
        }

        public List<string> ValidatePeriodCodes()
        {
            var returnItems = new List<string>();

            if (TimetableData["Periods"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                var invalidPeriods = string.Join(", ", TimetableData["Periods"].Where(x => !alphaNumericRegEx.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidPeriods))
                {
                    returnItems.Add("The periods(s) " + invalidPeriods + " have a code that contains invalid characters. Period codes must only contain alphanumeric codes.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Checks "YardDutySessions", which is a different array from the "YardDutyAreas" used by
        /// BuildClassImportItemsList.
        /// </summary>
        public List<string> ValidateYardDutyCodes()
        {

            var returnItems = new List<string>();

            if (TimetableData["YardDutySessions"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                var invalidYardDuties = string.Join(", ", TimetableData["YardDutySessions"].Where(x => !alphaNumericRegEx.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>()).ToArray());

                if (!string.IsNullOrEmpty(invalidYardDuties))
                {
                    returnItems.Add("The Yard Duty Session(s) " + invalidYardDuties + " have a code that contains invalid characters. Yard duty session codes must only contain alphanumeric codes.");
                }
            }

            return returnItems;
        }

        //==============Compass Validation=================

        public List<string> ValidatePeriodTimes_Compass()
        {
            // A simpler form of ValidatePeriodTimes. It skips the join with "Days" and names no
            // periods. If any period ends at or before its start, or any time fails to parse, it
            // returns only this generic message.
            string errorText = "One or more periods in this timetable file have invalid start or end times. Class information can not be sent using periods that have either no start or end time, or a start time equal or greater than the end time";

            var returnItems = new List<string>();

            try
            {
                // ToList forces every time string to be parsed inside the try, so parse failures
                // are caught here and do not surface later.
                var invalidTimes = TimetableData["Periods"]
                    .Select(prd => new
                    {
                        startTime = TimeSpanFromTimeStr(prd["StartTime"].Value<string>()),
                        endTime = TimeSpanFromTimeStr(prd["FinishTime"].Value<string>())
                    })
                    .ToList()
                    .Where(prd => prd.endTime.Ticks <= prd.startTime.Ticks);

                if (invalidTimes.Any())
                {
                    returnItems.Add(errorText);
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
                returnItems.Add(errorText);
            }

            return returnItems;
        }

        /// <summary>
        /// Like the character part of ValidateSubjectCodeLength. Offenders are shown as "Code
        /// (SubjectName)", and only the first five are named.
        /// </summary>
        public List<string> ValidateSubjectCodeCharacters_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                // The query is lazy. Take and the two Count calls each run it again over
                // ClassNames, which costs time but gives the same result.
                var invalidRecords = TimetableData["ClassNames"].Where(x => !alphaNumericRegEx.IsMatch(x["SubjectCode"].Value<string>() + x["Suffix"].Value<string>())).Select(x => x["Code"].Value<string>() + " (" + x["SubjectName"].Value<string>() + ")");

                var errorMessage = string.Join(", ", invalidRecords.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidRecords.Count() > 5 ? string.Format(" and {0} others", invalidRecords.Count() - 5) : string.Empty) + " have a subject code that contains invalid characters. Subject codes must only contain letter and number characters. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Flags classes whose Suffix is exactly empty. A whitespace suffix is not flagged.
        /// </summary>
        public List<string> ValidateClassCodeSuffix_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                var invalidRecords = TimetableData["ClassNames"].Where(x => x["Suffix"].Value<string>() == string.Empty).Select(x => x["Code"].Value<string>());

                var errorMessage = string.Join(", ", invalidRecords.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidRecords.Count() > 5 ? string.Format(" and {0} others", invalidRecords.Count() - 5) : string.Empty) + " do not have a suffix value. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Length-only check of SubjectCode, from 3 to 20. Offenders are shown as "Code
        /// (SubjectCode)".
        /// </summary>
        public List<string> ValidateSubjectCodeLength_Compass()
        {

            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                var invalidRecords = TimetableData["ClassNames"].Where(x => x["SubjectCode"].Value<string>().Length < 3 || x["SubjectCode"].Value<string>().Length > 20).Select(x => x["Code"].Value<string>() + " (" + x["SubjectCode"].Value<string>() + ")");

                var errorMessage = string.Join(", ", invalidRecords.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidRecords.Count() > 5 ? string.Format(" and {0} others", invalidRecords.Count() - 5) : string.Empty) + " have a subject code that is either too short, too long. Subject codes must be between 3 and 20 characters long. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Subject names must be 5 to 50 characters long. Unlike ValidateSubjectNameLength, this
        /// lists the class code with the name.
        /// </summary>
        public List<string> ValidateSubjectNameLength_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                var invalidRecords = TimetableData["ClassNames"].Where(x => x["SubjectName"].Value<string>().Length < 5 || x["SubjectName"].Value<string>().Length > 50).Select(x => x["Code"].Value<string>() + " (" + x["SubjectName"].Value<string>() + ")");

                var errorMessage = string.Join(", ", invalidRecords.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidRecords.Count() > 5 ? string.Format(" and {0} others", invalidRecords.Count() - 5) : string.Empty) + " have a subject name that is either too short, too long. Subject names must be between 5 and 50 characters long. Adjust in Timetable Development Module [7C] Class Names​.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Splits only on single spaces. "English" is flagged and "English 7" passes. A name split
        /// by a tab still counts as one word.
        /// </summary>
        public List<string> ValidateSubjectNameWordCount_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                var invalidRecords = TimetableData["ClassNames"].Where(x => x["SubjectName"].Value<string>().Split(' ').Length == 1).Select(x => x["Code"].Value<string>() + " (" + x["SubjectName"].Value<string>() + ")");

                var errorMessage = string.Join(", ", invalidRecords.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidRecords.Count() > 5 ? string.Format(" and {0} others", invalidRecords.Count() - 5) : string.Empty) + " have a subject name that contains only one word. Adjust in Timetable Development Module [7C] Class Names​.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Unlike ValidateSubjectNameDuplicates, a shared name is allowed when all sharers have the
        /// same SubjectCode. For example, "Maths A" used by two MAT classes passes, but "Maths A"
        /// used by MAT and MTH is flagged, and every class in the flagged group is listed.
        /// </summary>
        public List<string> ValidateSubjectNameDuplication_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                // The GroupBy(x => x) followed by FirstOrDefault counts the distinct SubjectCodes
                // within each name group.
                var invalidTimes = TimetableData["ClassNames"].GroupBy(x => x["SubjectName"].Value<string>()).Where(y => y.Select(x => x["SubjectCode"].Value<string>()).GroupBy(x => x).Select(x => x.FirstOrDefault()).Count() > 1).SelectMany(x => x.Select(z => z["Code"].Value<string>() + " (" + x.Key + ")"));

                var errorMessage = string.Join(", ", invalidTimes.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidTimes.Count() > 5 ? string.Format(" and {0} others", invalidTimes.Count() - 5) : string.Empty) + " have a subject name that is duplicated with another class with a different subject code. All subject names must be unique to a subject code. Adjust in Timetable Development Module [7C] Class Names​.");
                }
            }

            return returnItems;
        }

        public List<string> ValidateSubjectNameRequiredCharacters_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["ClassNames"] != null)
            {
                // The regexes are unanchored and the \w* around each class matches nothing extra.
                // In effect they test for an ASCII letter, a digit and a whitespace character.
                // "Maths 7" passes, while "Maths Methods" fails because it has no digit.
                Regex letterRegex = new Regex(@"\w*[A-Za-z]\w*");
                Regex numRegex = new Regex(@"\w*[0-9]\w*");
                Regex spaceRegex = new Regex(@"\w*[\s]\w*");

                var invalidTimes = TimetableData["ClassNames"].Where(x => !letterRegex.IsMatch(x["SubjectName"].Value<string>()) || !numRegex.IsMatch(x["SubjectName"].Value<string>()) || !spaceRegex.IsMatch(x["SubjectName"].Value<string>())).Select(x => x["Code"].Value<string>() + " (" + x["SubjectName"].Value<string>() + ")");

                var errorMessage = string.Join(", ", invalidTimes.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The class(es) " + errorMessage + (invalidTimes.Count() > 5 ? string.Format(" and {0} others", invalidTimes.Count() - 5) : string.Empty) + " have a subject name that is missing either a letter, number or space. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return returnItems;
        }

        public List<string> ValidatePeriodCodeDuplication_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["Periods"] != null)
            {
                // Groups periods by Code and names each duplicated code once, using the Name of
                // the first period in the group, not every period involved.
                var invalidTimes = TimetableData["Periods"].GroupBy(x => x["Code"].Value<string>()).Where(y => y.Count() > 1).Select(x => x.First()["Name"].Value<string>());

                var errorMessage = string.Join(", ", invalidTimes.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The periods(s) " + errorMessage + (invalidTimes.Count() > 5 ? string.Format(" and {0} others", invalidTimes.Count() - 5) : string.Empty) + " have duplicated codes. All periods must have unique codes. Adjust in Timetable Development Module [1C] Period Details​.");
                }
            }

            return returnItems;
        }

        public List<string> ValidatePeriodCode_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["Periods"] != null)
            {

                Regex alphaNumericRegEx = new Regex("^[a-zA-Z0-9]*$");

                var invalidTimes = TimetableData["Periods"].Where(x => !alphaNumericRegEx.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>());

                var errorMessage = string.Join(", ", invalidTimes.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The periods(s) " + errorMessage + (invalidTimes.Count() > 5 ? string.Format(" and {0} others", invalidTimes.Count() - 5) : string.Empty) + " contain invalid characters. All period codes must contain only letter and number characters. Adjust in Timetable Development Module [1C] Period Details​.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// The pattern is anchored only at the start. "P1" and "p12A" are flagged, while "PA1" and
        /// "1P" are not.
        /// </summary>
        public List<string> ValidatePeriodCodeFirstLetter_Compass()
        {
            var returnItems = new List<string>();

            if (TimetableData["Periods"] != null)
            {
                Regex invalidRegex = new Regex(@"^[pP][0-9]+");

                var invalidTimes = TimetableData["Periods"].Where(x => invalidRegex.IsMatch(x["Code"].Value<string>())).Select(x => x["Code"].Value<string>()).ToList();

                var errorMessage = string.Join(", ", invalidTimes.Take(5));

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    returnItems.Add("The periods(s) " + errorMessage + (invalidTimes.Count() > 5 ? string.Format(" and {0} others", invalidTimes.Count() - 5) : string.Empty) + " are invalid as they start with the letter 'P' and are followed by a number. Adjust in Timetable Development Module [1C] Period Details​.");
                }
            }

            return returnItems;
        }

        /// <summary>
        /// Parses clock strings by splitting on ':' and '.'. A trailing "PM", with or without a
        /// space, adds 12 to any hour other than "12". For example, "1:30:00 PM" gives 13:30:00.
        /// Both "12:15:00 PM" and "12:15:00 AM" give 12:15. A string with no ':' or '.' gives zero.
        /// </summary>
        private static TimeSpan TimeSpanFromTimeStr(string timeString)
        {
            var split = timeString.Split(':', '.');
            if (split.Length == 3)
            {
                // The third part must hold at least four characters, so a 24-hour string like
                // "13:30:00" throws ArgumentOutOfRangeException. Testing index 3 then index 2
                // accepts both "00 PM" and "00PM".
                if ((split[2].Substring(3, 1).ToUpper() == "P" || split[2].Substring(2, 1).ToUpper() == "P") && split[0] != "12")
                {
                    return new TimeSpan(12 + int.Parse(split[0]), int.Parse(split[1]), int.Parse(split[2].Substring(0, 2)));
                }
                else
                {
                    return new TimeSpan(int.Parse(split[0]), int.Parse(split[1]), int.Parse(split[2].Substring(0, 2)));
                }
            }

            // Hours and minutes only. "9:30 AM" gives 9:30, while "9.30" throws because "30" is
            // too short for the PM check.
            if (split.Length == 2)
            {
                if ((split[1].Substring(3, 1).ToUpper() == "P" || split[1].Substring(2, 1).ToUpper() == "P") && split[0] != "12")
                {
                    return new TimeSpan(12 + int.Parse(split[0]), int.Parse(split[1].Substring(0, 2).Trim()), 0);
                }
                else
                {
                    return new TimeSpan(int.Parse(split[0]), int.Parse(split[1].Substring(0, 2).Trim()), 0);
                }
            }

            // Any other number of parts, including a blank string, gives zero. A period with two
            // such times therefore has finish equal to start and is flagged invalid.
            return new TimeSpan(0, 0, 0);
        }
        #endregion
    }
}
