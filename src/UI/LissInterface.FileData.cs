/*
 * Builds the LissInterface tabs by reading records from the loaded file and, for students,
 * teachers and rooms, requesting the matching records from the LISS server. Each of these three
 * follows the same path: build items from `_dataFile`, fetch the server list, merge the two with a
 * comparer, write the counts to the connection history, then set the add and delete buttons and
 * call the matching Set…Data method. When a server request fails, the tab is hidden instead. Class
 * data comes from the file only, while timetable structure comes from the server only.
 * `InitialiseTeacherData` runs the timetable steps in a fixed order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.Comparers;
using LISSDataManager1V0.Comparers.Liss;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ServerActions;
using LISSDataManager1V0.Utilities;

namespace LISSDataManager1V0.UI
{
    /// <summary>
    /// Reads the file's and the LISS server's data into the LissInterface screen.
    /// </summary>
    public partial class LissInterface : UserControl
    {
        //---------------------------------------------------------------------------------
        // Methods

        private void InitialiseStudentData()
        {
            // The flag starts true and each failing step clears it. The server request below still
            // runs after a failed file read, so both failures can appear in the history.
            var success = true;
            statusDates.Visibility =Visibility.Hidden;

            AddConnectionHistoryItem("Reading students in from file...");
            try
            {
            // Any file type other than StudentOptions is cast to StudentOptionsV10File. A file of
            // a third type would throw InvalidCastException, which the catch below records like
            // any other read failure.
            _studentDataItems = _dataFile.FileType == FileType.StudentOptions
                ? ((StudentOptionsFile) _dataFile).BuildLissStudentImportItemsList()
                : ((StudentOptionsV10File) _dataFile).BuildLissStudentImportItemsList();
                AddConnectionHistoryItem("Reading students from file...COMPLETE");
            }
            catch (Exception ex) 
            {
                AddConnectionHistoryErrorItem(Logger.LogException(ex));
                AddConnectionHistoryErrorItem("Reading students from file...FAILED");
                success = false;
            }
           

            AddConnectionHistoryItem("Requesting Students from LISS server...");
            var lissStudentItems = new List<LissStudentImportItem>();
            try
            {
              lissStudentItems.AddRange(
                    LissServerActions.ImportStudents(LissConnectionSettings));
               AddConnectionHistoryItem("LISS students request...COMPLETE");
            }
            catch (Exception ex) 
            {
                AddConnectionHistoryErrorItem(Logger.LogException(ex));
                AddConnectionHistoryErrorItem("LISS students data unavailable");
                // A failed file read or server request hides the students tab. Comparing against an
                // empty server list would report every file student as new.
                success = false;
            }


            // The comparer runs only when both the file read and the server request succeeded.
            if (success)
            {
                AddConnectionHistoryItem("Comparing student data...");
                ComparerResult comparerResult = LissStudentDataComparer.MergeDataLists(
                   _studentDataItems, lissStudentItems);
                AddConnectionHistoryItem("Comparing data...COMPLETE");
                AddConnectionHistoryItem("New students - " + comparerResult.newItems, true);
                AddConnectionHistoryItem("Changed students - " + comparerResult.changedItems, true);
                AddConnectionHistoryItem("Remaining students - " + comparerResult.unchangedItems, true);
                // The add button is shown when at least one item is new or changed. For example,
                // counts of 3 new, 0 changed and 10 remaining show both buttons, while 0, 0 and 10
                // show only the delete button.
                btnAddStudents.Visibility = ((comparerResult.newItems > 0 || comparerResult.changedItems > 0) ? Visibility.Visible : Visibility.Collapsed);
                // The delete button depends only on the "remaining" count that the comparer
                // reports as unchangedItems.
                btnDeleteStudents.Visibility = ((comparerResult.unchangedItems > 0) ? Visibility.Visible : Visibility.Collapsed);
                SetStudentData();
            }
            else
            {
                // The tab is deselected before it is hidden, so a hidden tab is not left as the
                // current selection.
                studentsImportTab.IsSelected = false;
                studentsImportTab.Visibility =Visibility.Hidden;
            }
         
        }


        private void InitialiseClassData(TimetableDevelopmentFile[] dataFiles)
        {
            // On null or empty input the method returns before clearing `_classDataItems`, so any
            // earlier class items stay in place and no integrity check runs.
            if (dataFiles == null || dataFiles.Length == 0)
            {
                return;
            }
            _classDataItems.Clear();
            // Items from every file go into one list. The history messages are written once for
            // each file.
            foreach (var file in dataFiles)
            {
                AddConnectionHistoryItem("Reading classes and yard duties in from file(s)...");
                _classDataItems.AddRange(file.BuildClassImportItemsList());
                // Items are grouped by ClassCode and the first of each group is kept, so an
                // earlier file wins. If the first file and a later file both hold class 7MA, only
                // the first file's 7MA survives. Deduplicating after every file keeps the list
                // free of repeated codes.
                _classDataItems = _classDataItems.GroupBy(x => x.ClassCode).Select(y => y.FirstOrDefault()).ToList();
                AddConnectionHistoryItem("Reading classes and yard duties from file(s)...COMPLETE");
            }

            // The merged class list is handed on first, and the integrity check runs only after
            // it.
            SetClassData();

            RunIntegrityCheck();

            // Archived timetables are listed only when there are two or more. A single published
            // file adds nothing to the history.
            if (_publishedFiles != null && _publishedFiles.Count > 1)
            {
                AddConnectionHistoryArchiveItem("Multiple archived timetables found");
                foreach (var published in _publishedFiles)
                {
                    AddConnectionHistoryArchiveItem(published.Filename + " (" + published.StartDate.ToShortDateString() + " - " + published.FinishDate.ToShortDateString() + ")");
                }
            }

        }

        /// <summary>
        /// This is the single-file counterpart of InitialiseClassData. It has no null guard, so
        /// `dataFile` must be set, and it runs the V10 integrity check on that same file.
        /// </summary>
        private void InitialiseClassV10Data(TimetableDevelopmentV10File dataFile)
        {
            _classDataItems.Clear();

            AddConnectionHistoryItem("Reading classes and yard duties in from file(s)...");
            _classDataItems.AddRange(dataFile.BuildClassImportItemsList());
            // Classes sharing a ClassCode keep only their first occurrence, which matches the
            // multi-file path.
            _classDataItems = _classDataItems.GroupBy(x => x.ClassCode).Select(y => y.FirstOrDefault()).ToList();
            AddConnectionHistoryItem("Reading classes and yard duties from file(s)...COMPLETE");

            SetClassData();

            RunV10IntegrityCheck(dataFile);
        }

        /// <summary>
        /// Handles all timetable data fields.
        /// </summary>
        private void InitialiseTeacherData()
        {

            // The dates bar is shown here and hidden again by InitialiseStudentData, so it appears
            // only for timetable data.
            statusDates.Visibility = Visibility.Visible;
            // V10 files carry their own dates. Other timetable files take theirs from the active
            // timetable development file, which is fetched once for the start date and again for
            // the finish date.
            if (_dataFile.FileType == FileType.TimetableDevelopmentV10)
            {
                 statusDates.Content = "Start Date: " + _dataFile.StartDate.ToShortDateString() + ", Finish Date: " + _dataFile.FinishDate.ToShortDateString();
            }
            else
            {
                statusDates.Content = "Start Date: " + getActiveTimetableDevelopmentFile().StartDate.ToShortDateString() +
                                      ", Finish Date: " + getActiveTimetableDevelopmentFile().FinishDate.ToShortDateString();    
            }
            
          
  
            // The server structure is requested first, then teachers, then rooms, and the class
            // totals are filled last. A server failure in one step hides only that step's tab or
            // message and does not stop the steps that follow.
            DisplayTtStructureData();
            DisplayTeacherStats();
            DisplayRoomStats();
            if (_dataFile.FileType == FileType.TimetableDevelopmentV10)
            {
                DisplayV10ClassData(_dataFile as TimetableDevelopmentV10File);
            }
            else
            {
                DisplayClassData(getActiveTimetableDevelopmentFile());
            }
            
        }

        /// <summary>
        /// Unlike the student path, the file read here sits outside any try, so a failure while
        /// building teacher items goes up to the caller of InitialiseTeacherData.
        /// </summary>
        private void DisplayTeacherStats()
        {
            var success = true;

            AddConnectionHistoryItem("Reading teachers in from file...");
            // Any file type other than TimetableDevelopment is treated as
            // TimetableDevelopmentV10File.
            _teacherDataItems = _dataFile.FileType == FileType.TimetableDevelopment
                ? ((TimetableDevelopmentFile) _dataFile).BuildLissTeacherImportItemsList()
                : ((TimetableDevelopmentV10File) _dataFile).BuildLissTeacherImportItemsList();
            AddConnectionHistoryItem("Reading teachers from file...COMPLETE");

            AddConnectionHistoryItem("Requesting teachers from LISS server...");
            var lissTeacherItems = new List<LissTeacherImportItem>();
            try
            {
                lissTeacherItems.AddRange(
                    LissServerActions.ImportTeachers(LissConnectionSettings));
                AddConnectionHistoryItem("LISS teachers request...COMPLETE");
            }
            catch (Exception ex) 
            {
                AddConnectionHistoryErrorItem(Logger.LogException(ex));
                AddConnectionHistoryErrorItem("LISS teachers data unavailable");
                success = false;
            }

            // As for students, a failed server request skips the comparison and hides the teachers
            // tab. That tab is not deselected first.
            if (success)
            {
                AddConnectionHistoryItem("Comparing teacher data...");
                ComparerResult comparerResult = LissTeacherDataComparer.MergeDataLists(
                    _teacherDataItems, lissTeacherItems);
                AddConnectionHistoryItem("Comparing data...COMPLETE");
                AddConnectionHistoryItem("New teachers - " + comparerResult.newItems, true);
                AddConnectionHistoryItem("Changed teachers - " + comparerResult.changedItems, true);
                AddConnectionHistoryItem("Remaining teachers - " + comparerResult.unchangedItems, true);
                // The add and delete buttons follow the same count rules as the student buttons.
                btnAddTeachers.Visibility = ((comparerResult.newItems > 0 || comparerResult.changedItems > 0) ? Visibility.Visible : Visibility.Collapsed);
              btnDeleteTeachers.Visibility = ((comparerResult.unchangedItems > 0) ? Visibility.Visible : Visibility.Collapsed);
                SetTeacherData();
            }
            else
            {
                teachersImportTab.Visibility =Visibility.Hidden;
            }

           
        }

        private void DisplayRoomStats()
        {
            // Rooms are read and compared only when the application's SMS value is not "iwise".
            // Otherwise the rooms tab is simply hidden.
            if (((App) Application.Current).SMS != "iwise")
            {
            AddConnectionHistoryItem("Reading rooms in from file...");
                 _roomDataItems = _dataFile.FileType == FileType.TimetableDevelopment
                ? ((TimetableDevelopmentFile) _dataFile).BuildLissRoomImportItemsList()
                : ((TimetableDevelopmentV10File) _dataFile).BuildLissRoomImportItemsList();
            AddConnectionHistoryItem("Reading rooms from file...COMPLETE");

            AddConnectionHistoryItem("Requesting rooms from LISS server...");
            var lissRoomItems = new List<LissRoomImportItem>();
            try
            {
                lissRoomItems.AddRange(
                    LissServerActions.ImportRooms(LissConnectionSettings));
                AddConnectionHistoryItem("LISS rooms request...COMPLETE");
            }
            catch (Exception ex)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(ex));
                AddConnectionHistoryErrorItem("LISS rooms data unavailable");
                // As for students and teachers, the rooms tab is hidden rather than compared
                // against a server list that was never read.
                roomsImportTab.Visibility = Visibility.Hidden;
                // The early return skips the comparison and SetRoomData, so `_roomDataItems` keeps
                // the file's rooms without any comparison against the server.
                return;
            }

             
                AddConnectionHistoryItem("Comparing room data...");
                // The comparer takes the file rooms first and the server rooms second, in the same
                // order as the student and teacher merges.
                ComparerResult comparerResult = LissRoomDataComparer.MergeDataLists(_roomDataItems, lissRoomItems );
                AddConnectionHistoryItem("Comparing data...COMPLETE");
                AddConnectionHistoryItem("New rooms - " + comparerResult.newItems, true);
                AddConnectionHistoryItem("Changed rooms - " + comparerResult.changedItems, true);
                AddConnectionHistoryItem("Remaining rooms - " + comparerResult.unchangedItems, true);
             btnAddRooms.Visibility = ((comparerResult.newItems > 0 || comparerResult.changedItems > 0) ? Visibility.Visible : Visibility.Collapsed);
                btnDeleteRooms.Visibility = ((comparerResult.unchangedItems > 0) ? Visibility.Visible : Visibility.Collapsed);
                SetRoomData();
            }
            else
            {
                // This branch is the "iwise" case, where neither the file nor the server is read
                // for rooms.
                roomsImportTab.Visibility =Visibility.Hidden;
            }

        }

        /// <summary>
        /// Fills the timetable summary text from the file's totals, which are strings and so are
        /// shown as they stand.
        /// </summary>
        private void DisplayClassData(TimetableDevelopmentFile ttblFile)
        {
            tbRoomsTotal.Text = ttblFile.RoomTotal;
            // The rooms control row collapses to zero height for "iwise". Otherwise it takes a
            // proportional star height of 60.
            roomsCtrls.Height = ((App) Application.Current).SMS == "iwise" ? new GridLength(0):new GridLength(60,GridUnitType.Star);
            tbClassesTotal_liss.Text = ttblFile.ClassTotal;
            // The LISS and Compass class boxes both show the same file total.
            tbClassesTotal_compass.Text = ttblFile.ClassTotal;
            // Export is disabled only when the total is exactly the string "0". Nothing here
            // enables the button again, so it stays disabled if this runs again with a file that
            // has rooms.
            if (ttblFile.RoomTotal == "0")
            {
                btnExportRooms.IsEnabled = false;
            }
            tbStudentClassTotal.Text = ttblFile.StudentClassTotal;
            // The tallies text joins the file's strings with fixed labels. For example, "400",
            // "6.5" gives "400 students, 6.5 Classes per student (Avg)".
            tbStudentClassTallies.Text = ttblFile.StudentTotal + " students, " + ttblFile.ClassAvg + " Classes per student (Avg)";
            tbTimetableClassTotal.Text = ttblFile.TimetableClassTotal;
            tbTimetableClassTallies.Text = ttblFile.DayTotal + " days, " + ttblFile.PeriodAverage +
                                           " Periods per day (Avg), " + ttblFile.ClassPeriodAverage +
                                           " classes per period (Avg)";
        }

        /// <summary>
        /// This mirrors DisplayClassData step for step but reads the same figures from a V10 file.
        /// </summary>
        private void DisplayV10ClassData(TimetableDevelopmentV10File ttblFile)
        {
            tbRoomsTotal.Text = ttblFile.RoomTotal;
            roomsCtrls.Height = ((App)Application.Current).SMS == "iwise" ? new GridLength(0) : new GridLength(60, GridUnitType.Star);
            tbClassesTotal_liss.Text = ttblFile.ClassTotal;
            tbClassesTotal_compass.Text = ttblFile.ClassTotal;
            if (ttblFile.RoomTotal == "0")
            {
                btnExportRooms.IsEnabled = false;
            }
            tbStudentClassTotal.Text = ttblFile.StudentClassTotal;
            tbStudentClassTallies.Text = ttblFile.StudentTotal + " students, " + ttblFile.ClassAvg + " Classes per student (Avg)";
            tbTimetableClassTotal.Text = ttblFile.TimetableClassTotal;
            tbTimetableClassTallies.Text = ttblFile.DayTotal + " days, " + ttblFile.PeriodAverage +
                                           " Periods per day (Avg), " + ttblFile.ClassPeriodAverage +
                                           " classes per period (Avg)";
        }

        private void DisplayTtStructureData()
        {
            AddConnectionHistoryItem("Requesting timetable structure data from LISS server...");
            // A new collection replaces any earlier one before the request, so a failed request
            // leaves `_ttStructures` empty rather than holding stale data.
            _ttStructures = new TtStructureCollection();
            try
            {
                _ttStructures.AddRange(LissServerActions.ImportTtStructureDetails(LissConnectionSettings));
                AddConnectionHistoryItem("LISS timetable structure data request...COMPLETE");
             
            }
            catch
            {
                AddConnectionHistoryItem("LISS timetable structure data unavailable");
             
            }
        }
    }
}
