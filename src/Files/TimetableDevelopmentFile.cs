/*
 * Wraps one timetable development XML file: it loads the file into TimetableData by XML
 * deserialisation, exposes summary counts as display strings, and turns teachers, rooms and
 * classes into import-item lists of two kinds (Liss and Tds). The Save and Delete methods take
 * those lists back, apply only the items flagged Edit according to their NEW, CHANGED or DELETED
 * status, and persist the whole TimetableData through SaveData. Class dates and campuses are also
 * kept in a separate LissData.xml, which BuildClassImportItemsList reads and SaveLissClassData
 * rewrites. Each Validate method scans one part of the loaded data and returns a list holding at
 * most one message. OpenFile or OpenFileAsync must run first, because the Save, Delete and
 * Validate methods dereference TimetableData without a null check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ImportTypes.Tds;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.LISS;
using LISSDataManager1V0.XMLSerialisation.TD;
using Application = System.Windows.Application;

namespace LISSDataManager1V0.Files
{
    /// <summary>
    /// Loaded state lives in TimetableData and is shared by every builder, saver and validator
    /// below, so a save writes back whatever earlier calls have changed in memory.
    /// </summary>
    public class TimetableDevelopmentFile : CALLANIXFile
    {
        /// <summary>
        /// Points to LissData.xml in a "Timetable Data" folder under the user's Personal
        /// (Documents) folder. BuildClassImportItemsList only reads this file and SaveLissClassData
        /// is the only writer. It is separate from Path, the timetable file itself.
        /// </summary>
        private string LISS_FILE_PATH = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Timetable Data\\LissData.xml";

        /// <summary>
        /// Set only by BuildFileData and null until that runs, which is why the count properties
        /// use null-conditional access throughout.
        /// </summary>
        public TimetableDevelopmentData TimetableData { get; private set; }

        /// <summary>
        /// Counts StudentLesson entries, so it gives "0" when the data, the container or the list
        /// is missing rather than throwing.
        /// </summary>
        public string StudentClassTotal => TimetableData?.StudentLessons?.StudentLesson?.Count.ToString() ?? "0";

        public string RoomTotal => TimetableData?.Rooms?.Room?.Count.ToString() ?? "0";

        public string StudentTotal => TimetableData?.Students?.Student?.Count.ToString() ?? "0";

        /// <summary>
        /// Average lessons per student to two decimals. For example, 450 lessons over 150 students
        /// gives "3.00". If either list is missing or there are no students, it returns the literal
        /// "0.0", which has one decimal place where computed values have two.
        /// </summary>
        public string ClassAvg => (TimetableData?.StudentLessons?.StudentLesson?.Count is int lessons && TimetableData?.Students?.Student?.Count is int students && students != 0 ? ((decimal)lessons/students).ToString("F2") : "0.0");

        public string ClassTotal => TimetableData?.Classes?.Class?.Count.ToString() ?? "0";

        public string TimetableClassTotal => TimetableData?.Timetables?.Timetable?.Count.ToString() ?? "0";

        public string DayTotal => TimetableData?.Days?.Day?.Count.ToString() ?? "0";

        /// <summary>
        /// Periods per day: 30 periods over 5 days gives "6.00". Zero days or a missing list falls
        /// back to "0.0" instead of dividing by zero.
        /// </summary>
        public string PeriodAverage => (TimetableData?.Days?.Day?.Count is int d && TimetableData?.Periods?.Period?.Count is int p && d != 0 ? ((decimal)p/d).ToString("F2") : "0.0");

        /// <summary>
        /// Timetable entries per period: 600 entries over 30 periods gives "20.00". Zero periods
        /// returns "0.0".
        /// </summary>
        public string ClassPeriodAverage => (TimetableData?.Timetables?.Timetable?.Count is int c && TimetableData?.Periods?.Period?.Count is int p && p != 0 ? ((decimal)c/p).ToString("F2") : "0.0");

        /// <summary>
        /// The two dates are widened into a window used later for class start and end dates in
        /// BuildClassImportItemsList.
        /// </summary>
        public TimetableDevelopmentFile(string path, DateTime startDate, DateTime finishDate) : base(path)
        {
            Description = $"Timetable Development File - {Filename}";
            // Pushes the finish to the last second of its day, so a finish date at midnight
            // becomes 23:59:59 on that day and the whole day is included.
            FinishDate = finishDate + new TimeSpan(23, 59, 59);
            // Adds the current time of day to the start date rather than midnight.
            // BuildClassImportItemsList keeps this time when the start date is today or later.
            StartDate = startDate + DateTime.Now.TimeOfDay;
        }

        /// <summary>
        /// async void, so callers cannot await completion or see exceptions; failures come back
        /// only through errorHandler. On success callback is not invoked here; it is only handed to
        /// errorHandler on failure.
        /// </summary>
        public override async void OpenFileAsync(Action<string, string, Action> errorHandler, Action callback)
        {
            // Signals that loading has begun; the matching false call below runs after the
            // background work ends, whether it succeeded or failed.
            OnFileOpening?.Invoke(true);

            // Deserialisation runs on a thread-pool thread so a large file does not block the UI
            // thread.
            await Task.Run(() =>
            {
                try
                {
                    BuildFileData();
                }
                catch (Exception e)
                {
                    // The error handler is marshalled onto the WPF dispatcher because it may touch
                    // UI objects, which cannot be used from the background thread. BeginInvoke
                    // queues it without waiting, so OnFileOpening(false) may fire before the
                    // handler runs.
                    Application.Current.Dispatcher.BeginInvoke((Action) delegate
                    {
                        Logger.LogException(e, "");
                        errorHandler("Failed to load Timetable Development data.", e.ToString(), callback);
                    });
                }
            });

            OnFileOpening?.Invoke(false);
        }

        /// <summary>
        /// Synchronous counterpart of OpenFileAsync with no error handling, so deserialisation
        /// exceptions reach the caller.
        /// </summary>
        public override void OpenFile()
        {
            BuildFileData();
        }

        /// <summary>
        /// Replaces TimetableData with the contents of Path. When the file does not exist it
        /// returns early and leaves any previously loaded data untouched.
        /// </summary>
        public void BuildFileData()
        {
            if (!File.Exists(Path)) return;

            // TimetableData is reset before deserialising, so if Deserialize throws, the property
            // holds an empty object instead of the old data.
            TimetableData = new TimetableDevelopmentData();
            var xmlSerializer = new XmlSerializer(typeof(TimetableDevelopmentData));
            using (var reader = new StreamReader(Path))
            {
                // The whole file is read into memory, and the reader is closed before the data is
                // used.
                var stringReader = new StringReader(reader.ReadToEnd());
                TimetableData = (TimetableDevelopmentData) xmlSerializer.Deserialize(stringReader);
            }

            // Faculties is the only section given a default when the XML lacks it; every other
            // section can still be null after loading, which the members below guard against case
            // by case.
            if (TimetableData.Faculties == null) TimetableData.Faculties = new Faculties
            {
                Faculty = new List<Faculty>()
            };
        }

        /// <summary>
        /// Maps every teacher to a Liss import item whose status starts as DELETED. FirstName fills
        /// both PreferredName and FirstName, and DisplayName and Gender are left empty. Missing
        /// teacher data gives an empty list.
        /// </summary>
        public List<LissTeacherImportItem> BuildLissTeacherImportItemsList()
        {
            if (TimetableData?.Teachers?.Teacher == null) return new List<LissTeacherImportItem>();

            return TimetableData.Teachers.Teacher.Select(dataItem => new LissTeacherImportItem
            {
                TeacherId = dataItem.TeacherID,
                TeacherCode = dataItem.Code,
                PreferredName = dataItem.FirstName,
                Surname = dataItem.LastName,
                FirstName = dataItem.FirstName,
                DisplayName = "",
                Gender = "",
                Type = ListItemStatus.DELETED
            }).ToList();
        }

        /// <summary>
        /// Maps every room to a Liss import item with status DELETED. Seats is passed through as
        /// its stored string, with no numeric parsing.
        /// </summary>
        public List<LissRoomImportItem> BuildLissRoomImportItemsList()
        {
            if (TimetableData?.Rooms?.Room == null) return new List<LissRoomImportItem>();

            return TimetableData
                .Rooms.Room
                .Select(dataItem => new LissRoomImportItem
                {
                    RoomId = dataItem.RoomID,
                    RoomCode = dataItem.Code,
                    RoomName = dataItem.Name,
                    Capacity =  dataItem.Seats,
                    Type = ListItemStatus.DELETED
                })
                .ToList();
        }

        /// <summary>
        /// Builds one class item per distinct class code from the courses. Each course is joined to
        /// its class by ClassID and to its room by RoomID, both by linear search. Yard duty areas
        /// are then appended, and finally any dates and campus saved in LissData.xml override the
        /// computed ones.
        /// </summary>
        public List<LissClassImportItem> BuildClassImportItemsList()
        {
            // Only Courses itself is null-checked here; Courses.Course and Classes.Class are
            // dereferenced below on the assumption that they are present whenever their parents
            // are.
            if (TimetableData?.Courses == null) return new List<LissClassImportItem>();

            // ClassCode is SubjectCode and Suffix joined by a space, e.g. "MAT" and "7A" give "MAT
            // 7A". A course whose class is not found gets an empty code and is filtered out. Dates
            // in the past are raised to today's date at midnight. A start date of today or later
            // keeps the time added in the constructor. Campus is the room's SiteNo, or "1" when
            // the room or its SiteNo is missing. GroupBy followed by First keeps the first course
            // for each code, so later courses of the same class add nothing.
            var lissItemClasses = TimetableData.Courses.Course
                .Select(course => new {course, classRow = TimetableData?.Classes?.Class.FirstOrDefault(x => x.ClassID == course.ClassID)})
                .Select(courseClass => new {courseClass, room = TimetableData?.Rooms?.Room.FirstOrDefault(x => x.RoomID == courseClass.course.RoomID)})
                .Select(
                    row => new LissClassImportItem
                    {
                        ClassCode = (row.courseClass.classRow != null ? $"{row.courseClass.classRow?.SubjectCode} {row.courseClass.classRow?.Suffix}" : ""),
                        StartDate = (StartDate.Date < DateTime.Now.Date ? DateTime.Now.Date : StartDate),
                        EndDate = (FinishDate.Date < DateTime.Now.Date ? DateTime.Now.Date : FinishDate),
                        Campus = row.room?.SiteNo ?? "1"
                    })
                .Where(classItem => classItem.ClassCode != string.Empty)
                .GroupBy(x => x.ClassCode)
                .Select(y=>y.First())
                .ToList();

            // Yard duty areas become classes coded by their own Code, using the same date clamping
            // and a default campus of "1". Duplicates are removed only among the areas themselves,
            // so an area whose code equals a class code produces a second item with that code.
            if (TimetableData.YardDutyAreas != null)
                lissItemClasses.AddRange(TimetableData?.YardDutyAreas?.YardDutyArea
                    .Select(yda => new LissClassImportItem()
                    {
                        ClassCode = yda.Code,
                        StartDate = (StartDate.Date < DateTime.Now.Date ? DateTime.Now.Date : StartDate),
                        EndDate = (FinishDate.Date < DateTime.Now.Date ? DateTime.Now.Date : FinishDate),
                        Campus = yda?.Site ?? "1"
                    })
                    .Where(x => x.ClassCode != string.Empty)
                    .GroupBy(x => x.ClassCode)
                    .Select(y => y.First())
                    .ToList()
                );


            // Without a saved LissData.xml, the computed dates and campuses are returned
            // unchanged.
            if (!File.Exists(LISS_FILE_PATH))
            {
                return lissItemClasses;
            }

            var lissData = new LissData();
            var xmlSerializer = new XmlSerializer(typeof(LissData));
            using (var reader = new StreamReader(LISS_FILE_PATH))
            {
                var stringReader = new StringReader(reader.ReadToEnd());
                lissData = (LissData) xmlSerializer.Deserialize(stringReader);
            }

            // For each item, the first stored entry with the same ClassCode replaces the dates and
            // campus. An empty stored campus falls back to "1". Items with no stored entry keep
            // their computed values.
            lissItemClasses.ForEach(clss =>
            {
                var lissClass = lissData.LissClasses.LissClass.FirstOrDefault(x => x.ClassCode == clss.ClassCode);
                if (lissClass == null)
                {
                    return;
                }
                clss.StartDate = lissClass.StartDate.FromLissDateTime();
                clss.EndDate = lissClass.FinishDate.FromLissDateTime();
                clss.Campus = string.IsNullOrEmpty(lissClass.Campus) ? "1" : lissClass.Campus;
            });

            return lissItemClasses;
        }
        
        /// <summary>
        /// Maps teachers to Tds models, turning the stored numeric strings into ints and the
        /// consecutive-periods flag into a bool. Null strings default to "0" or "false". Any
        /// non-numeric value makes int.Parse throw, and the whole build fails. Every model starts
        /// with status DELETED.
        /// </summary>
        public List<TdsTeacherImportModel> BuildTdsTeacherImportItemsList()
        {
            if (TimetableData?.Teachers?.Teacher == null) return new List<TdsTeacherImportModel>();

            return TimetableData.Teachers.Teacher.Select(dataItem => new TdsTeacherImportModel
            {
                TeacherKey = dataItem.TeacherID,
                Code = dataItem.Code,
                FirstName = dataItem.FirstName ?? "",
                MiddleName = dataItem.MiddleName ?? "",
                LastName = dataItem.LastName ?? "",
                DaysUnavailable = int.Parse(dataItem.DaysUnavailable ?? "0"),
                PeriodsUnavailable = int.Parse(dataItem.PeriodsUnavailable ?? "0"),
                ProposedLoad = int.Parse(dataItem.ProposedLoad ?? "0"),
                ActualLoad = int.Parse(dataItem.ActualLoad ?? "0"),
                FinalLoad = int.Parse(dataItem.FinalLoad ?? "0"),
                ConsecutivePeriods = bool.Parse(dataItem.ConsecutivePeriods ?? "false"),
                Email = dataItem.Email ?? "",
                SpareField1 = dataItem.SpareField1 ?? "",
                SpareField2 = dataItem.SpareField2 ?? "",
                SpareField3 = dataItem.SpareField3 ?? "",
                Type = ListItemStatus.DELETED
            }).ToList();
        }

        /// <summary>
        /// Maps rooms to Tds models with status DELETED. A room without RoomID gets a fresh Guid in
        /// the default hyphenated form without braces, so its key changes on every call. Seats and
        /// SiteNo default to 0 when null, and non-numeric text throws.
        /// </summary>
        public List<TdsRoomImportModel> BuildTdsRoomImportItemsList()
        {
            if (TimetableData?.Rooms?.Room == null) return new List<TdsRoomImportModel>();

            return TimetableData
                .Rooms.Room
                .Select(dataItem => new TdsRoomImportModel
                {
                    RoomKey = dataItem.RoomID ?? Guid.NewGuid().ToString(),
                    Code = dataItem.Code ?? "",
                    Name = dataItem.Name ?? "",
                    Capacity = int.Parse(dataItem.Seats ?? "0"),
                    Site = int.Parse(dataItem.SiteNo ?? "0"),
                    Notes = dataItem.Notes,
                    Type = ListItemStatus.DELETED
                })
                .ToList();
        }

        /// <summary>
        /// Applies edited Liss teacher items: CHANGED items update names of teachers whose Code
        /// matches, and NEW items are appended. DELETED items are ignored here and handled by
        /// DeleteLissTeacherDataFromFile. Items with Edit false are skipped entirely.
        /// </summary>
        public void SaveLissTeacherDataToFile(List<LissTeacherImportItem> data)
        {
            // Creates the container and list if the file had no teachers, so the updates and
            // AddRange below cannot hit null.
            if (TimetableData.Teachers == null) TimetableData.Teachers = new Teachers();
            if (TimetableData.Teachers.Teacher == null) TimetableData.Teachers.Teacher = new List<Teacher>();

            var changes = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            // Matching is by Code alone. If two changed items share a code, the later one in the
            // list wins because both are applied in order.
            foreach (var t in TimetableData.Teachers.Teacher)
            {
                foreach (var lissTeacherImportItem in changes)
                {
                    if (t.Code != lissTeacherImportItem.TeacherCode) continue;
                    t.FirstName = lissTeacherImportItem.FirstName;
                    t.LastName = lissTeacherImportItem.Surname;
                }
            }

            // New teachers get a braced Guid as TeacherID and fixed defaults for every field the
            // Liss item lacks. No check is made for an existing teacher with the same code, so a
            // NEW item whose code is already present adds a duplicate.
            TimetableData.Teachers.Teacher.AddRange(
                data.Where(x => x.Type == ListItemStatus.NEW && x.Edit)
                    .Select(y => new Teacher
                    {
                        TeacherID = Guid.NewGuid().ToString("B"),
                        Code = y.TeacherCode,
                        FirstName = y.FirstName,
                        LastName = y.Surname,
                        MiddleName = "",
                        Salutation = "",
                        DaysUnavailable = "0",
                        PeriodsUnavailable = "0",
                        ProposedLoad = "0",
                        ActualLoad = "0",
                        FinalLoad = "0",
                        ConsecutivePeriods = "true",
                        MaxYardDutyLoad = "0",
                        PeriodsOff = "0",
                        Email = "",
                        SpareField1 = "",
                        SpareField2 = "",
                        SpareField3 = ""
                    }).ToList());

            // The whole TimetableData is saved, so any other unsaved in-memory changes are written
            // too.
            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Removes every teacher whose Code matches a DELETED item flagged Edit, then saves. Unlike
        /// the Save methods, it does not create a missing Teachers list, so the list must already
        /// exist.
        /// </summary>
        public void DeleteLissTeacherDataFromFile(List<LissTeacherImportItem> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.TeacherCode).ToList();

            TimetableData.Teachers.Teacher.RemoveAll(x => deletable.Contains(x.Code));

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Room counterpart of SaveLissTeacherDataToFile: CHANGED items overwrite Name and Seats of
        /// rooms with the same Code, and NEW items are appended with a braced Guid, empty Notes and
        /// SiteNo "1".
        /// </summary>
        public void SaveLissRoomDataToFile(List<LissRoomImportItem> data)
        {
            if (TimetableData.Rooms == null) TimetableData.Rooms = new Rooms();
            if (TimetableData.Rooms.Room == null) TimetableData.Rooms.Room = new List<Room>();

            var changes = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            foreach (var t in TimetableData.Rooms.Room)
            {
                foreach (var lissServerRoom in changes)
                {
                    if (t.Code != lissServerRoom.RoomCode) continue;
                    t.Name = lissServerRoom.RoomName;
                    // Capacity is copied as a string with no numeric check, so whatever text the
                    // item carries is stored in Seats.
                    t.Seats = lissServerRoom.Capacity;
                }
            }

            TimetableData.Rooms.Room.AddRange(
                data.Where(x => x.Type == ListItemStatus.NEW && x.Edit)
                    .Select(y => new Room
                    {
                        RoomID = Guid.NewGuid().ToString("B"),
                        Code = y.RoomCode,
                        Name = y.RoomName,
                        Seats = y.Capacity,
                        Notes = "",
                        SiteNo = "1"
                    }).ToList());

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Removes rooms whose Code matches a DELETED item flagged Edit and saves. Rooms.Room must
        /// already exist.
        /// </summary>
        public void DeleteLissRoomDataFromFile(List<LissRoomImportItem> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.RoomCode).ToList();

            TimetableData.Rooms.Room.RemoveAll(x => deletable.Contains(x.Code));

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Tds counterpart of the teacher save. Unlike the Liss version, a CHANGED item overwrites
        /// TeacherID with TeacherKey and every numeric and text field as well as the names.
        /// </summary>
        public void SaveTdsTeacherDataToFile(List<TdsTeacherImportModel> data)
        {
            if (TimetableData.Teachers == null) TimetableData.Teachers = new Teachers();
            if (TimetableData.Teachers.Teacher == null) TimetableData.Teachers.Teacher = new List<Teacher>();

            var changes = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            foreach (var t in TimetableData.Teachers.Teacher)
            {
                foreach (var tdsTeacherImportModel in changes)
                {
                    if (t.Code != tdsTeacherImportModel.Code) continue;
                    t.TeacherID = tdsTeacherImportModel.TeacherKey;
                    t.FirstName = tdsTeacherImportModel.FirstName;
                    t.MiddleName = tdsTeacherImportModel.MiddleName;
                    t.LastName = tdsTeacherImportModel.LastName;
                    // Nullable model values are written back as strings, and a null value becomes
                    // "0". ConsecutivePeriods below becomes "True" or "False" from bool.ToString,
                    // or "false" when null. bool.Parse in BuildTdsTeacherImportItemsList accepts
                    // either case.
                    t.DaysUnavailable = tdsTeacherImportModel.DaysUnavailable?.ToString() ?? "0";
                    t.PeriodsUnavailable = tdsTeacherImportModel.PeriodsUnavailable?.ToString() ?? "0";
                    t.ProposedLoad = tdsTeacherImportModel.ProposedLoad?.ToString() ?? "0";
                    t.ActualLoad = tdsTeacherImportModel.ActualLoad?.ToString() ?? "0";
                    t.FinalLoad = tdsTeacherImportModel.FinalLoad?.ToString() ?? "0";
                    t.ConsecutivePeriods = tdsTeacherImportModel.ConsecutivePeriods?.ToString() ?? "false";
                    t.PeriodsOff = tdsTeacherImportModel.PeriodsOff?.ToString() ?? "0";
                    t.Email = tdsTeacherImportModel.Email;
                    t.SpareField1 = tdsTeacherImportModel.SpareField1;
                    t.SpareField2 = tdsTeacherImportModel.SpareField2;
                    t.SpareField3 = tdsTeacherImportModel.SpareField3;
                }
            }

            // New teachers keep the key supplied by the model rather than receiving a new Guid.
            // PeriodsOff and MaxYardDutyLoad are fixed at "0" because the values from a NEW model
            // are not copied for them.
            TimetableData.Teachers.Teacher.AddRange(
                data.Where(x => x.Type == ListItemStatus.NEW && x.Edit)
                    .Select(y => new Teacher
                    {
                        TeacherID = y.TeacherKey,
                        Code = y.Code,
                        FirstName = y.FirstName,
                        MiddleName = y.MiddleName,
                        LastName = y.LastName,
                        DaysUnavailable = y.DaysUnavailable?.ToString() ?? "0",
                        PeriodsUnavailable = y.PeriodsUnavailable?.ToString() ?? "0",
                        ProposedLoad = y.ProposedLoad?.ToString() ?? "0",
                        ActualLoad = y.ActualLoad?.ToString() ?? "0",
                        FinalLoad = y.FinalLoad?.ToString() ?? "0",
                        ConsecutivePeriods = y.ConsecutivePeriods?.ToString() ?? "false",
                        PeriodsOff = "0",
                        Email = y.Email,
                        SpareField1 = y.SpareField1,
                        SpareField2 = y.SpareField2,
                        SpareField3 = y.SpareField3,
                        MaxYardDutyLoad = "0"
                    }).ToList());

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Deletes teachers by Code for DELETED items flagged Edit, then saves. Teachers.Teacher
        /// must already exist.
        /// </summary>
        public void DeleteTdsTeacherDataFromFile(List<TdsTeacherImportModel> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.Code).ToList();

            TimetableData.Teachers.Teacher.RemoveAll(x => deletable.Contains(x.Code));

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Tds room save: CHANGED items overwrite RoomID, Name, Seats, SiteNo and Notes of rooms
        /// with the same Code, and NEW items are appended using the model's own key.
        /// </summary>
        public void SaveTdsRoomDataToFile(List<TdsRoomImportModel> data)
        {
            if (TimetableData.Rooms == null) TimetableData.Rooms = new Rooms();
            if (TimetableData.Rooms.Room == null) TimetableData.Rooms.Room = new List<Room>();

            var changes = data.Where(x => x.Type == ListItemStatus.CHANGED && x.Edit).ToList();
            foreach (var t in TimetableData.Rooms.Room)
            {
                foreach (var tdsServerRoom in changes)
                {
                    if (t.Code != tdsServerRoom.Code) continue;
                    t.RoomID = tdsServerRoom.RoomKey;
                    t.Name = tdsServerRoom.Name;
                    t.Seats = tdsServerRoom.Capacity?.ToString() ?? "0";
                    // A null Site is written as "0", whereas rooms added through the Liss path get
                    // SiteNo "1".
                    t.SiteNo = tdsServerRoom.Site?.ToString() ?? "0";
                    t.Notes = tdsServerRoom.Notes;
                }
            }

            TimetableData.Rooms.Room.AddRange(
                data.Where(x => x.Type == ListItemStatus.NEW && x.Edit)
                    .Select(y => new Room
                    {
                        RoomID = y.RoomKey,
                        Code = y.Code,
                        Name = y.Name,
                        Seats = y.Capacity?.ToString() ?? "0",
                        SiteNo = y.Site?.ToString() ?? "0",
                        Notes = y.Notes
                    }).ToList());

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Deletes rooms by Code for DELETED items flagged Edit, then saves. Rooms.Room must
        /// already exist.
        /// </summary>
        public void DeleteTdsRoomDataFromFile(List<TdsRoomImportModel> data)
        {
            var deletable = data.Where(x => x.Type == ListItemStatus.DELETED && x.Edit).Select(y => y.Code).ToList();

            TimetableData.Rooms.Room.RemoveAll(x => deletable.Contains(x.Code));

            SaveData(TimetableData, typeof(TimetableDevelopmentData));
        }

        /// <summary>
        /// Merges the given class dates and campuses into LissData.xml: stored entries whose
        /// ClassCode appears in the input are dropped, the input entries are appended, and the file
        /// is rewritten. Any exception, including a missing folder, is logged and swallowed, so the
        /// caller gets no sign of failure.
        /// </summary>
        public void SaveLissClassData(List<LissClassImportItem> data)
        {
            try
            {
                // This Select is lazy. It is enumerated again inside the filter below for every
                // stored entry, and once more by AddRange, so dates are converted afresh each
                // time.
                var lissClasses = data.Select(x => new LissClass()
                {
                    ClassCode = x.ClassCode,
                    StartDate = x.StartDate.ToLissDateTime(),
                    FinishDate = x.EndDate.ToLissDateTime(),
                    Campus = x.Campus
                });

                LissData lissData = new LissData();
                var xmlSerializer = new XmlSerializer(typeof(LissData));
                if (File.Exists(LISS_FILE_PATH))
                {
                    using (var reader = new StreamReader(LISS_FILE_PATH))
                    {
                        var stringReader = new StringReader(reader.ReadToEnd());
                        lissData = (LissData) xmlSerializer.Deserialize(stringReader);
                    }
                }
                else
                {
                    // With no existing file, the class list starts empty so the filter and
                    // AddRange below have a list to work on.
                    lissData.LissClasses = new LissClasses()
                    {
                        LissClass = new List<LissClass>()
                    };
                }

                // Keeps only stored entries whose code is absent from the input; together with the
                // AddRange this is an upsert by ClassCode. Input items are not deduplicated, so
                // repeated codes in data are all written.
                lissData.LissClasses.LissClass = lissData.LissClasses.LissClass
                    .Where(x => lissClasses.All(y => y.ClassCode != x.ClassCode)).ToList();
                lissData.LissClasses.LissClass.AddRange(lissClasses);
                xmlSerializer = new XmlSerializer(typeof(LissData));
                // The XML is built in memory through Utf8StringWriter and then written out with
                // File.WriteAllText, replacing the whole file.
                using (var stringWriter = new Utf8StringWriter())
                {
                    using (var writer = XmlWriter.Create(stringWriter))
                    {
                        xmlSerializer.Serialize(writer, lissData);
                        File.WriteAllText(LISS_FILE_PATH, stringWriter.ToString());
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e, "");
            }
        }

        /// <summary>
        /// Checks that each period ends after it starts. Periods are inner-joined to days on DayID,
        /// so a period whose day is not found is silently skipped. Offenders are named as
        /// "DayCode:PeriodCode".
        /// </summary>
        public List<string> ValidatePeriodTimes()
        {
            // Generic message used only when parsing fails. It cannot say which period broke
            // because the exception stops the whole query.
            var errorString = "One or more periods in this timetable file have invalid start or end times. Class information can not be sent using periods that have either no start or end time, or a start time equal or greater than the end time";

            var errorStringList = new List<string>();

            try
            {
                // An end equal to the start also counts as invalid: 9:00 AM to 9:00 AM is
                // reported. An unparseable format gives zero for both times via
                // TimeSpanFromTimeStr, so such a period is reported too, not thrown.
                var invalidPeriods = TimetableData.Periods.Period.Join(TimetableData.Days.Day, period => period.DayID,
                        day => day.DayID,
                        (prd, day) => new {dayCode = day.Code, periodCode = prd.Code, startTime = TimeSpanFromTimeStr(prd.StartTime), endTime = TimeSpanFromTimeStr(prd.FinishTime)}).ToList()
                    .Where(prd => prd.endTime.Ticks <= prd.startTime.Ticks).Select(x => x.dayCode + ":" + x.periodCode).ToArray();

                var errors = string.Join(", ", invalidPeriods.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    // Lists at most five period names. With seven bad periods the message reads
                    // "a, b, c, d, e and 2 others".
                    errorStringList.Add("The period(s) " + errors + (invalidPeriods.Count() > 5 ? $" and {invalidPeriods.Count() - 5} others" : string.Empty) + " have invalid start or end times. Class information can not be sent using periods that have either no start or end time, or a start time equal or greater than the end time.");
                }
            }
            catch (Exception e)
            {
                // A null time string, a missing Periods or Days section, or a short fragment that
                // makes TimeSpanFromTimeStr throw all land here and produce the generic message.
                Logger.LogException(e, "");
                errorStringList.Add(errorString);
            }

            return errorStringList;
        }

        /// <summary>
        /// Flags classes whose SubjectCode is shorter than 3 or longer than 20 characters, or whose
        /// SubjectCode followed by Suffix contains anything other than ASCII letters and digits. It
        /// reports the class Code. A null Suffix concatenates as empty, while a null SubjectCode
        /// throws out of the method.
        /// </summary>
        public List<string> ValidateSubjectCodeLength()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                // Anchored at both ends with *, so an empty string matches; emptiness is caught
                // only by the length test.
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var errors = string.Join(", ", TimetableData.Classes.Class.Where(x => x.SubjectCode.Length < 3 || x.SubjectCode.Length > 20 || !rx.IsMatch(x.SubjectCode + x.Suffix)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors + " have a subject code that is either too short, too long or contains invalid characters. Subject codes must be between 3 and 20 characters long and only contain alphanumeric codes. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Flags classes whose SubjectName is under 5 or over 50 characters and reports the names
        /// themselves rather than class codes. A null SubjectName throws.
        /// </summary>
        public List<string> ValidateSubjectNameLength()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var errors = string.Join(", ", TimetableData.Classes.Class.Where(x => x.SubjectName.Length < 5 || x.SubjectName.Length > 50).Select(x => x.SubjectName));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors + " have a subject name that is either too short, too long or contains invalid characters. Subject names must be between 3 and 20 characters long and only contain alphanumeric codes. Adjust in Timetable Development Module [7C] Class Names\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Groups classes by SubjectName and reports every member of any group larger than one as
        /// "Code:SubjectName". For example, 7MAA and 7MAB both named "Maths 7" give "7MAA:Maths 7,
        /// 7MAB:Maths 7". The grouping is case-sensitive.
        /// </summary>
        public List<string> ValidateSubjectNameDuplicates()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var errors = string.Join(", ", TimetableData.Classes.Class.GroupBy(x => x.SubjectName).Where(y => y.Count() > 1).SelectMany(x => x.Select(z => z.Code + ":" + x.Key)));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The classes(es) " + errors + " have a subject names that are used more than once. Subject names of classes cannot be duplicated. Adjust in Timetable Development Module [7C] Class Names\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Tests SubjectCode and Suffix separately against \w, which also admits underscores and
        /// non-ASCII letters and digits. This is looser than the [a-zA-Z0-9] checks used elsewhere.
        /// </summary>
        public List<string> ValidateSubjectCodes()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var rx = new Regex("^[\\w]*$");

                var errors = string.Join(", ", TimetableData.Classes.Class.Where(x => !rx.IsMatch(x.SubjectCode) || !rx.IsMatch(x.Suffix)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors + " have a subject code that contains invalid characters. Subject codes must only contain alphanumeric codes. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Depends on Join matching keys by equality, so the comparison is case-sensitive and a
        /// class can match itself only if its suffix is empty, which the filter excludes.
        /// </summary>
        public List<string> ValidateSubjectCodeAndClassCodeLength()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                // Reports class A when its subject code plus suffix equals another class's bare
                // subject code, e.g. "MAT"+"7" and a subject "MAT7". Only classes with a suffix
                // are tested.
                var errors = string.Join(", ", TimetableData.Classes.Class
                    .Where(x => !string.IsNullOrEmpty(x.Suffix))
                    .Join(
                        TimetableData.Classes.Class,
                        a => a.SubjectCode + a.Suffix,
                        b => b.SubjectCode,
                        (a, b) => a.Code + " and " + b.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors + " have a subject code and a class code that are equal. You need to make sure all class codes and subject codes are different. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Reports teacher codes containing anything other than ASCII letters and digits. An empty
        /// code passes because the pattern allows zero characters.
        /// </summary>
        public List<string> ValidateTeacherCodes()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Teachers != null)
            {
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var errors = string.Join(", ", TimetableData.Teachers.Teacher.Where(x => !rx.IsMatch(x.Code)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The teacher(s) " + errors + " have a code that contains invalid characters. Teacher codes must only contain alphanumeric codes. Adjust in Timetable Development Module [4A] Teacher Names.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Same character rule applied to room codes. Because there is no guidance text on where to
        /// fix it, the message ends after the rule.
        /// </summary>
        public List<string> ValidateRoomCodes()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Rooms != null)
            {
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var errors = string.Join(", ", TimetableData.Rooms.Room.Where(x => !rx.IsMatch(x.Code)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The room(s) " + errors + " have a code that contains invalid characters. Room codes must only contain alphanumeric codes.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Student codes may also contain hyphens, unlike the other code checks.
        /// </summary>
        public List<string> ValidateStudentCodes()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Students != null)
            {
                var rx = new Regex("^[a-zA-Z0-9-]*$");

                var errors = string.Join(", ", TimetableData.Students.Student.Where(x => !rx.IsMatch(x.Code)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The student(s) " + errors + " have a code that contains invalid characters. Student codes must only contain alphanumeric codes. Adjust in Student Options Module [2A] Student Names");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Same ASCII letter-and-digit rule applied to period codes.
        /// </summary>
        public List<string> ValidatePeriodCodes()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Periods != null)
            {
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var errors = string.Join(", ", TimetableData.Periods.Period.Where(x => !rx.IsMatch(x.Code)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The periods(s) " + errors + " have a code that contains invalid characters. Period codes must only contain alphanumeric codes.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Runs only when YardDuties is non-null; the codes actually tested are those in
        /// YardDutySessions.
        /// </summary>
        public List<string> ValidateYardDutyCodes()
        {
            var errorStringList = new List<string>();

            if (TimetableData.YardDuties != null)
            {
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var errors = string.Join(", ", TimetableData.YardDutySessions.YardDutySession.Where(x => !rx.IsMatch(x.Code)).Select(x => x.Code));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The Yard Duty Session(s) " + errors + " have a code that contains invalid characters. Yard duty session codes must only contain alphanumeric codes.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Variant of the period time check that does not join to days and does not name offenders.
        /// It adds the same generic message whether some period ends at or before its start or
        /// parsing throws.
        /// </summary>
        public List<string> ValidatePeriodTimes_Compass()
        {
            var errorString = "One or more periods in this timetable file have invalid start or end times. Class information can not be sent using periods that have either no start or end time, or a start time equal or greater than the end time";

            
            var errorStringList = new List<string>();

            try
            {
                // Each period becomes a start/end pair, with Key as start and Value as end. A
                // period is invalid when its end ticks are not greater than its start ticks.
                var invalidPeriods = TimetableData.Periods.Period.Select(prd => 
                        new KeyValuePair<TimeSpan, TimeSpan>(TimeSpanFromTimeStr(prd.StartTime), TimeSpanFromTimeStr(prd.FinishTime))).ToList()
                    .Where(prd => prd.Value.Ticks <= prd.Key.Ticks).ToList();

                if (invalidPeriods.Any())
                {
                    errorStringList.Add(errorString);
                }
            }
            catch (Exception e)
            {
                Logger.LogException(e, "");
                errorStringList.Add(errorString);
            }


            return errorStringList;
        }

        /// <summary>
        /// Flags classes whose SubjectCode followed by Suffix has any non-ASCII-alphanumeric
        /// character and labels each as "Code (SubjectName)". Only the first five are listed,
        /// followed by a count of the rest. invalidClasses is lazy and is enumerated by Take and by
        /// each Count call.
        /// </summary>
        public List<string> ValidateSubjectCodeCharacters_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var invalidClasses =
                    TimetableData.Classes.Class.Where(x => !rx.IsMatch(x.SubjectCode + x.Suffix))
                        .Select(x => x.Code + " (" + x.SubjectName + ")");
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " have a subject code that contains invalid characters. Subject codes must only contain letter and number characters. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Flags classes whose Suffix is exactly the empty string. A null Suffix is not equal to
        /// string.Empty and so is not reported.
        /// </summary>
        public List<string> ValidateClassCodeSuffix_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var invalidClasses = TimetableData.Classes.Class.Where(x => x.Suffix == string.Empty).Select(x => x.Code);
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " do not have a suffix value. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Length-only version of the subject code check: 3 to 20 characters inclusive. It labels
        /// offenders "Code (SubjectCode)" and lists at most five.
        /// </summary>
        public List<string> ValidateSubjectCodeLength_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {

                var invalidClasses =
                    TimetableData.Classes.Class.Where(x => x.SubjectCode.Length < 3 || x.SubjectCode.Length > 20)
                        .Select(x => x.Code + " (" + x.SubjectCode + ")");
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " have a subject code that is either too short, too long. Subject codes must be between 3 and 20 characters long. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Flags subject names under 5 or over 50 characters, labelled "Code (SubjectName)". Names
        /// of exactly 5 or 50 characters pass.
        /// </summary>
        public List<string> ValidateSubjectNameLength_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var invalidClasses =
                    TimetableData.Classes.Class.Where(x => x.SubjectName.Length < 5 || x.SubjectName.Length > 50)
                        .Select(x => x.Code + " (" + x.SubjectName + ")");
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " have a subject name that is either too short, too long. Subject names must be between 5 and 50 characters long. Adjust in Timetable Development Module [7C] Class Names\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// A name counts as one word when splitting on a single space gives one part, so
        /// "Mathematics" is flagged. A name with only a trailing space, such as "Maths ", yields
        /// two parts and passes. Tabs are not treated as separators.
        /// </summary>
        public List<string> ValidateSubjectNameWordCount_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var invalidClasses =
                    TimetableData.Classes.Class.Where(x => x.SubjectName.Split(' ').Length == 1)
                        .Select(x => x.Code + " (" + x.SubjectName + ")");
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " have a subject name that contains only one word. Adjust in Timetable Development Module [7C] Class Names\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Unlike ValidateSubjectNameDuplicates, a shared name is an error only when it spans more
        /// than one SubjectCode. "Maths 7" used by classes under MAT7 and MTH7 flags every class in
        /// that group, while several classes all under MAT7 with that name pass.
        /// </summary>
        public List<string> ValidateSubjectNameDuplication_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                var invalidClasses = TimetableData.Classes.Class.GroupBy(x => x.SubjectName)
                    .Where(y => y.GroupBy(x=>x.SubjectCode).Select(x=>x.FirstOrDefault()).Count() > 1)
                    .SelectMany(x => x.Select(z => z.Code + " (" + x.Key + ")"));
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " have a subject name that is duplicated with another class with a different subject code. All subject names must be unique to a subject code. Adjust in Timetable Development Module [7C] Class Names\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// The three patterns are unanchored, so the surrounding \w* adds nothing: each test simply
        /// asks whether the name contains an ASCII letter, a digit and a whitespace character.
        /// "Maths 7" passes; "Maths Seven" fails for lacking a digit.
        /// </summary>
        public List<string> ValidateSubjectNameRequiredCharacters_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Classes != null)
            {
                Regex letterRegex = new Regex(@"\w*[A-Za-z]\w*");
                Regex numRegex = new Regex(@"\w*[0-9]\w*");
                Regex spaceRegex = new Regex(@"\w*[\s]\w*");

                var invalidClasses =
                    TimetableData.Classes.Class.Where(x =>
                            !letterRegex.IsMatch(x.SubjectName) || !numRegex.IsMatch(x.SubjectName) ||
                            !spaceRegex.IsMatch(x.SubjectName))
                        .Select(x => x.Code + " (" + x.SubjectName + ")");
                var errors = string.Join(", ", invalidClasses.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The class(es) " + errors +
                                        (invalidClasses.Count() > 5
                                            ? $" and {invalidClasses.Count() - 5} others"
                                            : string.Empty) +
                                        " have a subject name that is missing either a letter, number or space. Adjust Class Codes in Timetable Development Module [7A] Class Information, and if required in Student Options Module [11A] Develop Grid.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Groups periods by Code and names only the first period's Name in each duplicated group,
        /// so three periods sharing one code produce one entry. The "others" count is in groups,
        /// not periods.
        /// </summary>
        public List<string> ValidatePeriodCodeDuplication_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Periods != null)
            {
                var invalidPeriods = TimetableData.Periods.Period.GroupBy(x => x.Code).Where(y => y.Count() > 1)
                    .Select(x => x.First().Name);
                var errors = string.Join(", ", invalidPeriods.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The periods(s) " + errors +
                                        (invalidPeriods.Count() > 5
                                            ? $" and {invalidPeriods.Count() - 5} others"
                                            : string.Empty) +
                                        " have duplicated codes. All periods must have unique codes. Adjust in Timetable Development Module [1C] Period Details\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Reports period codes with anything other than ASCII letters and digits, listing the
        /// codes themselves, five at most.
        /// </summary>
        public List<string> ValidatePeriodCode_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Periods != null)
            {
                var rx = new Regex("^[a-zA-Z0-9]*$");

                var invalidPeriods = TimetableData.Periods.Period.Where(x => !rx.IsMatch(x.Code)).Select(x => x.Code);
                var errors = string.Join(", ", invalidPeriods.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The periods(s) " + errors +
                                        (invalidPeriods.Count() > 5
                                            ? $" and {invalidPeriods.Count() - 5} others"
                                            : string.Empty) +
                                        " contain invalid characters. All period codes must contain only letter and number characters. Adjust in Timetable Development Module [1C] Period Details\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Reports codes that match, not codes that fail. The pattern is anchored only at the
        /// start, so "P1", "p12" and "P3A" are reported while "Per1" and "1P" are not.
        /// </summary>
        public List<string> ValidatePeriodCodeFirstLetter_Compass()
        {
            var errorStringList = new List<string>();

            if (TimetableData.Periods != null)
            {
                // Requires at least one digit straight after the p or P; a lone "P" does not
                // match.
                var rx = new Regex(@"^[pP][0-9]+");

                var invalidPeriods = TimetableData.Periods.Period.Where(x => rx.IsMatch(x.Code)).Select(x => x.Code).ToList();
                var errors = string.Join(", ", invalidPeriods.Take(5));
                if (!string.IsNullOrEmpty(errors))
                {
                    errorStringList.Add("The periods(s) " + errors +
                                        (invalidPeriods.Count() > 5
                                            ? $" and {invalidPeriods.Count() - 5} others"
                                            : string.Empty) +
                                        " are invalid as they start with the letter 'P' and are followed by a number. Adjust in Timetable Development Module [1C] Period Details\u200B.");
                }
            }

            return errorStringList;
        }

        /// <summary>
        /// Parses "h:mm AM/PM" or "h:mm:ss AM/PM" (a dot also splits) into a time of day. The
        /// 12-hour suffix is located by its fixed position within the last part. Any other number
        /// of parts returns zero, which the period validators then treat as an invalid period.
        /// </summary>
        private static TimeSpan TimeSpanFromTimeStr(string timeString)
        {
            // Splitting "9:30 PM" gives "9" and "30 PM"; splitting "9:30:15 PM" gives "9", "30"
            // and "15 PM".
            var time = timeString.Split(':', '.');
            if (time.Length == 3)
            {
                // Index 3 of "15 PM" is the P after the two seconds digits and a space. A part
                // shorter than four characters makes Substring throw, which the callers catch.
                if (time[2].Substring(3, 1).ToUpper() == "P" && time[0] != "12")
                {
                    // "9:30:15 PM" becomes 21:30:15. An hour of "12" skips the 12-hour offset, so
                    // 12 PM stays 12.
                    return new TimeSpan(12 + int.Parse(time[0]), int.Parse(time[1]),
                        int.Parse(time[2].Substring(0, 2)));
                }
                else
                {
                    // Morning times and any 12 o'clock hour take the hour as written; "12:10:00
                    // AM" therefore gives 12:10, not 0:10.
                    return new TimeSpan(int.Parse(time[0]), int.Parse(time[1]), int.Parse(time[2].Substring(0, 2)));
                }
            }
            else if (time.Length == 2)
            {
                // Same position check on the minutes part: in "30 PM" index 3 is the P.
                if (time[1].Substring(3, 1).ToUpper() == "P" && time[0] != "12")
                {
                    // "9:30 PM" becomes 21:30 with seconds set to zero.
                    return new TimeSpan(12 + int.Parse(time[0]), int.Parse(time[1].Substring(0, 2).Trim()), 0);
                }
                else
                {
                    // "9:30 AM" becomes 9:30. Trim allows a single-digit minute followed by a
                    // space, as in "5 AM".
                    return new TimeSpan(int.Parse(time[0]), int.Parse(time[1].Substring(0, 2).Trim()), 0);
                }
                
            }

            // Reached for strings without a colon or dot, or with more than two separators. Both
            // the start and the finish of such a period become zero, so the end is not after the
            // start and the period is reported as invalid.
            return new TimeSpan(0, 0, 0);
        }
    }
}
