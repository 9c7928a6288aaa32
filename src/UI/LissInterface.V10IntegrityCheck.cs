/*
 * Checks a V10 timetable file against the rule set for the school management system named in the
 * App, enables or disables the export buttons from the result, and writes any issues to the
 * connection history log. It also fills the Daily Organiser totals and tallies from _dataFile,
 * lists the published timetable files, and passes the active timetable to DisplayClassData. Each
 * connection history helper calls RecordResult with its own colour and highlight flag and then
 * scrolls the log to the end. The student and class filters are predicates that SetStudentData and
 * SetClassData apply to the full item lists to rebuild each grid's source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;

namespace LISSDataManager1V0.UI
{
   /// <summary>
   /// The V10 integrity check, the Daily Organiser totals, the connection history and the
   /// student and class filters of the LissInterface screen.
   /// </summary>
   public partial class LissInterface: UserControl
   {
      /// <summary>
      /// Runs two switches on the same SMS value: the first fills the issue dictionaries, and the
      /// second decides validity and sets the export buttons. Every entry is added under the key
      /// "", so the archive subheading branches below never fire for these entries. A dictionary
      /// that a system's branch never fills stays empty and counts as no issues. For example, the
      /// "iwise" branch never checks room codes, so room codes can never block export for that
      /// system.
      /// </summary>
      private void RunV10IntegrityCheck(TimetableDevelopmentV10File ttblFile)
      {
         // Each dictionary maps a subheading (printed as an archive item when not empty) to lines
         // of issue text. Each dictionary gets at most one entry, so Add with the same "" key
         // never throws here.
         Dictionary<string, List<string>> periodTimeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> subjectCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> subjectNameIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> subjectClassCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> classCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> periodCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> roomCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> studentCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> teacherCodeIssues = new Dictionary<string, List<string>>();
         Dictionary<string, List<string>> yardDutyCodeIssues = new Dictionary<string, List<string>>();

         // App lower-cases the system name, so the cases are lower case. Any value other than
         // "compass" or "iwise" falls through to the default rule set.
         switch (((App)Application.Current).SMS)
         {
            case "compass":
               periodTimeIssues.Add("", ttblFile.ValidatePeriodTimes_Compass());
               // The character and length checks are merged into one list so that both print under
               // the single "Subject Code Issues" heading.
               List<string> compassSubjectCodeIssueList = new List<string>();
               compassSubjectCodeIssueList.AddRange(ttblFile.ValidateSubjectCodeCharacters_Compass());
               compassSubjectCodeIssueList.AddRange(ttblFile.ValidateSubjectCodeLength_Compass());
               subjectCodeIssues.Add("", compassSubjectCodeIssueList);
               // Class code checks are only added for Compass, so the "Class Code Issues" section
               // can only appear for that system.
               classCodeIssues.Add("", ttblFile.ValidateClassCodeSuffix_Compass());
               List<string> compassSubjectNameIssueList = new List<string>();
               compassSubjectNameIssueList.AddRange(ttblFile.ValidateSubjectNameRequiredCharacters_Compass());
               compassSubjectNameIssueList.AddRange(ttblFile.ValidateSubjectNameLength_Compass());
               compassSubjectNameIssueList.AddRange(ttblFile.ValidateSubjectNameDuplication_Compass());
               subjectNameIssues.Add("", compassSubjectNameIssueList);
               subjectClassCodeIssues.Add("", ttblFile.ValidateSubjectCodeAndClassCodeLength());
               // The general period code check and both Compass-specific checks share one list and
               // print under one heading.
               List<string> compassPeriodCodeIssueList = new List<string>();
               compassPeriodCodeIssueList.AddRange(ttblFile.ValidatePeriodCodes());
               compassPeriodCodeIssueList.AddRange(ttblFile.ValidatePeriodCode_Compass());
               compassPeriodCodeIssueList.AddRange(ttblFile.ValidatePeriodCodeFirstLetter_Compass());

               periodCodeIssues.Add("", compassPeriodCodeIssueList);
               roomCodeIssues.Add("", ttblFile.ValidateRoomCodes());
               studentCodeIssues.Add("", ttblFile.ValidateStudentCodes());
               teacherCodeIssues.Add("", ttblFile.ValidateTeacherCodes());
               yardDutyCodeIssues.Add("", ttblFile.ValidateYardDutyCodes());
               break;

            // This rule set has no room, class code, subject name or subject/class code checks.
            // Those dictionaries stay empty.
            case "iwise":
               periodTimeIssues.Add("", ttblFile.ValidatePeriodTimes());
               subjectCodeIssues.Add("", ttblFile.ValidateSubjectCodes());
               periodCodeIssues.Add("", ttblFile.ValidatePeriodCodes());
               studentCodeIssues.Add("", ttblFile.ValidateStudentCodes());
               teacherCodeIssues.Add("", ttblFile.ValidateTeacherCodes());
               yardDutyCodeIssues.Add("", ttblFile.ValidateYardDutyCodes());

               break;

            // This is the default rule set. Subject codes get only the length check, and there are
            // no class code or subject name checks.
            default:
               periodTimeIssues.Add("", ttblFile.ValidatePeriodTimes());
               subjectCodeIssues.Add("", ttblFile.ValidateSubjectCodeLength());
               subjectClassCodeIssues.Add("", ttblFile.ValidateSubjectCodeAndClassCodeLength());
               periodCodeIssues.Add("", ttblFile.ValidatePeriodCodes());
               roomCodeIssues.Add("", ttblFile.ValidateRoomCodes());
               studentCodeIssues.Add("", ttblFile.ValidateStudentCodes());
               teacherCodeIssues.Add("", ttblFile.ValidateTeacherCodes());
               yardDutyCodeIssues.Add("", ttblFile.ValidateYardDutyCodes());
               
               break;
         }

         // Every path of the switch below assigns isValid, because the switch has a default
         // branch.
         bool isValid;
         switch (((App)Application.Current).SMS)
         {
            case "compass":
               // If any listed category has an issue, the ternary gives false; otherwise it gives
               // true only when the yard duty list is also empty. The net effect is that the
               // result is true only when every category is empty. For example, one room code
               // issue makes compassIsValid false and disables all six buttons below.
               bool compassIsValid = periodTimeIssues.Values.SelectMany(x => x).Any() || subjectCodeIssues.Values.SelectMany(x => x).Any() || subjectNameIssues.Values.SelectMany(x => x).Any() || subjectClassCodeIssues.Values.SelectMany(x => x).Any() || roomCodeIssues.Values.SelectMany(x => x).Any() || periodCodeIssues.Values.SelectMany(x => x).Any() || studentCodeIssues.Values.SelectMany(x => x).Any() || teacherCodeIssues.Values.SelectMany(x => x).Any() || classCodeIssues.Values.SelectMany(x => x).Any()
                  ? false
                  : !yardDutyCodeIssues.Values.SelectMany(x => x).Any();
               isValid = compassIsValid;
               // All three branches set the same six buttons to the same flag. A button added to
               // one branch has to be added to the others too.
               btnExportClasses_liss.IsEnabled = compassIsValid;
               btnExportClasses_compass.IsEnabled = compassIsValid;
               btnExportStudentClasses.IsEnabled = compassIsValid;
               btnExportAllClasses.IsEnabled = compassIsValid;
               btnTimetableClasses.IsEnabled = compassIsValid;
               btnExportDeltasAndTimetable.IsEnabled = compassIsValid;
               break;

            case "iwise":
               // The subject name, subject/class code, room and class code dictionaries are left
               // out of this test. The first switch never fills them for "iwise".
               bool iwiseIsValid = periodTimeIssues.Values.SelectMany(x => x).Any() || subjectCodeIssues.Values.SelectMany(x => x).Any() || periodCodeIssues.Values.SelectMany(x => x).Any() || studentCodeIssues.Values.SelectMany(x => x).Any() || teacherCodeIssues.Values.SelectMany(x => x).Any() ? false : !yardDutyCodeIssues.Values.SelectMany(x => x).Any();
               isValid = iwiseIsValid;
               btnExportClasses_liss.IsEnabled = iwiseIsValid;
               btnExportClasses_compass.IsEnabled = iwiseIsValid;
               btnExportStudentClasses.IsEnabled = iwiseIsValid;
               btnExportAllClasses.IsEnabled = iwiseIsValid;
               btnTimetableClasses.IsEnabled = iwiseIsValid;
               btnExportDeltasAndTimetable.IsEnabled = iwiseIsValid;
               break;

            default:
               // The subject name and class code dictionaries are left out. The default branch
               // above never fills them.
               bool adminIsValid = periodTimeIssues.Values.SelectMany(x => x).Any() || subjectCodeIssues.Values.SelectMany(x => x).Any() || subjectClassCodeIssues.Values.SelectMany(x => x).Any() || roomCodeIssues.Values.SelectMany(x => x).Any() || periodCodeIssues.Values.SelectMany(x => x).Any() || studentCodeIssues.Values.SelectMany(x => x).Any() || teacherCodeIssues.Values.SelectMany(x => x).Any() ? false : !yardDutyCodeIssues.Values.SelectMany(x => x).Any();
               isValid = adminIsValid;
               btnExportClasses_liss.IsEnabled = adminIsValid;
               btnExportClasses_compass.IsEnabled = adminIsValid;
               btnExportStudentClasses.IsEnabled = adminIsValid;
               btnExportAllClasses.IsEnabled = adminIsValid;
               btnTimetableClasses.IsEnabled = adminIsValid;
               btnExportDeltasAndTimetable.IsEnabled = adminIsValid;
               break;
         }

         // A clean file writes nothing to the history. The buttons have already been enabled
         // above.
         if (isValid)
         {
            return;
         }

         // One error heading is written for the whole check. Each category that has issues then
         // adds a blank error line, its own title, and its issue text.
         AddConnectionHistoryErrorItem("Timetable Data Integrity Check");

         // Sections print in this fixed order, which differs from the order the checks ran in:
         // period time, period code, yard duty, class code, subject code, subject name,
         // subject/class code, room, student, teacher.
         if (periodTimeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Period Time Issues");
            foreach (KeyValuePair<string, List<string>> studentClass in periodTimeIssues)
            {
               if (!string.IsNullOrEmpty(studentClass.Key))
               {
                  AddConnectionHistoryArchiveItem(studentClass.Key);
               }

               // All of an entry's issues are joined with newlines into one plain black item, not
               // one item per issue.
               AddConnectionHistoryIntegrityItem(string.Join("\n", studentClass.Value));
            }
         }

         if (periodCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Period Code Issues");
            foreach (KeyValuePair<string, List<string>> periodCode in periodCodeIssues)
            {
               if (!string.IsNullOrEmpty(periodCode.Key))
               {
                  AddConnectionHistoryArchiveItem(periodCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", periodCode.Value));
            }
         }

         if (yardDutyCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Yard Duty Session Code Issues");
            foreach (KeyValuePair<string, List<string>> yardDutySessionCode in yardDutyCodeIssues)
            {
               if (!string.IsNullOrEmpty(yardDutySessionCode.Key))
               {
                  AddConnectionHistoryArchiveItem(yardDutySessionCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", yardDutySessionCode.Value));
            }
         }

         if (classCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Class Code Issues");
            foreach (KeyValuePair<string, List<string>> classCode in classCodeIssues)
            {
               if (!string.IsNullOrEmpty(classCode.Key))
               {
                  AddConnectionHistoryArchiveItem(classCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", classCode.Value));
            }
         }

         if (subjectCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Subject Code Issues");
            foreach (KeyValuePair<string, List<string>> subjectCode in subjectCodeIssues)
            {
               if (!string.IsNullOrEmpty(subjectCode.Key))
               {
                  AddConnectionHistoryArchiveItem(subjectCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", subjectCode.Value));
            }
         }

         if (subjectNameIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Subject Name Issues");
            foreach (KeyValuePair<string, List<string>> subjectName in subjectNameIssues)
            {
               if (!string.IsNullOrEmpty(subjectName.Key))
               {
                  AddConnectionHistoryArchiveItem(subjectName.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", subjectName.Value));
            }
         }

         if (subjectClassCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Subject Class Issues");
            foreach (KeyValuePair<string, List<string>> subjectClassCode in subjectClassCodeIssues)
            {
               if (!string.IsNullOrEmpty(subjectClassCode.Key))
               {
                  AddConnectionHistoryArchiveItem(subjectClassCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", subjectClassCode.Value));
            }
         }

         if (roomCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Room Code Issues");
            foreach (KeyValuePair<string, List<string>> roomCode in roomCodeIssues)
            {
               if (!string.IsNullOrEmpty(roomCode.Key))
               {
                  AddConnectionHistoryArchiveItem(roomCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", roomCode.Value));
            }
         }

         if (studentCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Student Code Issues");
            foreach (KeyValuePair<string, List<string>> studentCode in studentCodeIssues)
            {
               if (!string.IsNullOrEmpty(studentCode.Key))
               {
                  AddConnectionHistoryArchiveItem(studentCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", studentCode.Value));
            }
         }

         if (teacherCodeIssues.Values.SelectMany(x => x).Any())
         {
            AddConnectionHistoryErrorItem("");
            AddConnectionHistoryErrorItem("Teacher Code Issues");
            foreach (KeyValuePair<string, List<string>> teacherCode in teacherCodeIssues)
            {
               if (!string.IsNullOrEmpty(teacherCode.Key))
               {
                  AddConnectionHistoryArchiveItem(teacherCode.Key);
               }

               AddConnectionHistoryIntegrityItem(string.Join("\n", teacherCode.Value));
            }
         }
      }

      /// <summary>
      /// Every member access casts _dataFile to DailyOrganiserFile, so this method must only be
      /// called when _dataFile holds that type. Otherwise the first cast throws
      /// InvalidCastException.
      /// </summary>
      private void InitialiseDailyOrganiserData()
      {
         statusDates.Visibility = Visibility.Visible;
         statusDates.Content = "Date: " + ((DailyOrganiserFile)_dataFile).StartDate.ToShortDateString();

         // The totals are strings that are shown as they are. The tallies are built by string
         // concatenation, so a file reporting 3, 1 and 2 shows "3 replacements, 1 cancellations, 2
         // room changes".
         tbReplacementsTotal.Text = ((DailyOrganiserFile)_dataFile).RepsAndCancelsTotal;
         tbReplacementTallies.Text = ((DailyOrganiserFile)_dataFile).RepTotal
                                     + " replacements, "
                                     + ((DailyOrganiserFile)_dataFile).CancelTotal
                                     + " cancellations, "
                                     + ((DailyOrganiserFile)_dataFile).RoomChangeTotal
                                     + " room changes";
         tbAbsencesTotal.Text = ((DailyOrganiserFile)_dataFile).AbsenceAndActTotal;

         tbAbsenceTallies.Text = ((DailyOrganiserFile)_dataFile).AbsenceTotal
                                 + " teacher absences, "
                                 + ((DailyOrganiserFile)_dataFile).ActTotal
                                 + " student activities";

         // Export buttons are enabled by text comparison with "0". A total of "0" disables a
         // button, and any other text enables it.
         btnExportAbsences.IsEnabled = ((DailyOrganiserFile)_dataFile).AbsenceAndActTotal != "0";
         btnExportReplacements.IsEnabled = ((DailyOrganiserFile)_dataFile).RepsAndCancelsTotal != "0";
         // RunV10IntegrityCheck also sets btnExportDeltasAndTimetable, so whichever of the two
         // runs last decides its final state.
         btnExportDeltasAndTimetable.IsEnabled = ((DailyOrganiserFile)_dataFile).RepsAndCancelsTotal != "0";

         // For Compass, the absence/activity and upload-all rows collapse to zero height. For
         // other systems, each row gets a 60-star share of the grid.
         absAndActivityCtrls.Height = ((App)Application.Current).SMS == "compass" ? new GridLength(0) : new GridLength(60, GridUnitType.Star);
         uploadAllCtrls.Height = ((App)Application.Current).SMS == "compass" ? new GridLength(0) : new GridLength(60, GridUnitType.Star);

         // Missing timetables for some dates are only logged. Loading continues with whatever data
         // the file holds.
         if (((DailyOrganiserFile)_dataFile).hasErrors)
         {
            AddConnectionHistoryErrorItem("A valid timetable for some dates could not be found.");
         }

         // With no active timetable, the timetable upload row is hidden. The method returns before
         // the published file list, the teacher export tab and the class data are touched.
         if (((DailyOrganiserFile)_dataFile).activeTimetableFile == null)
         {
            timetableUploadCtrls.Height = new GridLength(0);
            return;
         }

         AddConnectionHistorySuccessItem("Active published timetables files");
         foreach (ArchiveFile file in ((DailyOrganiserFile)_dataFile).PublishFiles)
         {
            // Each published file is listed as its start date and time in "dd/MM/yyyy HH:mm:ss"
            // form, then " :: ", then its file path.
            AddConnectionHistorySuccessItem(file.StartDate.ToString("dd/MM/yyyy HH:mm:ss") + " :: " + file.FilePath);
         }

         teacherexportTab.Visibility = Visibility.Visible;

         // Class display is driven by the active timetable file rather than by the Daily Organiser
         // data itself.
         DisplayClassData(((DailyOrganiserFile)_dataFile).activeTimetableFile);
      }

      //---Connection History------

      #region Connection history

      private void AddConnectionHistoryItem(string historyEntry, bool highlight = false)
      {
         // The plain entry is black and not highlighted unless the caller asks for it. Scrolling
         // after each record keeps the newest entry in view.
         RecordResult(historyEntry, Brushes.Black, highlight);
         scroller.ScrollToEnd();
      }

      private void AddConnectionHistoryErrorItem(string historyEntry)
      {
         // Error entries and section headings use firebrick and are always highlighted.
         RecordResult(historyEntry, Brushes.Firebrick, true);
         scroller.ScrollToEnd();
      }

      private void AddConnectionHistoryArchiveItem(string historyEntry)
      {
         // Archive entries are highlighted blue-violet. They mark subheadings inside an integrity
         // section.
         RecordResult(historyEntry, Brushes.BlueViolet, true);
         scroller.ScrollToEnd();
      }

      private void AddConnectionHistorySuccessItem(string historyEntry)
      {
         // Success entries are highlighted green, as used for the published timetable list.
         RecordResult(historyEntry, Brushes.Green, true);
         scroller.ScrollToEnd();
      }

      private void AddConnectionHistoryIntegrityItem(string historyEntry)
      {
         // Integrity detail text is black and never highlighted, so it reads as body text beneath
         // the coloured headings.
         RecordResult(historyEntry, Brushes.Black, false);
         scroller.ScrollToEnd();
      }

      #endregion

      //---Student Data

      #region Student Data

      private bool BuildStudentFilter(LissStudentImportItem item)
      {
         // Each filter is an empty string when unused and then matches everything. A set text
         // filter must appear as a case-sensitive substring of its field. For example, a surname
         // filter "Sm" matches "Smith" but not "smith". Every set filter must match for the item
         // to pass.
         if (_studentIdFilter == string.Empty || item.StudentId.Contains(_studentIdFilter))
         {
            if (_firstNameFilter == string.Empty || item.FirstName.Contains(_firstNameFilter))
            {
               if (_preferredNameFilter == string.Empty || item.PreferedName.Contains(_preferredNameFilter))
               {
                  if (_surnameFilter == string.Empty || item.Surname.Contains(_surnameFilter))
                  {
                     if (_houseFilter == string.Empty || item.House.Contains(_houseFilter))
                     {
                        if (_rollGroupFilter == string.Empty || item.RollGroup.Contains(_rollGroupFilter))
                        {
                           if (_formFilter == string.Empty || item.Form.Contains(_formFilter))
                           {
                              // Gender, unlike the other fields, needs a whole-value match,
                              // ignoring case by lower-casing both sides. A filter "f" matches "F"
                              // but not "Female".
                              return _genderFilter == string.Empty || item.Gender.ToLower().Equals(_genderFilter.ToLower());
                           }
                        }
                     }
                  }
               }
            }
         }

         // Reached as soon as any one of the substring filters fails.
         return false;
      }

      private void SetStudentData()
      {
         // The sublist is rebuilt from the full _studentDataItems each time, so changing one
         // filter never narrows an already filtered list. Refresh makes the grid re-read the new
         // source.
         _studentSublistItems = _studentDataItems.Where(BuildStudentFilter).ToList();
         studentDataGrid.ItemsSource = _studentSublistItems;
         studentDataGrid.Items.Refresh();
      }

      #endregion

      //---Classes---

      #region Classes
      private bool BuildClassFilter(LissClassImportItem item)
      {
         // Dates are formatted as "dd/MM/yyyy" before the substring test, so a partial filter
         // works. For example, "/03/" matches every start date in March of any year.
         if (_classCodeFilter == string.Empty || item.ClassCode.Contains(_classCodeFilter))
         {
            if (_startDateFilter == string.Empty || item.StartDate.ToString("dd/MM/yyyy").Contains(_startDateFilter))
            {
               // The end date uses the same formatted substring rule. All three filters must pass.
               return _endDateFilter == string.Empty || item.EndDate.ToString("dd/MM/yyyy").Contains(_endDateFilter);
            }
         }

         return false;
      }

      private void SetClassData()
      {
         // The class sublist is rebuilt from the full _classDataItems on every call and then bound
         // to the grid, the same way as the student data.
         _classSublistItems = _classDataItems.Where(BuildClassFilter).ToList();
         classesDataGrid.ItemsSource = _classSublistItems;
         classesDataGrid.Items.Refresh();
      }

      #endregion

     
   }
}
