/*
 * Loads a daily organiser XML file and the timetable publish files (.ptf9) found beside it or in
 * an archive folder. It then turns each organiser day in the StartDate–FinishDate range into
 * replacement, cancellation, absence and activity export items. OpenFile or OpenFileAsync calls
 * BuildDailyOrganiserFileData, which deserialises the organiser, finds and deserialises the
 * publish files keyed by start date, picks the active timetable, and then walks the range day by
 * day. For each day LoadPeriodTimeframes fills the period-ID list that
 * PeriodIdFromTimeframeOrderNo reads while DailyExportBuilder builds that day's items from this
 * object. The total properties only summarise the accumulated item lists.
 */
using LISSDataManager1V0.ExportBuilders;
using LISSDataManager1V0.ExportTypes;
using LISSDataManager1V0.Utilities;
using LISSDataManager1V0.XMLSerialisation.DO;
using LISSDataManager1V0.XMLSerialisation.TD;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Serialization;

namespace LISSDataManager1V0.Files
{
    /// <summary>
    /// State is filled only by a build: until OpenFile or OpenFileAsync has run, the item lists are
    /// empty and the publish properties are null.
    /// </summary>
    public class DailyOrganiserFile : CALLANIXFile
    {
        #region Public Variables

        /// <summary>
        /// Set when a matching organiser day has no publish timetable starting on or before the day
        /// it is loaded for. That day's items are skipped, but the remaining days are still
        /// processed.
        /// </summary>
        public bool hasErrors;

        public string RepsAndCancelsTotal
        {
            get { return _replacementItems?.Count.ToString(); }
        }

        public string AbsenceAndActTotal
        {
            get { return _absenceItems?.Count.ToString(); }
        }

        /// <summary>
        /// A replacement counts here only when it is not cancelled (isCancelled null) and has no
        /// room; an uncancelled one with a room is a room change instead. Items whose isCancelled
        /// is neither null nor "1" fall into none of the three totals.
        /// </summary>
        public string RepTotal
        {
            get { return _replacementItems.Count(x => x.isCancelled == null && string.IsNullOrEmpty(x.Rooms)).ToString(); }
        }

        public string RoomChangeTotal
        {
            get { return _replacementItems.Count(x => x.isCancelled == null && !string.IsNullOrEmpty(x.Rooms)).ToString(); }
        }

        public string CancelTotal
        {
            get { return _replacementItems.Count(x => x.isCancelled == "1").ToString(); }
        }

        /// <summary>
        /// AbsenceTotal and ActTotal split the absence list on reasonCode, so together they always
        /// equal AbsenceAndActTotal.
        /// </summary>
        public string AbsenceTotal
        {
            get { return _absenceItems.Count(x => x.reasonCode != null).ToString(); }
        }

        public string ActTotal
        {
            get { return _absenceItems.Count(x => x.reasonCode == null).ToString(); }
        }

        public List<ReplacementExportItem> ReplacementItems
        { get { return _replacementItems; } }

        public List<AbsenceExportItem> AbsenceItems
        { get { return _absenceItems; } }

        public ArchiveFile[] PublishFiles { get; set; }

        public List<TimetableDevelopmentFile> TimetableFiles { get; set; }

        /// <summary>
        /// Built from the publish file starting latest on or before today and covering up to
        /// FinishDate. It stays null when no such file exists and there is not exactly one publish
        /// file.
        /// </summary>
        public TimetableDevelopmentFile activeTimetableFile { get; set; }
        #endregion

        #region Private Variables

        private string _archivePath = string.Empty;
        /// <summary>
        /// Period IDs in timeframe order for the day last loaded by LoadPeriodTimeframes; an
        /// entry's index is its timeframe order number.
        /// </summary>
        private List<string> _periodIdTimeframeList = new List<string>();
        private readonly List<ReplacementExportItem> _replacementItems = new List<ReplacementExportItem>();
        private readonly List<AbsenceExportItem> _absenceItems = new List<AbsenceExportItem>();

        #endregion

        #region Constructor

        /// <summary>
        /// StartDate and FinishDate bound both the days processed and the publish files kept, since
        /// files starting after FinishDate are dropped. An empty archivePath makes FindPublishFiles
        /// start with the organiser's own folder.
        /// </summary>
        public DailyOrganiserFile(string path, DateTime startDate, DateTime finishDate, string archivePath) : base(path)
        {
            Description = "Daily Organiser File - " + Filename;
            StartDate = startDate;
            FinishDate = finishDate;
            _archivePath = archivePath;
        }

