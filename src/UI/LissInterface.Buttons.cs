/*
 * Handles the LissInterface screen's user actions. Filter text boxes narrow the full teacher, room
 * and student lists into sublists shown in the data grids, and those same sublists are what the
 * select-all checkboxes and the add and delete buttons act on. Other handlers open the data file
 * chosen by _fileType, write student or teacher changes back to it, and send class, timetable,
 * absence and replacement data to the LISS server through LissServerActions. Slow work runs in
 * Task.Run on a worker thread, and its results are posted back with Dispatcher.BeginInvoke and
 * added to the connection history while exportProgress is visible. Failures go to Logger and are
 * then either written to the history or shown in an error dialog with a retry delegate.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using LISSDataManager1V0.ServerActions;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Utilities;

namespace LISSDataManager1V0.UI
{
    /// <summary>
    /// The teacher and room filters, the history writer and the button handlers of the
    /// LissInterface screen.
    /// </summary>
    public partial class LissInterface : UserControl
    {
        // Teacher specific filters
        private bool BuildTeacherFilter(LissTeacherImportItem item)
        {
            // A teacher is kept only if every non-empty filter matches; an empty filter is
            // skipped. Text filters use case-sensitive Contains, so a surname filter of "Sm" keeps
            // "Smith" but "sm" does not.
            if (_teacherIdFilter != string.Empty && item.TeacherId.Contains(_teacherIdFilter) == false) return false;
            if (_teacherCodeFilter != string.Empty && item.TeacherCode.Contains(_teacherCodeFilter) == false) return false;
            if (_teacherPreferredNameFilter != string.Empty && item.PreferredName.Contains(_teacherPreferredNameFilter) == false) return false;
            if (_teacherFirstNameFilter != string.Empty && item.FirstName.Contains(_teacherFirstNameFilter) == false) return false;
            if (_teacherDisplayNameFilter != string.Empty && item.DisplayName.Contains(_teacherDisplayNameFilter) == false) return false;
            if (_teacherSurnameFilter != string.Empty && item.Surname.Contains(_teacherSurnameFilter) == false) return false;
            // Gender, unlike the other fields, is compared as a whole value after lower-casing
            // both sides, so a filter of "f" keeps "F" but not "Female".
            if (_teacherGenderFilter != string.Empty && item.Gender.ToLower().Equals(_teacherGenderFilter.ToLower()) == false) return false;
            // Reached only when no active filter rejected the item, so with every filter empty all
            // teachers are kept.
            return true;
        }

        /// <summary>
        /// Rebuilds the visible teacher list from the full _teacherDataItems each time, so clearing
        /// or shortening a filter brings back rows that an earlier filter hid.
        /// </summary>
        private void SetTeacherData()
        {
            _teacherSublistItems = _teacherDataItems.Where(BuildTeacherFilter).ToList();
            // The grid is bound to the filtered sublist, which is also the list the teacher header
            // checkbox and the add and delete teacher buttons use. What the grid shows is
            // therefore exactly what those actions touch.
            teacherDataGrid.ItemsSource = _teacherSublistItems;
            teacherDataGrid.Items.Refresh();
        }

        // Room specific filters
        private bool BuildRoomFilter(LissRoomImportItem item)
        {
            // Same rule as the teacher filter. Capacity is matched as text with Contains, so a
            // capacity filter of "3" keeps rooms with capacities such as 3, 30 and 300.
            if (_roomIdFilter != string.Empty && item.RoomId.Contains(_roomIdFilter) == false) return false;
            if (_roomCodeFilter != string.Empty && item.RoomCode.Contains(_roomCodeFilter) == false) return false;
            if (_roomNameFilter != string.Empty && item.RoomName.Contains(_roomNameFilter) == false) return false;
            if (_roomCapacityFilter != string.Empty && item.Capacity.Contains(_roomCapacityFilter) == false) return false;
            return true;
        }

        private void SetRoomData()
        {
            // Like SetTeacherData, this starts from the full _roomDataItems on every call rather
            // than narrowing the current sublist.
            _roomSublistItems = _roomDataItems.Where(BuildRoomFilter).ToList();
            roomsDataGrid.ItemsSource = _roomSublistItems;
            roomsDataGrid.Items.Refresh();
        }

        /// <summary>
        /// Appends one line to the connectionHistory box, using the given brush and either bold or
        /// normal weight.
        /// </summary>
        private void RecordResult(string paragraph, Brush brush, bool showBold)
        {
            // Creates a document on first use, so the append below always has a document to write
            // to.
            if (connectionHistory.Document == null)
            {
                connectionHistory.Document = new FlowDocument();
            }

            // Prepare the text range containing the incoming text
            var textRange = new TextRange(connectionHistory.Document.ContentEnd, connectionHistory.Document.ContentEnd) { Text = paragraph + "\r" };

            // Set the formatting
            textRange.ApplyPropertyValue(TextElement.ForegroundProperty, brush);

            // Both branches set the weight explicitly. Without this, a new entry could pick up the
            // bold or normal weight of the text it follows.
            if (showBold)
            {
                textRange.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Bold);
            }
            else
            {
                textRange.ApplyPropertyValue(TextElement.FontWeightProperty, FontWeights.Normal);
            }
        }

        /// <summary>
        /// Replaces the document instead of removing entries, which drops the whole history at
        /// once.
        /// </summary>
        private void ClearResults()
        {
            connectionHistory.Document = new FlowDocument();
        }

        /// <summary>
        /// Connects to the LISS server. On failure, the error dialog gets a delegate that re-runs
        /// InitialiseManager and then closes the dialog.
        /// </summary>
        private void connectBtn_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ConnectToLissServer();
            }
            catch (Exception exc)
            {
                // The exception is logged before the dialog opens, so it is recorded even if the
                // user never retries.
                Logger.LogException(exc, "");
                OpenErrorDialog(exc.Message, exc.StackTrace, delegate () {
                    InitialiseManager();
                    CloseErrorDialog();
                });
            }

        }

        /// <summary>
        /// Runs FindFile. If it throws, the error is logged and the dialog's delegate calls
        /// ConnectToLissServer and then closes the dialog.
        /// </summary>
        private void browseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                FindFile();
            }
            catch (Exception exc)
            {
                Logger.LogException(exc, "");
                OpenErrorDialog(exc.Message, exc.StackTrace, delegate () {
                    ConnectToLissServer();
                    CloseErrorDialog();
                });
            }

        }

        /// <summary>
        /// Builds the file object that matches _fileType from the path in tbFileName, then opens it
        /// asynchronously. Each case attaches an OnFileOpening callback: true shows the progress
        /// indicator, and false hides it and calls OpenFileDisplay.
        /// </summary>
        private void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // There is no default case. A _fileType outside these five leaves _dataFile
                // holding whatever it held before this click.
                switch (_fileType)
                {
                    case FileType.StudentOptions:
                        _dataFile = new StudentOptionsFile(tbFileName.Text)
                        {
                            OnFileOpening = delegate (bool open) {
                                // The callback is set in the object initialiser, so it is in place
                                // before OpenFileAsync is called below.
                                progress.Visibility = open ? Visibility.Visible : Visibility.Hidden;
                                if (open == false)
                                    OpenFileDisplay();
                            }
                        };

                        break;

                    case FileType.StudentOptionsV10:
                        _dataFile = new StudentOptionsV10File(tbFileName.Text)
                        {
                            OnFileOpening = delegate (bool open) {
                                progress.Visibility = open ? Visibility.Visible : Visibility.Hidden;
                                if (open == false)
                                    OpenFileDisplay();
                            }
                        };
                        break;

                    case FileType.TimetableDevelopment:
                        // The three dated file types need both a start and a finish date. If
                        // either picker is empty, the handler returns silently without building or
                        // opening a file.
                        if (dpStart.SelectedDate.HasValue == false ||
                            dpFinish.SelectedDate.HasValue == false)
                        {
                            return;
                        }

                        _dataFile = new TimetableDevelopmentFile(tbFileName.Text, dpStart.SelectedDate.Value, dpFinish.SelectedDate.Value)
                        {
                            OnFileOpening = delegate (bool open) {
                                progress.Visibility = open ? Visibility.Visible : Visibility.Hidden;
                                if (open == false)
                                    OpenFileDisplay();
                            }
                        };
                        break;

                    case FileType.TimetableDevelopmentV10:
                        if (dpStart.SelectedDate.HasValue == false ||
                            dpFinish.SelectedDate.HasValue == false)
                        {
                            return;
                        }

                        _dataFile = new TimetableDevelopmentV10File(tbFileName.Text, dpStart.SelectedDate.Value, dpFinish.SelectedDate.Value)
                        {
                            OnFileOpening = delegate (bool open) {
                                progress.Visibility = open ? Visibility.Visible : Visibility.Hidden;
                                if (open == false)
                                    OpenFileDisplay();
                            }
                        };
                        break;

                    case FileType.DailyOrganiser:
                        if (dpStart.SelectedDate.HasValue == false ||
                            dpFinish.SelectedDate.HasValue == false)
                        {
                            return;
                        }

                        // Only the daily organiser file also takes the application's ArchivePath,
                        // read from the App instance.
                        _dataFile = new DailyOrganiserFile(tbFileName.Text, dpStart.SelectedDate.Value, dpFinish.SelectedDate.Value, ((App)Application.Current).ArchivePath)
                        {
                            OnFileOpening = delegate (bool open) {
                                progress.Visibility = open ? Visibility.Visible : Visibility.Hidden;
                                if (open == false)
                                    OpenFileDisplay();
                            }
                        };
                        break;
                }

                // OpenErrorDialog is passed as the file's error handler, together with a retry
                // delegate that reconnects to the server and closes the dialog.
                _dataFile.OpenFileAsync(OpenErrorDialog, delegate () {
                    ConnectToLissServer();
                    CloseErrorDialog();
                });
            }
            catch (Exception exc)
            {
                // Errors thrown while building the file object, or synchronously from
                // OpenFileAsync, reach this dialog with the same reconnect-and-close retry.
                OpenErrorDialog(exc.Message, exc.StackTrace, delegate () {
                    ConnectToLissServer();
                    CloseErrorDialog();
                });
            }
        }

        /// <summary>
        /// Copies the header checkbox state to the Edit flag of every student in the filtered
        /// sublist, so rows hidden by a filter are left as they were.
        /// </summary>
        private void headerCheckBox_student_Click(object sender, RoutedEventArgs e)
        {
            foreach (LissStudentImportItem item in _studentSublistItems)
            {
                // A null IsChecked, the indeterminate state, leaves every item's Edit flag
                // unchanged.
                if (headerCheckBox_student.IsChecked.HasValue)
                {
                    item.Edit = headerCheckBox_student.IsChecked.Value;
                }
            }
        }

        /// <summary>
        /// Saves the filtered student sublist to the open file on a worker thread, then reloads the
        /// student data on the UI thread after the await.
        /// </summary>
        private async void btnAddStudents_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;

            try
            {
                await Task.Run(() => {
                    // Any file type other than StudentOptions is cast to StudentOptionsV10File.
                    if (_dataFile.FileType == FileType.StudentOptions)
                    {
                        (_dataFile as StudentOptionsFile).SaveLissStudentDataToFile(_studentSublistItems);
                    }
                    else
                    {
                        (_dataFile as StudentOptionsV10File).SaveLissStudentDataToFile(_studentSublistItems);
                    }
                });

                // Runs only if the save did not throw. An exception from the worker is rethrown at
                // the await and skips this reload.
                InitialiseStudentData();
            }
            catch (Exception exc)
            {
                // Logger.LogException's return value is what is written to the history as the
                // error line.
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            // Sits after the try/catch, so the progress indicator is hidden on both success and
            // failure.
            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Same flow as adding students, but removes the filtered sublist's students from the file
        /// and then reloads the student data.
        /// </summary>
        private async void btnDeleteStudents_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;

            try
            {
                await Task.Run(() => {
                    if (_dataFile.FileType == FileType.StudentOptions)
                    {
                        (_dataFile as StudentOptionsFile).DeleteLissStudentDataFromFile(_studentSublistItems);
                    }
                    else
                    {
                        (_dataFile as StudentOptionsV10File).DeleteLissStudentDataFromFile(_studentSublistItems);
                    }
                });

                InitialiseStudentData();
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Teacher counterpart of the student header checkbox. Only teachers in the filtered
        /// sublist are changed, and an indeterminate state changes nothing.
        /// </summary>
        private void teacher_headerCheckBox_Click(object sender, RoutedEventArgs e)
        {
            foreach (var item in _teacherSublistItems)
            {
                if (headerCheckBox_teacher.IsChecked.HasValue)
                {
                    item.Edit = headerCheckBox_teacher.IsChecked.Value;
                }
            }

        }

        /// <summary>
        /// Saves the filtered teacher sublist on a worker thread. Any file type other than
        /// TimetableDevelopment is cast to TimetableDevelopmentV10File.
        /// </summary>
        private async void btnAddTeachers_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;

            try
            {
                await Task.Run(() => {
                    if (_dataFile.FileType == FileType.TimetableDevelopment)
                    {
                        (_dataFile as TimetableDevelopmentFile).SaveLissTeacherDataToFile(_teacherSublistItems);
                    }
                    else
                    {
                        (_dataFile as TimetableDevelopmentV10File).SaveLissTeacherDataToFile(_teacherSublistItems);
                    }
                });

                InitialiseTeacherData();
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Removes the filtered teachers from the file on a worker thread, then reloads the teacher
        /// data. Errors are logged and shown in the history.
        /// </summary>
        private async void btnDeleteTeachers_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;

            try
            {
                await Task.Run(() => {
                    if (_dataFile.FileType == FileType.TimetableDevelopment)
                    {
                        (_dataFile as TimetableDevelopmentFile).DeleteLissTeacherDataFromFile(_teacherSublistItems);
                    }
                    else
                    {
                        (_dataFile as TimetableDevelopmentV10File).DeleteLissTeacherDataFromFile(_teacherSublistItems);
                    }
                });

                InitialiseTeacherData();
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sends nothing itself. It clears both send flags and swaps the class statistics grid for
        /// the class code grid.
        /// </summary>
        private void btnExportClasses_Click(object sender, RoutedEventArgs e)
        {
            _sendAllData = false;
            _sendDOData = false;
            grdClassStats.Visibility = Visibility.Hidden;
            grdClassCodes.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Sends student class lists to the server. A daily organiser file sends once per published
        /// archive; any other file sends _dataFile once.
        /// </summary>
        private async void btnExportStudentClasses_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending Student Class Data to the LISS Server", true);

            try
            {
                string response = "";
                await Task.Run(() => {
                    // Uses an exact type comparison, so only an object whose runtime type is
                    // DailyOrganiserFile itself takes the per-archive path.
                    if (_dataFile.GetType() == typeof(DailyOrganiserFile))
                    {
                        // With an empty _publishedFiles list nothing is sent, and the history
                        // shows only the heading line.
                        foreach (var file in _publishedFiles)
                        {
                            // The archive label is only added when there is more than one archive,
                            // so a single send is not labelled. It is posted through the
                            // Dispatcher, as this runs on a worker thread.
                            if (_publishedFiles.Count > 1)
                            {
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryArchiveItem("Sending data from archive " + file.Filename + " (" + file.StartDate.ToShortDateString() + " - " + file.FinishDate.ToShortDateString() + ")")));
                            }

                            // The success or failure of each archive is reported separately. A
                            // failure does not stop the remaining archives from being sent.
                            if (LissServerActions.ExportStudentClassList(LissConnectionSettings, file, _classDataItems, out response))
                            {
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Student Class Data...SUCCESSFUL")));
                            }
                            else
                            {
                                // Each archive's reply is copied, because the shared response is
                                // overwritten by the next archive before the line is shown.
                                var archiveResponse = response;
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(archiveResponse)));
                            }
                        }
                    }
                    else
                    {
                        // Single-file path. response is read by the posted action after the worker
                        // has finished writing it, and it is not overwritten again in this branch.
                        if (LissServerActions.ExportStudentClassList(LissConnectionSettings, _dataFile, _classDataItems, out response))
                        {
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Student Class Data...SUCCESSFUL")));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(response)));
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Same per-archive or single-file flow as the student class export, but it sends timetable
        /// classes and does not pass _classDataItems.
        /// </summary>
        private async void btnTimetableClasses_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending Timetable Class Data to the LISS Server", true);

            try
            {
                string response = "";
                await Task.Run(() => {
                    if (_dataFile.GetType() == typeof(DailyOrganiserFile))
                    {
                        foreach (var file in _publishedFiles)
                        {
                            if (_publishedFiles.Count > 1)
                            {
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryArchiveItem("Sending data from archive " + file.Filename + " (" + file.StartDate.ToShortDateString() + " - " + file.FinishDate.ToShortDateString() + ")")));
                            }

                            if (LissServerActions.ExportTimetableClassList(LissConnectionSettings, file, out response))
                            {
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Timetable Class Data...SUCCESSFUL")));
                            }
                            else
                            {
                                // Each archive's reply is copied, because the shared response is
                                // overwritten by the next archive before the line is shown.
                                var archiveResponse = response;
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(archiveResponse)));
                            }
                        }
                    }
                    else
                    {
                        if (LissServerActions.ExportTimetableClassList(LissConnectionSettings, _dataFile, out response))
                        {
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Timetable Class Data...SUCCESSFUL")));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(response)));
                        }
                    }
                });
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sends absences and cancellations from the open daily organiser file in one call and
        /// reports success or the server's response.
        /// </summary>
        private async void btnExportAbsences_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending Absence and Activity Data to the LISS Server", true);

            try
            {
                string response = "";
                await Task.Run(() => {
                    // The as cast gives null when _dataFile is not a DailyOrganiserFile; that null
                    // is what ExportAbsencesAndCancellations receives.
                    if (LissServerActions.ExportAbsencesAndCancellations(LissConnectionSettings, _dataFile as DailyOrganiserFile, out response))
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Absence and Activity Data...SUCCESSFUL")));
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(response)));
                    }
                });
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Sends replacements, cancellations and room changes from the daily organiser file in a
        /// single call.
        /// </summary>
        private async void btnExportReplacements_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending Replacement, Cancellation and Room Changes Data to the LISS Server", true);

            try
            {
                string response = "";
                await Task.Run(() => {
                    if (LissServerActions.ExportReplacementsAndCancellations(LissConnectionSettings, _dataFile as DailyOrganiserFile, out response))
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Replacement, Cancellation and Room Changes Data...SUCCESSFUL")));
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(response)));
                    }
                });
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Each connection field handler shows its own required marker while its box is empty, then
        /// refreshes the shared warning.
        /// </summary>
        private void tbId_TextChanged(object sender, TextChangedEventArgs e)
        {
            rfSchoolId.Visibility = tbId.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible;
            SetRequiredFieldLabel();
        }

        private void tbUrl_TextChanged(object sender, TextChangedEventArgs e)
        {
            rfServerUrl.Visibility = tbUrl.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible;
            SetRequiredFieldLabel();
        }

        private void tbUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            rfUserName.Visibility = tbUserName.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible;
            SetRequiredFieldLabel();
        }

        private void tbPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            rfPassword.Visibility = tbPassword.Password != string.Empty ? Visibility.Collapsed : Visibility.Visible;
            SetRequiredFieldLabel();
        }

        private void tbVersion_TextChanged(object sender, TextChangedEventArgs e)
        {
            rfLissVersion.Visibility = tbVersion.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible;
            SetRequiredFieldLabel();
        }

        private void tbAgent_TextChanged(object sender, TextChangedEventArgs e)
        {
            rfUserAgent.Visibility = tbAgent.Text != string.Empty ? Visibility.Collapsed : Visibility.Visible;
            SetRequiredFieldLabel();
        }

        private void SetRequiredFieldLabel()
        {
            // The warning is visible while any of the six connection fields is empty. For example,
            // with every field filled except the password, the warning stays visible and only
            // rfPassword is shown.
            requiredFieldWarning.Visibility = tbId.Text == string.Empty || tbUrl.Text == string.Empty || tbUserName.Text == string.Empty || tbPassword.Password == string.Empty || tbAgent.Text == string.Empty || tbVersion.Text == string.Empty ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Clears the connection history before going back, so entries from this file do not carry
        /// over to the next one.
        /// </summary>
        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            ClearResults();
            InitialiseFileSelectionPage();
        }

        /// <summary>
        /// Ends the whole application, not just this screen.
        /// </summary>
        private void exitButton_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Each student filter handler stores the box's text and filters again at once. The cast
        /// means these handlers work only when attached to a TextBox.
        /// </summary>
        private void tbGender_TextChanged(object sender, TextChangedEventArgs e)
        {
            _genderFilter = ((TextBox) sender).Text;
            SetStudentData();
        }

        private void tbHouse_TextChanged(object sender, TextChangedEventArgs e)
        {
            _houseFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        private void tbRollGroup_TextChanged(object sender, TextChangedEventArgs e)
        {
            _rollGroupFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        private void tbForm_TextChanged(object sender, TextChangedEventArgs e)
        {
            _formFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        private void tbSurname_TextChanged(object sender, TextChangedEventArgs e)
        {
            _surnameFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        private void tbPreferredName_TextChanged(object sender, TextChangedEventArgs e)
        {
            _preferredNameFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        private void tbFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            _firstNameFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        private void tbStudentId_TextChanged(object sender, TextChangedEventArgs e)
        {
            _studentIdFilter = ((TextBox)sender).Text;
            SetStudentData();
        }

        /// <summary>
        /// Teacher filter handlers follow the same pattern as the student ones, but they re-filter
        /// through SetTeacherData.
        /// </summary>
        private void tbTeacherCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            _teacherCodeFilter = ((TextBox)sender).Text;
            SetTeacherData();
        }

        private void tbTeacherFirstName_TextChanged(object sender, TextChangedEventArgs e)
        {
            _teacherFirstNameFilter = ((TextBox)sender).Text;
            SetTeacherData();
        }

        private void tbTeacherSurname_TextChanged(object sender, TextChangedEventArgs e)
        {
            _teacherSurnameFilter = ((TextBox)sender).Text;
            SetTeacherData();
        }

        /// <summary>
        /// Sends replacements and then absences for the daily organiser file. The heading line is
        /// written without bold, unlike the other export headings.
        /// </summary>
        private async void btnExportAllDeltas_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending All Daily Change Data to the LISS Server", false);

            try
            {
                string response = "";
                await Task.Run(() => {
                    // Replacements are sent first. If they fail, absences are not sent.
                    if (LissServerActions.ExportReplacementsAndCancellations(LissConnectionSettings, _dataFile as DailyOrganiserFile, out response))
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Replacement and Cancellation Data...SUCCESSFUL")));
                    }
                    else
                    {
                        // On a replacement failure, the error is shown and the progress indicator
                        // is hidden from the same posted action before the worker lambda returns.
                        Dispatcher.BeginInvoke(new Action(() => {
                            AddConnectionHistoryErrorItem(response);
                            exportProgress.Visibility = Visibility.Hidden;
                        }));
                        // Returns from the lambda only, not the handler, so the await completes
                        // normally and the code after the try/catch still runs.
                        return;
                    }

                    // Reached only after replacements succeed. An absence failure is reported, and
                    // the indicator is hidden by the line after the try/catch.
                    if (LissServerActions.ExportAbsencesAndCancellations(LissConnectionSettings, _dataFile as DailyOrganiserFile, out response))
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Absence and Activity Data...SUCCESSFUL")));
                    }
                    else
                    {
                        Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(response)));
                    }
                });
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            // Runs after both the early-return path and the full path, so the indicator is always
            // hidden here.
            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Like btnExportClasses_Click, but sets _sendAllData to true before showing the class code
        /// grid.
        /// </summary>
        private void btnExportAllClasses_Click(object sender, RoutedEventArgs e)
        {
            _sendAllData = true;
            _sendDOData = false;
            grdClassStats.Visibility = Visibility.Hidden;
            grdClassCodes.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Saves the edited class data locally first, sends subjects, classes and duties to the
        /// server, then returns to the file statistics view. This save runs on the UI thread before
        /// the progress indicator is shown.
        /// </summary>
        private async void ExportClassData()
        {
            try
            {
                // A TimetableDevelopmentV10File stores the class data itself. Any other file type
                // stores it in the first published file, and nothing is saved when there are no
                // published files.
                if (_dataFile.GetType() == typeof(TimetableDevelopmentV10File))
                {
                    (_dataFile as TimetableDevelopmentV10File).SaveLissClassData(_classDataItems);
                }
                else
                {
                    if (_publishedFiles.Any())
                    {
                        _publishedFiles[0].SaveLissClassData(_classDataItems);
                    }
                }

                exportProgress.Visibility = Visibility.Visible;
                AddConnectionHistoryItem("Sending Subject, Class and Duties Data to the LISS Server", true);

                string response = "";
                // Sending follows the same per-archive or single-file split as the other class
                // exports, with the timetable structures passed as well.
                await Task.Run(() => {
                    if (_dataFile.GetType() == typeof(DailyOrganiserFile))
                    {
                        foreach (var file in _publishedFiles)
                        {
                            if (_publishedFiles.Count > 1)
                            {
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryArchiveItem("Sending data from archive " + file.Filename + " (" + file.StartDate.ToShortDateString() + " - " + file.FinishDate.ToShortDateString() + ")")));
                            }

                            if (LissServerActions.ExportClassList(LissConnectionSettings, file, _classDataItems, _ttStructures, out response))
                            {
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Subject, Class and Duties Data...SUCCESSFUL")));
                            }
                            else
                            {
                                // Each archive's reply is copied, because the shared response is
                                // overwritten by the next archive before the line is shown.
                                var archiveResponse = response;
                                Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(archiveResponse)));
                            }
                        }
                    }
                    else
                    {
                        if (LissServerActions.ExportClassList(LissConnectionSettings, _dataFile, _classDataItems, _ttStructures, out response))
                        {
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistorySuccessItem("Sending Subject, Class and Duties Data...SUCCESSFUL")));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() => AddConnectionHistoryErrorItem(response)));
                        }
                    }
                });

                // Returns to the statistics view only when nothing above threw. On an exception
                // the class code view stays open and the error is logged.
                returnToFileStats();
            }
            catch (Exception exc)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(exc, ""));
            }

            // Hidden whether or not the send succeeded. If the local save throws, the indicator
            // was never shown, so this line has no visible effect.
            exportProgress.Visibility = Visibility.Hidden;
        }
    }
}
