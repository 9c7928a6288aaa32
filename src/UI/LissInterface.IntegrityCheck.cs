using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using LISSDataManager1V0.Files;

namespace LISSDataManager1V0.UI
{
    /// <summary>
    /// The timetable integrity check of the LissInterface screen.
    /// </summary>
    public partial class LissInterface : UserControl
    {
        /// <summary>
        /// Runs the integrity check on files of all available SMSs
        /// </summary>
        private void RunIntegrityCheck()
        {
            // If this list is empty, no dictionary gets an entry, every Any() below is false, and
            // canExport ends up true, so the export buttons are enabled.
            List<TimetableDevelopmentFile> ttdfs = getActiveTimetableDevelopmentFiles();

            // Every branch of the second switch, including default, assigns this, so it is always
            // set before the buttons read it.
            bool canExport;

            // There is one dictionary per issue category, keyed by file label and holding that
            // file's messages. A category an SMS never fills stays empty and can never block
            // export.
            Dictionary<string, List<string>> results_Period_Times = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_SubjectCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_ClassCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_SubjectCode_ClassCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_SubjectName = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_PeriodCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_RoomCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_StudentCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_TeacherCode = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> results_YardSessions = new Dictionary<string, List<string>>();

            string ttdfFilename;

            foreach (TimetableDevelopmentFile ttdf in ttdfs)
            {
                // With zero or one file the key is empty, and the report then prints no file
                // heading. With several files the key is the file name plus its date range, for
                // example "A.tdf (1/02/2020 - 30/06/2020)". Dictionary.Add throws if two files
                // give the same label.
                ttdfFilename = ttdfs.Count() <= 1 ? string.Empty : ttdf.Filename + " (" + ttdf.StartDate.ToShortDateString() + " - " + ttdf.FinishDate.ToShortDateString() + ")";

                // The SMS is read again for every file. This switch and the one after the loop
                // must list the same SMS names, or a file is checked under one rule set and judged
                // under another.
                switch (((App)Application.Current).SMS)
                {
                    case "compass":
                        results_Period_Times.Add(ttdfFilename, ttdf.ValidatePeriodTimes_Compass());

                        // Several checks are merged into one category. The AddRange order sets the
                        // order in which their messages are listed.
                        List<string> subjectCodeResults = new List<string>();
                        subjectCodeResults.AddRange(ttdf.ValidateSubjectCodeCharacters_Compass());
                        subjectCodeResults.AddRange(ttdf.ValidateSubjectCodeLength_Compass());
                        results_SubjectCode.Add(ttdfFilename, subjectCodeResults);

                        results_ClassCode.Add(ttdfFilename, ttdf.ValidateClassCodeSuffix_Compass());

                        List<string> subjectNameResults = new List<string>();
                        subjectNameResults.AddRange(ttdf.ValidateSubjectNameRequiredCharacters_Compass());
                        subjectNameResults.AddRange(ttdf.ValidateSubjectNameLength_Compass());
                        subjectNameResults.AddRange(ttdf.ValidateSubjectNameDuplication_Compass());
                        results_SubjectName.Add(ttdfFilename, subjectNameResults);

                        results_SubjectCode_ClassCode.Add(ttdfFilename, ttdf.ValidateSubjectCodeAndClassCodeLength());

                        // The generic period code check also runs here, ahead of the Compass-only
                        // period code checks.
                        List<string> periodCodeResults = new List<string>();
                        periodCodeResults.AddRange(ttdf.ValidatePeriodCodes());
                        periodCodeResults.AddRange(ttdf.ValidatePeriodCode_Compass());
                        periodCodeResults.AddRange(ttdf.ValidatePeriodCodeFirstLetter_Compass());
                        results_PeriodCode.Add(ttdfFilename, periodCodeResults);

                        results_RoomCode.Add(ttdfFilename, ttdf.ValidateRoomCodes());
                        results_StudentCode.Add(ttdfFilename, ttdf.ValidateStudentCodes());
                        results_TeacherCode.Add(ttdfFilename, ttdf.ValidateTeacherCodes());
                        results_YardSessions.Add(ttdfFilename, ttdf.ValidateYardDutyCodes());
                        break;
                    // iWise runs no class code, subject name, room code or subject/class length
                    // checks, so those categories stay empty for it.
                    case "iwise":
                        results_Period_Times.Add(ttdfFilename, ttdf.ValidatePeriodTimes());
                        results_SubjectCode.Add(ttdfFilename, ttdf.ValidateSubjectCodes());
                        results_PeriodCode.Add(ttdfFilename, ttdf.ValidatePeriodCodes());
                        results_StudentCode.Add(ttdfFilename, ttdf.ValidateStudentCodes());
                        results_TeacherCode.Add(ttdfFilename, ttdf.ValidateTeacherCodes());
                        results_YardSessions.Add(ttdfFilename, ttdf.ValidateYardDutyCodes());
                        break;
                    // Any SMS value other than "compass" or "iwise" gets this rule set.
                    default:
                        results_Period_Times.Add(ttdfFilename, ttdf.ValidatePeriodTimes());
                        results_SubjectCode.Add(ttdfFilename, ttdf.ValidateSubjectCodeLength());
                        results_SubjectCode_ClassCode.Add(ttdfFilename, ttdf.ValidateSubjectCodeAndClassCodeLength());
                        results_PeriodCode.Add(ttdfFilename, ttdf.ValidatePeriodCodes());
                        results_RoomCode.Add(ttdfFilename, ttdf.ValidateRoomCodes());
                        results_StudentCode.Add(ttdfFilename, ttdf.ValidateStudentCodes());
                        results_TeacherCode.Add(ttdfFilename, ttdf.ValidateTeacherCodes());
                        results_YardSessions.Add(ttdfFilename, ttdf.ValidateYardDutyCodes());
                        break;
                }
            }

            // Export is allowed only when every category checked for this SMS holds no message in
            // any file. One message in one file blocks export for all files.
            switch (((App)Application.Current).SMS)
            {
                case "compass":
                    // SelectMany flattens the message lists of all files, so Any() is true if any
                    // single file has at least one issue.
                    canExport = !results_Period_Times.Values.SelectMany(x => x).Any() &&
                                !results_SubjectCode.Values.SelectMany(x => x).Any() &&
                                !results_SubjectName.Values.SelectMany(x => x).Any() &&
                                !results_SubjectCode_ClassCode.Values.SelectMany(x => x).Any() &&
                                !results_RoomCode.Values.SelectMany(x => x).Any() &&
                                !results_PeriodCode.Values.SelectMany(x => x).Any() &&
                                !results_StudentCode.Values.SelectMany(x => x).Any() &&
                                !results_TeacherCode.Values.SelectMany(x => x).Any() &&
                                !results_ClassCode.Values.SelectMany(x => x).Any() &&
                                !results_YardSessions.Values.SelectMany(x => x).Any();
                    break;
                case "iwise":
                    canExport = !results_Period_Times.Values.SelectMany(x => x).Any() &&
                                !results_SubjectCode.Values.SelectMany(x => x).Any() &&
                                !results_PeriodCode.Values.SelectMany(x => x).Any() &&
                                !results_StudentCode.Values.SelectMany(x => x).Any() &&
                                !results_TeacherCode.Values.SelectMany(x => x).Any() &&
                                !results_YardSessions.Values.SelectMany(x => x).Any();
                    break;
                default:
                    canExport = !results_Period_Times.Values.SelectMany(x => x).Any() &&
                                !results_SubjectCode.Values.SelectMany(x => x).Any() &&
                                !results_SubjectCode_ClassCode.Values.SelectMany(x => x).Any() &&
                                !results_RoomCode.Values.SelectMany(x => x).Any() &&
                                !results_PeriodCode.Values.SelectMany(x => x).Any() &&
                                !results_StudentCode.Values.SelectMany(x => x).Any() &&
                                !results_TeacherCode.Values.SelectMany(x => x).Any() &&
                                !results_YardSessions.Values.SelectMany(x => x).Any();
                    break;
            }

            // Every export button shares the same flag, whichever SMS is active, including both
            // the LISS and the Compass class buttons.
            btnExportClasses_liss.IsEnabled = canExport;
            btnExportClasses_compass.IsEnabled = canExport;
            btnExportStudentClasses.IsEnabled = canExport;
            btnExportAllClasses.IsEnabled = canExport;
            btnTimetableClasses.IsEnabled = canExport;
            btnExportDeltasAndTimetable.IsEnabled = canExport;

            // The report is written only when export is blocked. Its section order differs from
            // the order in which the checks run, so period times and period codes are listed
            // first.
            if (!canExport)
            {
                AddConnectionHistoryErrorItem("Timetable Data Integrity Check");

                // A section is shown only if some file has messages in it. Once it is shown, every
                // file in that category is listed, so a file with an empty list still adds its
                // label and an empty item.
                if (results_Period_Times.Values.SelectMany(x => x).Any())
                {
                    // The blank error item separates this section from the one above it.
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Period Time Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_Period_Times)
                    {
                        // A file heading is written only when there are several files, since a
                        // single file's key is empty.
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        // All of one file's messages for this category go into a single item, one
                        // per line.
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                if (results_PeriodCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Period Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_PeriodCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Yard duty issues are listed third, before class and subject issues, even though
                // they were checked last.
                if (results_YardSessions.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Yard Duty Session Code Issues");

                    foreach (KeyValuePair<string, List<string>> kvp in results_YardSessions)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // This section can only have content under "compass", the one branch that fills
                // results_ClassCode.
                if (results_ClassCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Class Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_ClassCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                if (results_SubjectCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Subject Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_SubjectCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Subject name issues come only from the Compass branch. Other SMS values never
                // add to this dictionary.
                if (results_SubjectName.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Subject Name Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_SubjectName)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // This section reports the combined subject code and class code length check,
                // which the Compass and default branches share.
                if (results_SubjectCode_ClassCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Subject Class Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_SubjectCode_ClassCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                if (results_RoomCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Room Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_RoomCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                if (results_StudentCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Student Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_StudentCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                if (results_TeacherCode.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Teacher Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in results_TeacherCode)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }
            }
        }
    }
}