        #endregion

        #region Public Properties
        public DailyOrganiserData OrganiserData { get; private set; }

        /// <summary>
        /// Keyed by a publish file's start date; LoadPeriodTimeframes picks the greatest key not
        /// after a given day.
        /// </summary>
        public IDictionary<DateTime, TimetableDevelopmentData> PublishTimetableData { get; private set; }

        #endregion

        #region Primary Methods

        /// <summary>
        /// Does nothing, not even a callback, when the file is missing. The build runs on a worker
        /// thread; a failure is logged and reported through errorHandler on the UI dispatcher,
        /// which is handed callback. OnFileOpening is raised with false after the build ends,
        /// whether it succeeded or failed.
        /// </summary>
        public override async void OpenFileAsync(Action<string, string, Action> errorHandler, Action callback)
        {
            if (!File.Exists(Path))
            {
                return;
            }

            OnFileOpening?.Invoke(true);

            await Task.Run(() =>
            {
                try
                {
                    BuildDailyOrganiserFileData();
                }
                catch (Exception e)
                {
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        Logger.LogException(e, "");
                        errorHandler.Invoke("Failed to load Daily Organiser data.", e.ToString(), callback);
                        return;
                    }));
                }
            });

            OnFileOpening?.Invoke(false);
        }

        /// <summary>
        /// Synchronous variant: a missing file is ignored, but build exceptions propagate to the
        /// caller.
        /// </summary>
        public override void OpenFile()
        {
            if (!File.Exists(Path))
            {
                return;
            }

            BuildDailyOrganiserFileData();
        }

        /// <summary>
        /// The organiser must be deserialised first, because FindPublishFiles reads its
        /// Settings.ArchivePath as the last fallback.
        /// </summary>
        private void BuildDailyOrganiserFileData()
        {
            OrganiserData = new DailyOrganiserData();

            var xmlSerialiser = new XmlSerializer(typeof(DailyOrganiserData));

            //Read TTO into memory
            using (var reader = new StreamReader(Path))
            {
                var stringReader = new StringReader(reader.ReadToEnd());
                OrganiserData = (DailyOrganiserData)xmlSerialiser.Deserialize(stringReader);
            }

            // get all publish files ending ptf9 in the directory
            PublishFiles = FindPublishFiles();

            // With no publish files the build stops after loading the organiser, leaving
            // TimetableFiles, PublishTimetableData and activeTimetableFile null and adding no
            // items.
            if (PublishFiles.Length == 0)
            {
                return;
            }

            TimetableFiles = new List<TimetableDevelopmentFile>();
            PublishTimetableData = new Dictionary<DateTime, TimetableDevelopmentData>();
            
            // process publish files
            var publishXmlSerialiser = new XmlSerializer(typeof(TimetableDevelopmentData));

            foreach (var archiveFile in PublishFiles)
            {
                // get active publishFile from list
                using (var reader = new StreamReader(archiveFile.FilePath))
                {
                    var stringReader = new StringReader(reader.ReadToEnd());
                    // For two files with the same start date, the later one's data replaces the
                    // earlier in the dictionary, but only the first gets a
                    // TimetableDevelopmentFile in TimetableFiles.
                    if (PublishTimetableData.ContainsKey(archiveFile.StartDate))
                    {
                        PublishTimetableData[archiveFile.StartDate] = (TimetableDevelopmentData)publishXmlSerialiser.Deserialize(stringReader);
                    }
                    else
                    {
                        PublishTimetableData.Add(archiveFile.StartDate, (TimetableDevelopmentData)publishXmlSerialiser.Deserialize(stringReader));

                        var timetableFile = new TimetableDevelopmentFile(archiveFile.FilePath, archiveFile.StartDate, archiveFile.EndDate);
                        timetableFile.BuildFileData();

                        TimetableFiles.Add(timetableFile);
                    }
                }
            }

            //latest timetable
            var activeArchiveFile = PublishFiles.OrderByDescending(x => x.StartDate).FirstOrDefault(x => x.StartDate.Date <= DateTime.Now.Date);

            // When no file starts on or before today, a single publish file is still used, for
            // example one timetable that starts in the future. With two or more future files
            // nothing is chosen.
            if (activeArchiveFile == null && PublishFiles.Count() == 1)
            {
                activeArchiveFile = PublishFiles.FirstOrDefault();
            }

            // No active timetable means no items are built and hasErrors stays false.
            if (activeArchiveFile == null)
            {
                return;
            }

            activeTimetableFile = new TimetableDevelopmentFile(activeArchiveFile.FilePath, activeArchiveFile.StartDate, FinishDate);
            activeTimetableFile.BuildFileData();

            // iterate over days in o.d between specified period
            for (var date = StartDate.Date; date <= FinishDate.Date; date = date.AddDays(1))
            {
                //is od date
                if (OrganiserData.Dates.Date.FirstOrDefault(x =>
                    {
                        var parsedDate = DateTime.Now;

                        try
                        {
                            parsedDate = DateTime.Parse(x.DateString);
                        }
                        catch
                        {
                            // When Parse rejects the string, the first two '/'-separated parts are
                            // swapped and parsed again, so day-first and month-first strings can
                            // both match. If that retry also fails, or there are fewer than three
                            // parts, the exception ends the build.
                            var splitDate = x.DateString.Split('/');

                            parsedDate = DateTime.Parse(string.Format("{0}/{1}/{2}", splitDate[1], splitDate[0], splitDate[2]));
                        }

                        return parsedDate == date;
                    }) == null)
                {
                    continue;
                }

                // od date is within td timetable
                var latestDate = date.Date < DateTime.Now.Date ? DateTime.Now.Date : date.Date;

                // Timeframes are loaded for the later of the day and today, so a past day uses the
                // timetable current today, while a future day uses the one in force on that day.
                // The export builders then read this object's timeframe list for the day.
                if (LoadPeriodTimeframes(latestDate))
                {
                    _replacementItems.AddRange(DailyExportBuilder.BuildReplacementAndCancelItemList(date, this).ToList());
                    _absenceItems.AddRange(DailyExportBuilder.BuildAbsenceAndActivityItemList(date, this).ToList());
                }
                else
                {
                    hasErrors = true;
                }
            }
        }

        /// <summary>
        /// Example: periods P1 and P2, with P1 having two yard duty sessions, give [P1, P1, P1,
        /// P2]; order number 3 returns P2 and 4 returns an empty string.
        /// </summary>
        public string PeriodIdFromTimeframeOrderNo(int orderNo)
        {
            if (orderNo >= _periodIdTimeframeList.Count)
            {
                return string.Empty;
            }

            return _periodIdTimeframeList[orderNo];
        }

        /// <summary>
        /// Splits the range into runs of days according to which publish file is the newest one
        /// starting on or before each day, then builds a TimetableDevelopmentFile per run. Example:
        /// file A starts on day 1, file B on day 5, range day 3 to day 7; A covers days 3–4 and B
        /// covers days 5–7. Days before every file's start are skipped, so the first run can start
        /// after startDate. Reads PublishFiles, so a build must have found publish files first.
        /// </summary>
        public List<TimetableDevelopmentFile> GetActiveTimetables(DateTime startDate, DateTime endDate)
        {
            List<ArchiveFile> result = new List<ArchiveFile>();

            for (DateTime day = startDate.Date; day <= endDate.Date; day = day.AddDays(1).Date)
            {
                var archiveFile = PublishFiles.Where(x => x.StartDate <= day).OrderByDescending(x => x.StartDate).FirstOrDefault();

                if (archiveFile == null)
                {
                    continue;
                }

                if (result.Any() == false || result.Last().FilePath != archiveFile.FilePath)
                {
                    if (result.Any())
                    {
                        // Closing the previous run on the day before the switch keeps runs
                        // contiguous and non-overlapping.
                        result.Last().EndDate = day.AddDays(-1).Date;
                    }

                    // The range is a copy, so the ArchiveFile held in PublishFiles keeps its own
                    // start. The first file in the result starts at startDate, not at its own start.
                    result.Add(new ArchiveFile { FilePath = archiveFile.FilePath, PublishDate = archiveFile.PublishDate, StartDate = day });
                }
            }

            if (result.Any())
            {
                // The last run always extends to endDate.
                result.Last().EndDate = endDate.Date;
            }

            return result.Select(x =>
            {
                var timetableFile = new TimetableDevelopmentFile(x.FilePath, x.StartDate, x.EndDate);
                timetableFile.BuildFileData();
                return timetableFile;
            }).ToList(); 
        }

        #endregion


        #region Secondary Methods

        /// <summary>
        /// Returns false when no publish data starts on or before date, leaving the previous
        /// timeframe list in place; the caller's hasErrors flag is the only signal.
        /// </summary>
        private bool LoadPeriodTimeframes(DateTime date)
        {
            // set latest date from TD
            var latestDate = PublishTimetableData.Keys.OrderByDescending(x => x).FirstOrDefault(x => x <= date);

            if (latestDate == DateTime.MinValue)
            {
                return false;
            }
            // load period timeframes
            _periodIdTimeframeList = new List<string>();

            if (PublishTimetableData == null)
            {
                return false;
            }

            // Each period ID is followed by one repeat of it per yard duty session in that period,
            // so sessions take their own slots in the order numbering.
            foreach (var period in PublishTimetableData[latestDate].Periods.Period)
            {
                _periodIdTimeframeList.Add(period.PeriodID);

                if (PublishTimetableData[latestDate].YardDutySessions != null)
                {
                    _periodIdTimeframeList.AddRange(PublishTimetableData[latestDate].YardDutySessions.YardDutySession.Where(x => x.PeriodID == period.PeriodID).OrderBy(y => y.SessionNo).OrderBy(z => z.PeriodID).Select(i => i.PeriodID));
                }
            }

            return true;
        }

        /// <summary>
        /// Search order is the constructor's archivePath, then the organiser file's folder, then
        /// the organiser settings' ArchivePath; the first location that yields any files wins.
        /// </summary>
        private ArchiveFile[] FindPublishFiles()
        {
            ArchiveFile[] publishFiles;

            if (!string.IsNullOrEmpty(_archivePath))
            {
                publishFiles = ParsePublishList(_archivePath);

                if (publishFiles.Length != 0)
                {
                    return publishFiles;
                }
            }

            // get files in od directory, else use path from org settings
            var directory = System.IO.Path.GetDirectoryName(Path);
            var archivePath = OrganiserData.Settings.ArchivePath;

            if (directory != null)
            {
                publishFiles = ParsePublishList(directory);

                if (publishFiles.Length == 0)
                {
                    publishFiles = ParsePublishList(archivePath);
                }
            }
            else
            {
                publishFiles = ParsePublishList(archivePath);
            }

            return publishFiles;
        }

        /// <summary>
        /// Returns the newest publish file per start date: files are ordered by publish date
        /// descending, grouped by start date, and the first of each group is kept. The .ptf9
        /// extension is matched case-insensitively.
        /// </summary>
        private ArchiveFile[] ParsePublishList(string path)
        {
            var files = new List<ArchiveFile>();

            try
            {
                var allFiles = Directory.GetFiles(path).Where(x => x.ToLower().EndsWith(".ptf9")).ToArray();

                if (allFiles.Any() == false)
                {
                    return files.ToArray();
                }

                foreach (var file in allFiles)
                {
                    // archivedate, publishfilename, startdate
                    var filename = System.IO.Path.GetFileName(file);
                    // Name layout: characters 0–11 are the publish time as yyMMddHHmmss, character
                    // 12 is skipped, and characters 13–18 are the start date as yyMMdd. Years are
                    // read as 20yy.
                    var year = "20" + filename.Substring(0, 2);
                    var month = filename.Substring(2, 2);
                    var date = filename.Substring(4, 2);
                    var hour = filename.Substring(6, 2);
                    var minute = filename.Substring(8, 2);
                    var second = filename.Substring(10, 2);
                    var publishDate = new DateTime(int.Parse(year), int.Parse(month), int.Parse(date), int.Parse(hour), int.Parse(minute), int.Parse(second));
                    var startYear = "20" + filename.Substring(13, 2);
                    var startMonth = filename.Substring(15, 2);
                    var startDate = filename.Substring(17, 2);
                    var startDateTime = new DateTime(int.Parse(startYear), int.Parse(startMonth), int.Parse(startDate));

                    // Files starting after FinishDate can never apply to the processed range, so
                    // they are dropped.
                    if (startDateTime.Date > FinishDate.Date)
                    {
                        continue;
                    }

                    files.Add(new ArchiveFile { StartDate = startDateTime, FilePath = file, PublishDate = publishDate });
                }

                //get files which are either current, or are the next live od file
                files = files.OrderByDescending(x => x.PublishDate).GroupBy(y => y.StartDate).Select(z => z.FirstOrDefault()).ToList();
            }
            catch (Exception e)
            {
                // Any failure, such as a missing folder or a name that does not fit the layout, is
                // logged and returns the files gathered so far, without the per-start-date
                // grouping. An empty result lets FindPublishFiles try the next location.
                Logger.LogException(e, "");
                return files.ToArray();
            }

            return files.ToArray();
        }
        #endregion
    }
}
