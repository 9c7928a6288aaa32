/*
 * Sends timetable data to the LISS server and handles the export panel's controls: bulk exports,
 * room export, log archives, class filters, date pickers and quick edit. The bulk exports first
 * save the current class data into a file, show exportProgress, then run the server calls inside
 * Task.Run and post each result to the connection history through the Dispatcher. For a Daily
 * Organiser file the calls repeat for every file in _publishedFiles; otherwise they use _dataFile
 * directly. The log handlers build the same payloads into a zip in memory and write it where the
 * user chooses. Filter and date handlers store the new value, then refresh the class list or
 * recheck the dates.
 */
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.ServerActions;
using LISSDataManager1V0.Utilities;
using Microsoft.Win32;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace LISSDataManager1V0.UI
{
    public partial class LissInterface : UserControl
    {
        #region Export Methods
        /// <summary>
        /// Saves _classDataItems, then sends rooms, classes, timetable classes and student classes
        /// in that order. The class data goes into _dataFile when it is a V10 timetable, otherwise
        /// into the first published file if there is one; with neither, nothing is saved. A failed
        /// room, class or timetable step returns from the worker lambda, which ends the whole
        /// export, including any published files not yet reached. A failed student class step is
        /// only logged.
        /// </summary>
        private async void ExportAllData()
        {
            //If we are exporting all data, lets make sure we're working on the latest class data
            if (_dataFile.GetType() == typeof(TimetableDevelopmentV10File))
            {
                //Just update our current file
                ((TimetableDevelopmentV10File)_dataFile).SaveLissClassData(_classDataItems);
            }
            else if (_publishedFiles.Any())
            {
                //Update the latest published file
                _publishedFiles[0].SaveLissClassData(_classDataItems);
            }

            // Shown before the worker starts and hidden at the end, whether the work finished,
            // stopped early or threw.
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending All Timetable Data to the LISS Server", true);

            try
            {
                // The server calls run on a thread-pool thread, so every history update inside is
                // queued to the UI thread with Dispatcher.BeginInvoke. The worker does not wait
                // for those updates, but they are queued in the order the steps finish.
                await Task.Run(() =>
                {
                    if (_dataFile.GetType() == typeof(DailyOrganiserFile))
                    {
                        // Each published timetable is sent in turn; all of them are sent with the
                        // same _classDataItems and _ttStructures.
                        foreach (TimetableDevelopmentFile dataFile in _publishedFiles)
                        {
                            // With two or more published files, each one, the first included, gets
                            // an archive heading; a single file gets none. The foreach variable is
                            // new on each pass, so each queued message names its own file.
                            if (_publishedFiles.Count > 1)
                            {
                                //Not the active timetable, lets post the archive information
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryArchiveItem("Sending data from archive " + dataFile.Filename + " (" + dataFile.StartDate.ToShortDateString() + " - " + dataFile.FinishDate.ToShortDateString() + ")");
                                }));
                            }

                            // Room data is sent only when the application's SMS value is not
                            // "iwise"; otherwise this file's export begins at the class step.
                            if (((App)Application.Current).SMS != "iwise")
                            {
                                // The out string holds the message shown on failure; it is
                                // assigned before the lambda that reads it is queued.
                                if (LissServerActions.ExportRoomList(LissConnectionSettings, dataFile, out string response))
                                {
                                    Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        AddConnectionHistorySuccessItem("Sending Room Data...SUCCESSFUL");
                                    }));
                                }
                                else
                                {
                                    Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        AddConnectionHistoryErrorItem(response);
                                    }));
                                    // Returns from the whole Task.Run lambda, not just this pass
                                    // of the loop, so later published files are not sent.
                                    return;
                                }
                            }

                            if (LissServerActions.ExportClassList(LissConnectionSettings, dataFile, _classDataItems, _ttStructures, out string classResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Class Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(classResponse);
                                }));
                                // Same rule as the room step: a failed class list ends the export
                                // for this and every later file.
                                return;
                            }

                            if (LissServerActions.ExportTimetableClassList(LissConnectionSettings, dataFile, out string timetableResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Timetable Class Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(timetableResponse);
                                }));
                                return;
                            }

                            // Unlike the earlier steps, a failure here does not stop the export;
                            // the next published file is still sent.
                            if (LissServerActions.ExportStudentClassList(LissConnectionSettings, dataFile, _classDataItems, out string studentClassResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Student Class Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(studentClassResponse);
                                }));
                            }
                        }
                    }
                    else
                    {
                        // A file that is not a Daily Organiser file is sent directly as _dataFile,
                        // in the same order and with the same stop rules as the loop above.
                        if (((App)Application.Current).SMS != "iwise")
                        {
                            if (LissServerActions.ExportRoomList(LissConnectionSettings, _dataFile, out string response))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Room Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(response);
                                }));
                                return;
                            }
                        }

                        if (LissServerActions.ExportClassList(LissConnectionSettings, _dataFile, _classDataItems, _ttStructures, out string classResponse))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Class Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(classResponse);
                            }));
                            return;
                        }

                        if (LissServerActions.ExportTimetableClassList(LissConnectionSettings, _dataFile, out string timetableResponse))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Timetable Class Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(timetableResponse);
                            }));
                            return;
                        }

                        if (LissServerActions.ExportStudentClassList(LissConnectionSettings, _dataFile, _classDataItems, out string studentClassResponse))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Student Class Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(studentClassResponse);
                            }));
                        }
                    }
                });

                // Reached after the worker ends, also when a step stopped it early, because that
                // return ends the lambda normally. An exception from the worker is rethrown by the
                // await and skips this call.
                returnToFileStats();
            }
            catch (Exception ex)
            {
                // The string returned by Logger.LogException is used as the history message.
                AddConnectionHistoryErrorItem(Logger.LogException(ex, ""));
            }

            // Runs after both the normal path and the catch, so the progress indicator never stays
            // visible.
            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Works like ExportAllData but adds a replacements and cancellations step for each
        /// published file. The class data is saved only into the first published file; there is no
        /// V10 timetable branch here.
        /// </summary>
        private async void ExportAllDOData()
        {
            if (_publishedFiles.Any())
            {
                //Update the latest published file
                _publishedFiles[0].SaveLissClassData(_classDataItems);
            }

            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending All Daily Organiser and Timetable Data to the LISS Server", true);

            try
            {
                // The same thread rule applies: every history update from this lambda goes through
                // Dispatcher.BeginInvoke.
                await Task.Run(() =>
                {
                    if (_dataFile.GetType() == typeof(DailyOrganiserFile))
                    {
                        foreach (TimetableDevelopmentFile dataFile in _publishedFiles)
                        {
                            if (_publishedFiles.Count > 1)
                            {
                                //Not the active timetable, lets post the archive information
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryArchiveItem("Sending data from archive " + dataFile.Filename + " (" + dataFile.StartDate.ToShortDateString() + " - " + dataFile.FinishDate.ToShortDateString() + ")");
                                }));
                            }

                            if (((App)Application.Current).SMS != "iwise")
                            {
                                if (LissServerActions.ExportRoomList(LissConnectionSettings, dataFile, out string response))
                                {
                                    Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        AddConnectionHistorySuccessItem("Sending Room Data...SUCCESSFUL");
                                    }));
                                }
                                else
                                {
                                    Dispatcher.BeginInvoke(new Action(() =>
                                    {
                                        AddConnectionHistoryErrorItem(response);
                                    }));
                                    // Returns from the whole lambda, so neither the remaining
                                    // steps nor later published files are sent.
                                    return;
                                }
                            }

                            if (LissServerActions.ExportClassList(LissConnectionSettings, dataFile, _classDataItems, _ttStructures, out string classResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Class Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(classResponse);
                                }));
                                return;
                            }

                            if (LissServerActions.ExportTimetableClassList(LissConnectionSettings, dataFile, out string timetableResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Timetable Class Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(timetableResponse);
                                }));
                                return;
                            }

                            if (LissServerActions.ExportStudentClassList(LissConnectionSettings, dataFile, _classDataItems, out string studentClassResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Student Class Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                // A student class failure is logged and the replacements step
                                // still runs.
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(studentClassResponse);
                                }));
                            }

                            // This step is inside the loop, so it runs once for each published
                            // file. It is given _dataFile cast to DailyOrganiserFile, not the
                            // loop's timetable. A failure is logged and the loop goes on.
                            if (LissServerActions.ExportReplacementsAndCancellations(LissConnectionSettings, (DailyOrganiserFile)_dataFile, out string replacementsResponse))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Replacement, Cancellation and Room Changes Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(replacementsResponse);
                                }));
                            }
                        }
                    }
                    else
                    {
                        // The direct path has no replacements step and matches ExportAllData's
                        // direct path.
                        if (((App)Application.Current).SMS != "iwise")
                        {
                            if (LissServerActions.ExportRoomList(LissConnectionSettings, _dataFile, out string response))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Room Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(response);
                                }));
                                return;
                            }
                        }

                        if (LissServerActions.ExportClassList(LissConnectionSettings, _dataFile, _classDataItems, _ttStructures, out string classResponse))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Class Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(classResponse);
                            }));
                            return;
                        }

                        if (LissServerActions.ExportTimetableClassList(LissConnectionSettings, _dataFile, out string timetableResponse))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Timetable Class Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(timetableResponse);
                            }));
                            return;
                        }

                        if (LissServerActions.ExportStudentClassList(LissConnectionSettings, _dataFile, _classDataItems, out string studentClassResponse))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Student Class Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(studentClassResponse);
                            }));
                        }
                    }
                });

                // As in ExportAllData, this runs after an early stop too, and is skipped only when
                // the worker throws.
                returnToFileStats();
            }
            catch (Exception ex)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(ex, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }
        #endregion

        #region Control Events

        /// <summary>
        /// Writes a zip holding the absences and replacements payloads. _dataFile is cast to
        /// DailyOrganiserFile, so any other file type throws InvalidCastException, and nothing here
        /// catches it.
        /// </summary>
        private void lbDOLogFiles_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = "log",
                DefaultExt = ".zip",
                Filter = "Zip Archive Files (.zip)|*.zip"
            };

            // ShowDialog gives null or false when the user cancels; only true goes on to build and
            // write the archive.
            bool? result = saveFileDialog.ShowDialog();

            if (result == true)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // leaveOpen is true so memoryStream survives the archive's disposal. The
                    // archive has to be disposed before the copy below, since the zip's central
                    // directory is written at that point.
                    using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                    {
                        using (Stream fileStream = archive.CreateEntry("Absences.txt").Open())
                        {
                            // Disposing the StreamWriter flushes its text into the entry before
                            // the entry stream closes.
                            using (StreamWriter streamWriter = new StreamWriter(fileStream))
                            {
                                streamWriter.Write(LissServerActions.BuildAbsencesPayload(LissConnectionSettings, (DailyOrganiserFile)_dataFile));
                            }
                        }

                        using (Stream fileStream = archive.CreateEntry("Replacements.txt").Open())
                        {
                            using (StreamWriter streamWriter = new StreamWriter(fileStream))
                            {
                                streamWriter.Write(LissServerActions.BuildReplacementsPayload(LissConnectionSettings, (DailyOrganiserFile)_dataFile));
                            }
                        }
                    }

                    // FileMode.Create replaces an existing file with the same name.
                    using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                    {
                        // Writing the archive left the position at the end of the stream; without
                        // rewinding, CopyTo would write nothing.
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.CopyTo(fileStream);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same zip steps as the Daily Organiser log but writes four timetable payloads.
        /// These payloads use _classSublistItems, while the exports use _classDataItems.
        /// </summary>
        private void lbTDLogFiles_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                FileName = "log",
                DefaultExt = ".zip",
                Filter = "Zip Archive Files (.zip)|*.zip"
            };

            bool? result = saveFileDialog.ShowDialog();

            if (result == true)
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    // Every file but a V10 timetable takes this branch, where the payloads come
                    // from getActiveTimetableDevelopmentFile(): the .tdf9 itself, or the timetable
                    // in force of a .dof9.
                    if (_dataFile.GetType() != typeof(TimetableDevelopmentV10File))
                    {
                        using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                        {
                            using (Stream fileStream = archive.CreateEntry("RoomLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    // getActiveTimetableDevelopmentFile is called again for each
                                    // entry, once per payload.
                                    streamWriter.Write(LissServerActions.BuildRoomsPayload(LissConnectionSettings, getActiveTimetableDevelopmentFile()));
                                }
                            }

                            using (Stream fileStream = archive.CreateEntry("ClassListLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildClassListPayload(LissConnectionSettings, getActiveTimetableDevelopmentFile(), _classSublistItems, _ttStructures));
                                }
                            }

                            using (Stream fileStream = archive.CreateEntry("EnrolmentLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildStudentClassListPayload(LissConnectionSettings, getActiveTimetableDevelopmentFile(), _classSublistItems));
                                }
                            }

                            using (Stream fileStream = archive.CreateEntry("TimetableLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildTimetableClassListPayload(LissConnectionSettings, getActiveTimetableDevelopmentFile()));
                                }
                            }
                        }
                    }
                    else
                    {
                        // A V10 timetable file is itself the source for all four payloads.
                        using (var archive = new ZipArchive(memoryStream, ZipArchiveMode.Create, true))
                        {
                            using (Stream fileStream = archive.CreateEntry("RoomLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildRoomsPayload(LissConnectionSettings, _dataFile));
                                }
                            }

                            using (Stream fileStream = archive.CreateEntry("ClassListLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildClassListPayload(LissConnectionSettings, _dataFile, _classSublistItems, _ttStructures));
                                }
                            }

                            using (Stream fileStream = archive.CreateEntry("EnrolmentLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildStudentClassListPayload(LissConnectionSettings, _dataFile, _classSublistItems));
                                }
                            }

                            using (Stream fileStream = archive.CreateEntry("TimetableLog.txt").Open())
                            {
                                using (StreamWriter streamWriter = new StreamWriter(fileStream))
                                {
                                    streamWriter.Write(LissServerActions.BuildTimetableClassListPayload(LissConnectionSettings, _dataFile));
                                }
                            }
                        }
                    }

                    // Reached once the archive from either branch has been disposed, so the zip in
                    // memory is complete.
                    using (FileStream fileStream = new FileStream(saveFileDialog.FileName, FileMode.Create))
                    {
                        memoryStream.Seek(0, SeekOrigin.Begin);
                        memoryStream.CopyTo(fileStream);
                    }
                }
            }
        }

        private void tbClassCode_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Each filter handler stores the box's text and rebuilds the class list through
            // SetClassData, so every change to the text refilters the list.
            _classCodeFilter = ((TextBox)sender).Text;
            SetClassData();
        }

        private void tbStartDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            _startDateFilter = ((TextBox)sender).Text;
            SetClassData();
        }

        private void tbEndDate_TextChanged(object sender, TextChangedEventArgs e)
        {
            _endDateFilter = ((TextBox)sender).Text;
            SetClassData();
        }

        private void btnCancelClasses_Click(object sender, RoutedEventArgs e)
        {
            returnToFileStats();
        }

        private void dpStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only Daily Organiser files use the sliding scale. A cleared picker (null) sets
            // BeforeDate to today, and the label is refreshed before ValidateDates decides whether
            // the scale is shown.
            if (_fileType == FileType.DailyOrganiser)
            {
                SlidingScale.BeforeDate = dpStart.SelectedDate ?? DateTime.Today;
                SetSlidingScaleLabel();
            }
            ValidateDates();
        }

        private void dpFinish_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_fileType == FileType.DailyOrganiser)
            {
                // Mirrors the start picker: a cleared finish picker sets AfterDate to today.
                SlidingScale.AfterDate = dpFinish.SelectedDate ?? DateTime.Today;
                SetSlidingScaleLabel();
            }
            ValidateDates();
        }

        private void SetSlidingScaleLabel()
        {
            // DaysBefore is multiplied by -1 for display, and the plural "s" is chosen from the
            // shown values; for example, DaysAfter 1 gives "1 day" and DaysAfter 2 gives "2 days".
            lbSlidingScale.Text = string.Format("Sliding Scale - Data will be sent {0} day{1} before today and {2} day{3} after today",
                            (SlidingScale.DaysBefore * -1).ToString(), SlidingScale.DaysBefore != -1 ? "s" : string.Empty, SlidingScale.DaysAfter, SlidingScale.DaysAfter != 1 ? "s" : string.Empty);
        }

        private void ValidateDates()
        {
            // Date.Ticks drops the time of day, so only calendar days are compared; a cleared
            // picker gives null.
            long? compareFinishDate = dpFinish.SelectedDate?.Date.Ticks;
            long? compareStartDate = dpStart.SelectedDate?.Date.Ticks;

            // The lifted < on nullable longs is false when either side is null, so a missing date
            // never shows the error. If the finish is one day before the start, grdDateError
            // appears, btnOpen is disabled and the sliding scale is hidden; equal days pass.
            if (compareFinishDate < compareStartDate && compareFinishDate != null && compareStartDate != null)
            {
                grdDateError.Visibility = Visibility.Visible;
                btnOpen.IsEnabled = false;
                grdSlidingScale.Visibility = Visibility.Hidden;
            }
            else
            {
                grdDateError.Visibility = Visibility.Hidden;
                btnOpen.IsEnabled = true;

                // The sliding scale is shown again only for Daily Organiser files; for other types
                // it keeps its current visibility.
                if (_fileType == FileType.DailyOrganiser)
                    grdSlidingScale.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Sends only room data. Unlike the bulk exports it has no SMS check, a failure does not
        /// stop later published files, and it does not call returnToFileStats.
        /// </summary>
        private async void btnExportRooms_Click(object sender, RoutedEventArgs e)
        {
            exportProgress.Visibility = Visibility.Visible;
            AddConnectionHistoryItem("Sending Room Data to the LISS Server", true);

            try
            {
                // The worker posts its history items through the Dispatcher, as in the bulk
                // exports.
                await Task.Run(() =>
                {
                    if (_dataFile.GetType() == typeof(DailyOrganiserFile))
                    {
                        foreach (TimetableDevelopmentFile dataFile in _publishedFiles)
                        {
                            // Like the other history calls, this one is posted through the
                            // Dispatcher from the worker thread.
                            if (_publishedFiles.Count > 1)
                            {
                                //Not the active timetable, lets post the archive information
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryArchiveItem("Sending data from archive " + dataFile.Filename + " (" + dataFile.StartDate.ToShortDateString() + " - " + dataFile.FinishDate.ToShortDateString() + ")");
                                }));
                            }

                            if (LissServerActions.ExportRoomList(LissConnectionSettings, dataFile, out string response))
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistorySuccessItem("Sending Room Data...SUCCESSFUL");
                                }));
                            }
                            else
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    AddConnectionHistoryErrorItem(response);
                                }));
                            }
                        }
                    }
                    else
                    {
                        if (LissServerActions.ExportRoomList(LissConnectionSettings, _dataFile, out string response))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistorySuccessItem("Sending Room Data...SUCCESSFUL");
                            }));
                        }
                        else
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                AddConnectionHistoryErrorItem(response);
                            }));
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Catches exceptions rethrown by the await, logs them, and then still hides the
                // progress indicator.
                AddConnectionHistoryErrorItem(Logger.LogException(ex, ""));
            }

            exportProgress.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Picks the export from the _sendAllData and _sendDOData flags. _sendAllData is checked
        /// first, and ExportClassData runs when neither is set. ExportAllData and ExportAllDOData
        /// are async void, so they return here at their first await, and an exception they raise is
        /// not delivered to this catch; each handles errors from its own background work.
        /// </summary>
        private void btnAddClasses_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_sendAllData)
                    ExportAllData();
                else if (_sendDOData)
                    ExportAllDOData();
                else
                    ExportClassData();
            }
            catch (Exception ex)
            {
                AddConnectionHistoryErrorItem(Logger.LogException(ex, ""));
            }
        }

        private void tbCampus_TextChanged(object sender, TextChangedEventArgs e)
        {
            _campusFilter = ((TextBox)sender).Text;
            SetClassData();
        }

        private void btnClassQuickEdit_Click(object sender, RoutedEventArgs e)
        {
            // Needs a valid selected cell outside the first column (DisplayIndex 0); otherwise the
            // click does nothing.
            if (!lastSelectedCell.IsValid || lastSelectedCell.Column.DisplayIndex <= 0)
                return;

            // The label is set from the column before the toggle check below, so it is updated on
            // both the capture and the reset click.
            setQuickEditLabel(lastSelectedCell.Column.DisplayIndex);

            // A non-empty quickEditValue means a value is already held, so this click clears it
            // through resetQuickEditState instead of capturing a new one.
            if (quickEditValue != string.Empty)
            {
                resetQuickEditState();
                return;
            }

            // Columns 1 and 2 are the start and end dates: the held value is the date's Ticks as
            // text and the display is dd/MM/yyyy. Column 3 holds the campus text for both.
            switch (lastSelectedCell.Column.DisplayIndex)
            {
                case 1:
                    quickEditValue = ((LissClassImportItem)lastSelectedCell.Item).StartDate.Ticks.ToString();
                    quickEditDisplayValue = ((LissClassImportItem)lastSelectedCell.Item).StartDate.ToString("dd/MM/yyyy");
                    break;
                case 2:
                    quickEditValue = ((LissClassImportItem)lastSelectedCell.Item).EndDate.Ticks.ToString();
                    quickEditDisplayValue = ((LissClassImportItem)lastSelectedCell.Item).EndDate.ToString("dd/MM/yyyy");
                    break;
                case 3:
                    quickEditValue = ((LissClassImportItem)lastSelectedCell.Item).Campus;
                    quickEditDisplayValue = ((LissClassImportItem)lastSelectedCell.Item).Campus;
                    break;
                // For any other column quickEditValue is empty and quickEditDisplayValue keeps its
                // previous value. The code below still runs, and the next click captures again
                // instead of resetting.
                default:
                    quickEditValue = string.Empty;
                    break;
            }

            // Every item in _classSublistItems records the chosen column, not only the selected
            // row.
            _classSublistItems.ForEach((x) => x.QuickEditIndex = lastSelectedCell.Column.DisplayIndex);
            // The display value is appended to the button's current content, and both buttons turn
            // green to show that a value is held.
            btnClassQuickEdit.Content = btnClassQuickEdit.Content + " " + quickEditDisplayValue;
            btnClassQuickEditAll.Visibility = Visibility.Visible;
            btnClassQuickEditAll.Background = Brushes.Green;
            btnClassQuickEdit.Background = Brushes.Green;
        }
        #endregion
    }
}
