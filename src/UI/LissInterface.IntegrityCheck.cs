/*
 * Validates every active timetable development file against the rule set chosen by the App's SMS
 * value, and enables or disables the export buttons based on the result. For each file it runs
 * that SMS's validators and stores their messages in one dictionary per issue category, keyed by a
 * label for the file. A single flag is then derived: export is allowed only if every list in every
 * category the chosen branch fills is empty. When export is blocked, each category that has any
 * message is written to the connection history as a heading, followed by each file's label and its
 * joined messages.
 */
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
            // The file list is read once, and its count decides below whether labels carry file
            // names. With zero files no dictionary gets an entry, so canExport ends up true and
            // every export button is enabled.
            List<TimetableDevelopmentFile> timetableFiles = getActiveTimetableDevelopmentFiles();

            // Assigned in every arm of the second switch, default included, so it is always set
            // before the buttons read it.
            bool canExport;

            // Each category maps a file label to that file's messages for the category. A category
            // a branch does not fill stays empty, so it neither blocks export nor prints a
            // section. subjectNameIssues and classCodeIssues are filled only under compass;
            // roomCodeIssues and subjectClassCodeIssues are filled under compass and default.
            Dictionary<string, List<string>> periodTimeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> subjectCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> classCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> subjectClassCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> subjectNameIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> periodCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> roomCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> studentCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> teacherCodeIssues = new Dictionary<string, List<string>>();
            Dictionary<string, List<string>> yardDutyCodeIssues = new Dictionary<string, List<string>>();

            string fileLabel;

            foreach (TimetableDevelopmentFile timetableFile in timetableFiles)
            {
                // With one file the label is an empty string, which the report uses to skip the
                // per-file heading. With two or more files it is the file name plus its start and
                // finish dates, giving one key per file in each dictionary. Labels must differ
                // between files, because Dictionary.Add throws ArgumentException on a repeated
                // key.
                fileLabel = timetableFiles.Count <= 1 ? string.Empty : timetableFile.Filename + " (" + timetableFile.StartDate.ToShortDateString() + " - " + timetableFile.FinishDate.ToShortDateString() + ")";

                // The SMS value selects which validators run. The same value is read again after
                // the loop to choose the matching export test, so both switches must list the same
                // cases.
                switch (((App)Application.Current).SMS)
                {
                    case "compass":
                        periodTimeIssues.Add(fileLabel, timetableFile.ValidatePeriodTimes_Compass());

                        // Character and length findings are concatenated into one list so both
                        // appear under the single Subject Code heading, character findings first.
                        List<string> subjectCodeResults = new List<string>();
                        subjectCodeResults.AddRange(timetableFile.ValidateSubjectCodeCharacters_Compass());
                        subjectCodeResults.AddRange(timetableFile.ValidateSubjectCodeLength_Compass());
                        subjectCodeIssues.Add(fileLabel, subjectCodeResults);

                        classCodeIssues.Add(fileLabel, timetableFile.ValidateClassCodeSuffix_Compass());

                        // Three subject name checks are merged in order: required characters, then
                        // length, then duplication.
                        List<string> subjectNameResults = new List<string>();
                        subjectNameResults.AddRange(timetableFile.ValidateSubjectNameRequiredCharacters_Compass());
                        subjectNameResults.AddRange(timetableFile.ValidateSubjectNameLength_Compass());
                        subjectNameResults.AddRange(timetableFile.ValidateSubjectNameDuplication_Compass());
                        subjectNameIssues.Add(fileLabel, subjectNameResults);

                        subjectClassCodeIssues.Add(fileLabel, timetableFile.ValidateSubjectCodeAndClassCodeLength());

                        // The generic period code check runs first, followed by the two
                        // compass-specific ones, and all their results share one list.
                        List<string> periodCodeResults = new List<string>();
                        periodCodeResults.AddRange(timetableFile.ValidatePeriodCodes());
                        periodCodeResults.AddRange(timetableFile.ValidatePeriodCode_Compass());
                        periodCodeResults.AddRange(timetableFile.ValidatePeriodCodeFirstLetter_Compass());
                        periodCodeIssues.Add(fileLabel, periodCodeResults);

                        roomCodeIssues.Add(fileLabel, timetableFile.ValidateRoomCodes());
                        studentCodeIssues.Add(fileLabel, timetableFile.ValidateStudentCodes());
                        teacherCodeIssues.Add(fileLabel, timetableFile.ValidateTeacherCodes());
                        yardDutyCodeIssues.Add(fileLabel, timetableFile.ValidateYardDutyCodes());
                        break;
                    case "iwise":
                        periodTimeIssues.Add(fileLabel, timetableFile.ValidatePeriodTimes());
                        // iwise uses the combined subject code validator rather than the
                        // length-only one used by default, and runs no room, class code, subject
                        // name or subject class checks.
                        subjectCodeIssues.Add(fileLabel, timetableFile.ValidateSubjectCodes());
                        periodCodeIssues.Add(fileLabel, timetableFile.ValidatePeriodCodes());
                        studentCodeIssues.Add(fileLabel, timetableFile.ValidateStudentCodes());
                        teacherCodeIssues.Add(fileLabel, timetableFile.ValidateTeacherCodes());
                        yardDutyCodeIssues.Add(fileLabel, timetableFile.ValidateYardDutyCodes());
                        break;
                    // Any SMS value other than "compass" or "iwise" gets this rule set.
                    default:
                        periodTimeIssues.Add(fileLabel, timetableFile.ValidatePeriodTimes());
                        subjectCodeIssues.Add(fileLabel, timetableFile.ValidateSubjectCodeLength());
                        subjectClassCodeIssues.Add(fileLabel, timetableFile.ValidateSubjectCodeAndClassCodeLength());
                        periodCodeIssues.Add(fileLabel, timetableFile.ValidatePeriodCodes());
                        roomCodeIssues.Add(fileLabel, timetableFile.ValidateRoomCodes());
                        studentCodeIssues.Add(fileLabel, timetableFile.ValidateStudentCodes());
                        teacherCodeIssues.Add(fileLabel, timetableFile.ValidateTeacherCodes());
                        yardDutyCodeIssues.Add(fileLabel, timetableFile.ValidateYardDutyCodes());
                        break;
                }
            }

            // Export is allowed only when flattening every checked category's per-file lists
            // yields no message at all. A single message in any checked category disables export.
            switch (((App)Application.Current).SMS)
            {
                case "compass":
                    canExport = !periodTimeIssues.Values.SelectMany(x => x).Any() &&
                                !subjectCodeIssues.Values.SelectMany(x => x).Any() &&
                                !subjectNameIssues.Values.SelectMany(x => x).Any() &&
                                !subjectClassCodeIssues.Values.SelectMany(x => x).Any() &&
                                !roomCodeIssues.Values.SelectMany(x => x).Any() &&
                                !periodCodeIssues.Values.SelectMany(x => x).Any() &&
                                !studentCodeIssues.Values.SelectMany(x => x).Any() &&
                                !teacherCodeIssues.Values.SelectMany(x => x).Any() &&
                                !classCodeIssues.Values.SelectMany(x => x).Any() &&
                                !yardDutyCodeIssues.Values.SelectMany(x => x).Any();
                    break;
                case "iwise":
                    // Only the six categories the iwise branch fills are tested; the others are
                    // always empty under iwise.
                    canExport = !periodTimeIssues.Values.SelectMany(x => x).Any() &&
                                !subjectCodeIssues.Values.SelectMany(x => x).Any() &&
                                !periodCodeIssues.Values.SelectMany(x => x).Any() &&
                                !studentCodeIssues.Values.SelectMany(x => x).Any() &&
                                !teacherCodeIssues.Values.SelectMany(x => x).Any() &&
                                !yardDutyCodeIssues.Values.SelectMany(x => x).Any();
                    break;
                default:
                    // Same test as compass minus subject names and class codes, which the default
                    // branch never fills.
                    canExport = !periodTimeIssues.Values.SelectMany(x => x).Any() &&
                                !subjectCodeIssues.Values.SelectMany(x => x).Any() &&
                                !subjectClassCodeIssues.Values.SelectMany(x => x).Any() &&
                                !roomCodeIssues.Values.SelectMany(x => x).Any() &&
                                !periodCodeIssues.Values.SelectMany(x => x).Any() &&
                                !studentCodeIssues.Values.SelectMany(x => x).Any() &&
                                !teacherCodeIssues.Values.SelectMany(x => x).Any() &&
                                !yardDutyCodeIssues.Values.SelectMany(x => x).Any();
                    break;
            }

            // The buttons are set on both outcomes, so a passing run re-enables buttons that an
            // earlier failing run disabled.
            btnExportClasses_liss.IsEnabled = canExport;
            btnExportClasses_compass.IsEnabled = canExport;
            btnExportStudentClasses.IsEnabled = canExport;
            btnExportAllClasses.IsEnabled = canExport;
            btnTimetableClasses.IsEnabled = canExport;
            btnExportDeltasAndTimetable.IsEnabled = canExport;

            // The report is written only when export is blocked; a passing run adds nothing to the
            // connection history.
            if (!canExport)
            {
                // Sections follow a fixed order that differs from the validation order: period
                // times, period codes, yard duty, class codes, subject codes, subject names,
                // subject class, rooms, students, teachers.
                AddConnectionHistoryErrorItem("Timetable Data Integrity Check");

                if (periodTimeIssues.Values.SelectMany(x => x).Any())
                {
                    // The empty error item acts as a spacer before each section heading.
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Period Time Issues");
                    // Every file in the category is listed, not only those with messages. A file
                    // with an empty list still gets its label and an empty integrity item, since
                    // string.Join of no strings gives an empty string.
                    foreach (KeyValuePair<string, List<string>> kvp in periodTimeIssues)
                    {
                        // The empty single-file label is skipped so no blank file heading appears.
                        // A file's messages are joined with newlines into one integrity item.
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Under compass, each file's period code block starts with the generic check's
                // messages, followed by the two compass-specific ones.
                if (periodCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Period Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in periodCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // ValidateYardDutyCodes runs under every SMS branch, so this section can appear
                // for any SMS value.
                if (yardDutyCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Yard Duty Session Code Issues");

                    foreach (KeyValuePair<string, List<string>> kvp in yardDutyCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // This section can only have content under "compass", the one branch that fills
                // classCodeIssues.
                if (classCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Class Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in classCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Under compass this section lists character findings before length findings for
                // each file, as merged above.
                if (subjectCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Subject Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in subjectCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Only compass fills subject names, so this section appears only for that SMS.
                if (subjectNameIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Subject Name Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in subjectNameIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Fed from the subject code and class code length check, which runs under compass
                // and default.
                if (subjectClassCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Subject Class Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in subjectClassCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Room code messages exist only under compass and default; under iwise this
                // section never appears.
                if (roomCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Room Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in roomCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // Student and teacher code checks run under every SMS branch, so these two
                // sections can appear whatever the SMS value.
                if (studentCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Student Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in studentCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }

                // This is the last section; after it the method ends with the history as written
                // above.
                if (teacherCodeIssues.Values.SelectMany(x => x).Any())
                {
                    AddConnectionHistoryErrorItem("");
                    AddConnectionHistoryErrorItem("Teacher Code Issues");
                    foreach (KeyValuePair<string, List<string>> kvp in teacherCodeIssues)
                    {
                        if (!string.IsNullOrEmpty(kvp.Key)) AddConnectionHistoryArchiveItem(kvp.Key);
                        AddConnectionHistoryIntegrityItem(string.Join("\n", kvp.Value));
                    }
                }
            }
        }
    }
}
