/*
 * Drives the class grid's quick edit, the room grid's add, delete, select-all and filter controls,
 * the sliding-scale date pickers, and the sending of bell times to the LISS server. Quick edit
 * takes two steps: while quickEditValue is empty, selecting a cell records it in lastSelectedCell
 * and relabels the button. Once a value is pending, selecting a cell in the same column writes it
 * into that row, and the apply-all button writes it into every row of _classSublistItems. Room and
 * bell-time work runs on a worker thread while exportProgress is visible, and exceptions are
 * logged to the connection history.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ServerActions;
using LISSDataManager1V0.Utilities;

namespace LISSDataManager1V0.UI
{
    public partial class LissInterface
    {
        private void classesDataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            // Returns when no cell is valid or the first column (display index 0) is current, so
            // that column never becomes a source or target of a quick edit.
            if (!classesDataGrid.CurrentCell.IsValid || classesDataGrid.CurrentCell.Column.DisplayIndex <= 0)
                return;

            // A non-empty quickEditValue means a value is pending, so the current cell receives it
            // instead of becoming the new source cell.
            if (quickEditValue != string.Empty)
            {
                // Only a cell in the source cell's column is written, so a pending Start Date
                // value can never land in Campus.
                if (lastSelectedCell.Column.DisplayIndex != classesDataGrid.CurrentCell.Column.DisplayIndex)
                    return;

                // Display indexes 1, 2 and 3 map to StartDate, EndDate and Campus. For the two
                // date columns the pending text is a tick count read by long.Parse, which throws
                // on non-numeric text.
                switch (classesDataGrid.CurrentCell.Column.DisplayIndex)
                {
                    default:
                        return;
                    case 1:
                        ((LissClassImportItem)classesDataGrid.CurrentCell.Item).StartDate = new DateTime(long.Parse(quickEditValue));
                        break;
                    case 2:
                        ((LissClassImportItem)classesDataGrid.CurrentCell.Item).EndDate = new DateTime(long.Parse(quickEditValue));
                        break;
                    case 3:
                        ((LissClassImportItem)classesDataGrid.CurrentCell.Item).Campus = quickEditValue;
                        break;
                }
            }
            else
            {
                // With nothing pending, the current cell becomes the source, and the label shows
                // which field a quick edit would set.
                lastSelectedCell = classesDataGrid.CurrentCell;
                setQuickEditLabel(lastSelectedCell.Column.DisplayIndex);
            }
        }

        /// <summary>
        /// Uses the same index-to-field mapping as the write switches, and any index outside 1 to 3
        /// gets the plain label.
        /// </summary>
        private void setQuickEditLabel(int index)
        {
            switch (index)
            {
                default:
                    btnClassQuickEdit.Content = "Quick Edit";
                    break;
                case 1:
                    btnClassQuickEdit.Content = "Quick Edit - Start Date";
                    break;
                case 2:
                    btnClassQuickEdit.Content = "Quick Edit - End Date";
                    break;
                case 3:
                    btnClassQuickEdit.Content = "Quick Edit - Campus";
                    break;
            }
        }

        /// <summary>
        /// Clears the pending value, hides the apply-all button, restores the button's background
        /// colour and sets every sub-list row's QuickEditIndex back to -1.
        /// </summary>
        private void resetQuickEditState()
        {
            quickEditValue = string.Empty;
            btnClassQuickEditAll.Visibility = Visibility.Hidden;
            btnClassQuickEdit.Background = new SolidColorBrush(Color.FromRgb(89, 156, 196));
            _classSublistItems.ForEach(x => x.QuickEditIndex = -1);
        }

        private void returnToFileStats()
        {
            grdClassStats.Visibility = Visibility.Visible;
            grdClassCodes.Visibility = Visibility.Hidden;

            // The SMS setting must equal "compass" exactly, case included, to show the Compass
            // stats panel; any other value shows the LISS panel.
            if (((App)Application.Current).SMS == "compass")
            {
                compassClassStats.Visibility = Visibility.Visible;
                lissClassStats.Visibility = Visibility.Hidden;
            }
            else
            {
                compassClassStats.Visibility = Visibility.Hidden;
                lissClassStats.Visibility = Visibility.Visible;
            }

            // Passing 0 selects the default label.
            setQuickEditLabel(0);
            resetQuickEditState();
            // Reselects the DO export tab when the last export started from
            // btnExportDeltasAndTimetable_Click set _sendDOData.
            doExportTab.IsSelected = _sendDOData;
        }

        private void btnClassQuickEditAll_Click(object sender, RoutedEventArgs e)
        {
            // Applies the pending value to every sub-list row, choosing the field from the column
            // recorded in lastSelectedCell.
            _classSublistItems.ForEach(x =>
            {
                switch (lastSelectedCell.Column.DisplayIndex)
                {
                    default:
                        // This return only leaves the lambda for the current row, so an unmapped
                        // column leaves every row unchanged.
                        return;
                    case 1:
                        x.StartDate = new DateTime(long.Parse(quickEditValue));
                        break;
                    case 2:
                        x.EndDate = new DateTime(long.Parse(quickEditValue));
                        break;
                    case 3:
                        x.Campus = quickEditValue;
                        break;
                }
            });
        }

        private void btnClearSorting_Click(object sender, RoutedEventArgs e)
        {
            // Removes each column's sort arrow before SetClassData is called, then hides the
            // button until the next sort.
            foreach (DataGridColumn c in classesDataGrid.Columns)
                c.SortDirection = null;

            SetClassData();
            btnClearSorting.Visibility = Visibility.Hidden;
        }

        private void classesDataGrid_Sorting(object sender, DataGridSortingEventArgs e)
        {
            // Any header sort makes the clear-sorting button visible.
            btnClearSorting.Visibility = Visibility.Visible;
        }

        private void lbResetConnection_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitialiseConnectionDisplay(true);
        }

        private List<TimetableDevelopmentFile> getActiveTimetableDevelopmentFiles()
        {
            // The exact type comparison means a subclass of either file type matches neither
            // branch and yields null.
            if (_dataFile.GetType() == typeof(TimetableDevelopmentFile))
            {
                // The list is also stored in _publishedFiles, which btnBellTimes_Click iterates
                // later, so this call must run before a bell-time send.
                _publishedFiles = new List<TimetableDevelopmentFile> { (TimetableDevelopmentFile)_dataFile };
                return _publishedFiles;
            }

            if (_dataFile.GetType() == typeof(DailyOrganiserFile))
            {
                // Dates left unselected default to today, so with neither picker set the range
                // covers a single day.
                _publishedFiles = ((DailyOrganiserFile)_dataFile).GetActiveTimetables(dpttStart.SelectedDate ?? DateTime.Today, dpttFinish.SelectedDate ?? DateTime.Today);
                return _publishedFiles;
            }

            return null;
        }

        private TimetableDevelopmentFile getActiveTimetableDevelopmentFile()
        {
            if (_dataFile.GetType() == typeof(TimetableDevelopmentFile))
            {
                return (TimetableDevelopmentFile)_dataFile;
            }

            // For a daily organiser file this returns its activeTimetableFile, and for any other
            // file type it returns null.
            return _dataFile.GetType() == typeof(DailyOrganiserFile) ? ((DailyOrganiserFile)_dataFile).activeTimetableFile : null;
        }

        private TimetableDevelopmentFile[] GetTimetableDevelopmentFiles()
        {
            if (_dataFile.GetType() == typeof(TimetableDevelopmentFile))
            {
                return new[] { (TimetableDevelopmentFile)_dataFile };
            }

            // Yields null when the organiser's TimetableFiles list is null.
            return _dataFile.GetType() == typeof(DailyOrganiserFile) ? ((DailyOrganiserFile)_dataFile).TimetableFiles?.ToArray() : null;
        }

        private void btnExportDeltasAndTimetable_Click(object sender, RoutedEventArgs e)
        {
            // These flags mark a delta-and-timetable export, and returnToFileStats reads
            // _sendDOData to pick the tab to return to.
            _sendAllData = false;
            _sendDOData = true;

            grdClassStats.Visibility = Visibility.Hidden;
            grdClassCodes.Visibility = Visibility.Visible;
            teacherexportTab.IsSelected = true;
        }

        private void lbToggleDates_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Flips between date and sliding-scale mode, then refreshes the date controls.
            SlidingScale.UseDates = !SlidingScale.UseDates;
            SetDateSelection();
        }

        private void cbStart_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips the update while SlidingScale is null.
            if (SlidingScale != null)
            {
                // The selected index is negated, so index 3 gives DaysBefore -3, and the picker
                // then shows the resulting BeforeDate.
                SlidingScale.DaysBefore = cbStart.SelectedIndex * -1;
                dpStart.SelectedDate = SlidingScale.BeforeDate;
                SetSlidingScaleLabel();
            }
        }

        private void cbFinish_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SlidingScale != null)
            {
                // The index is used as is, so index 3 gives DaysAfter 3.
                SlidingScale.DaysAfter = cbFinish.SelectedIndex;
                dpFinish.SelectedDate = SlidingScale.AfterDate;
                SetSlidingScaleLabel();
            }
        }
        private void closebtn_Click(object sender, RoutedEventArgs e)
        {
            // Does nothing when no close action is set.
            errorCloseAction?.Invoke();
        }

        private async void BtnAddRooms_OnClick(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;

            try
            {
                await Task.Run(() =>
                {
                    // FileType.TimetableDevelopment uses the older file class, and every other
                    // type is cast to TimetableDevelopmentV10File.
                    if (_dataFile.FileType == FileType.TimetableDevelopment)
                        ((TimetableDevelopmentFile)_dataFile).SaveLissRoomDataToFile(_roomSublistItems);
                    else
                        ((TimetableDevelopmentV10File)_dataFile).SaveLissRoomDataToFile(_roomSublistItems);
                });

                // Runs back on the UI thread after the await, and only when the save succeeded.
                InitialiseTeacherData();
            }
            catch (Exception exp)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exp, ""));
            }

            // Reached after success or a logged failure, so the progress indicator is always
            // hidden again.
            exportProgress.Visibility = Visibility.Hidden;
        }

        private async void BtnDeleteRooms_OnClick(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;

            try
            {
                await Task.Run(() =>
                {
                    if (_dataFile.FileType == FileType.TimetableDevelopment)
                        ((TimetableDevelopmentFile)_dataFile).DeleteLissRoomDataFromFile(_roomSublistItems);
                    else
                        ((TimetableDevelopmentV10File)_dataFile).DeleteLissRoomDataFromFile(_roomSublistItems);
                });

                // Refreshes only after a successful delete, and a failure goes to the catch block
                // instead.
                InitialiseTeacherData();
            }
            catch (Exception exp)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exp, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        private void HeaderCheckBox_room_OnClick(object sender, RoutedEventArgs e)
        {
            foreach (LissRoomImportItem ri in _roomSublistItems)
            {
                // An indeterminate header (IsChecked null) leaves every row's Edit flag as it is.
                if (headerCheckBox_room.IsChecked != null) ri.Edit = (bool)headerCheckBox_room.IsChecked;
            }
        }

        private void tbRoomCode_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Each keystroke stores the filter text and reapplies the room list, and the name and
            // capacity boxes below do the same.
            _roomCodeFilter = ((TextBox)sender).Text;
            SetRoomData();
        }
        
        private void tbRoomName_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _roomNameFilter = ((TextBox)sender).Text;
            SetRoomData();
        }
        
        private void tbRoomCapacity_OnTextChanged(object sender, TextChangedEventArgs e)
        {
            _roomCapacityFilter = ((TextBox)sender).Text;
            SetRoomData();
        }

        private async void btnBellTimes_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending Bell Times Data to the LISS Server", true);

            try
            {
                await Task.Run(() =>
                {
                    // This runs on a worker thread, so the archive, success and error lines are
                    // posted back through the Dispatcher.
                    foreach (var timetableFile in _publishedFiles)
                    {
                        // The archive heading is written only when more than one file is sent, so
                        // the results of each file can be told apart.
                        if (_publishedFiles.Count > 1)
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryArchiveItem("Sending data from archive " + timetableFile.Filename + " (" + timetableFile.StartDate.ToShortDateString() + " - " + timetableFile.FinishDate.ToShortDateString() + ")")));

                        // A false result leaves the server's message in responseText, which
                        // becomes the error entry.
                        if (LissServerActions.ExportBellTimesList(LissConnectionSettings, timetableFile, _ttStructures, out var responseText))
                        {
                            // BeginInvoke queues the history line without waiting, so the loop
                            // moves straight on to the next file.
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Bell Times Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(responseText);
                            }));
                        }
                    }
                });
            }
            catch (Exception exp)
            {
                // An exception thrown inside Task.Run surfaces at the await and is logged here on
                // the UI thread.
                AddConnectionHistoryErrorItem(Logger.LogException(exp, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }
    }
}
