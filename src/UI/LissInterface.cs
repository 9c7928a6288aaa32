/*
 * This control runs the manager's start-up flow. It tests the LISS server with the stored
 * settings, then shows either the connection form or the file selection page. It then sets up the
 * screen for the chosen file's extension and finally loads that file's data into the tabs. Each
 * server test runs in Task.Run, and its result is passed back to the UI thread through
 * Dispatcher.BeginInvoke. Exceptions go to one shared error panel. _fileType, set from the
 * extension, decides which loaders OpenFileDisplay calls, while LastUsedFile and SlidingScale
 * carry the file path and date ranges between those steps.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using LISSDataManager1V0.Collections.Liss;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Liss;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.ServerActions;
using LISSDataManager1V0.Utilities;

namespace LISSDataManager1V0.UI
{
    /// <summary>
    /// This partial class implements the User Interface of the LISS Data Manager.
    /// </summary>
    public partial class LissInterface : UserControl
    {
        /// <summary>
        /// Created in InitialiseManager rather than by an initialiser, before DataContext is set.
        /// The connection form's fields and both connection tests read the URL, school id,
        /// credentials, LISS version and default folder from it.
        /// </summary>
        public LissConnectionSettings LissConnectionSettings { get; set; }
        /// <summary>
        /// Holds the file path and the start and finish dates. The file page uses them as defaults,
        /// and OpenFileDisplay writes them back.
        /// </summary>
        public LastUsedFile LastUsedFile { get; set; }
        /// <summary>
        /// Daily Organiser range, held either as explicit dates or as day offsets. SetDateSelection
        /// and PrimeSelectedDates turn it into picker and drop-down selections.
        /// </summary>
        public DOSlidingScale SlidingScale { get; set; }

        private bool _sendAllData = false;
        private bool _sendDOData = false;
        private string quickEditValue = string.Empty;
        private string quickEditDisplayValue = string.Empty;
        private string _studentIdFilter = string.Empty;
        private string _firstNameFilter = string.Empty;
        private string _preferredNameFilter = string.Empty;
        private string _surnameFilter = string.Empty;
        private string _houseFilter = string.Empty;
        private string _formFilter = string.Empty;
        private string _rollGroupFilter = string.Empty;
        private string _genderFilter = string.Empty;
        private string _teacherIdFilter = string.Empty;
        private string _teacherCodeFilter = string.Empty;
        private string _teacherFirstNameFilter = string.Empty;
        private string _teacherPreferredNameFilter = string.Empty;
        private string _teacherSurnameFilter = string.Empty;
        private string _teacherDisplayNameFilter = string.Empty;
        private string _teacherGenderFilter = string.Empty;
        private string _roomIdFilter = string.Empty;
        private string _roomCodeFilter = string.Empty;
        private string _roomNameFilter = string.Empty;
        private string _roomCapacityFilter = string.Empty;
        private string _classCodeFilter = string.Empty;
        private string _startDateFilter = string.Empty;
        private string _endDateFilter = string.Empty;
        private string _campusFilter = string.Empty;
        private DataGridCellInfo lastSelectedCell;
        /// <summary>
        /// Set only by InitialiseFileDetails. An unrecognised extension leaves the previous value
        /// in place, and OpenFileDisplay sends any value it doesn't list to the Daily Organiser
        /// branch.
        /// </summary>
        private FileType _fileType;
        /// <summary>
        /// Must be loaded before OpenFileDisplay runs, which reads its Description and Path. For
        /// .tfx files it is cast with as, so a file of any other type reaches
        /// InitialiseClassV10Data as null.
        /// </summary>
        private CALLANIXFile _dataFile;
        /// <summary>
        /// The full data lists start empty, while the matching sublist fields start as null.
        /// </summary>
        private List<TimetableDevelopmentFile> _publishedFiles;
        private TtStructureCollection _ttStructures = new TtStructureCollection();
        private List<LissStudentImportItem> _studentDataItems = new List<LissStudentImportItem>();
        private List<LissStudentImportItem> _studentSublistItems;

        private List<LissTeacherImportItem> _teacherDataItems =
            new List<LissTeacherImportItem>();

        private List<LissTeacherImportItem> _teacherSublistItems;
        private List<LissRoomImportItem> _roomDataItems = new List<LissRoomImportItem>();
        private List<LissRoomImportItem> _roomSublistItems;
        private List<LissClassImportItem> _classDataItems = new List<LissClassImportItem>();
        private List<LissClassImportItem> _classSublistItems;
        /// <summary>
        /// Stored by OpenErrorDialog instead of being run. Every error shown by this code passes
        /// Application.Current.Shutdown as the action.
        /// </summary>
        private Action errorCloseAction;

        /// <summary>
        /// Constructor for the LissInterface class
        /// </summary>
        public LissInterface()
        {
            // Any exception from loading the XAML or from initialisation is logged and shown in
            // the error panel, with the exception message as the title and the stack trace as the
            // detail.
            try
            {
                InitializeComponent();
                InitialiseManager();
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, string.Empty);
                OpenErrorDialog(ex.Message, ex.StackTrace, () => {
                    Application.Current.Shutdown();
                });
            }
        }

        /// <summary>
        /// DataContext is set to the control itself so the connection form's bindings resolve
        /// against these properties. The settings are read first, as the bindings take them when
        /// DataContext is set.
        /// </summary>
        private void InitialiseManager()
        {
            LissConnectionSettings = new LissConnectionSettings();
            DataContext = this;

            // Only for the compass SMS is the user agent replaced with one that carries the app's
            // version number. Any other SMS keeps the value the settings already hold.
            if (((App)Application.Current).SMS == "compass")
            { LissConnectionSettings.UserAgent = $"Timetabler LDM V{((App)Application.Current).VersionNo}"; }

            LastUsedFile = new LastUsedFile();
            SlidingScale = new DOSlidingScale();
            // The error panel is collapsed at start-up. InitialiseConnectionDisplay is async void,
            // so this method and the constructor return as soon as the test task starts, before
            // any result is known.
            CloseErrorDialog();
            InitialiseConnectionDisplay(false);
        }

        /// <summary>
        /// The title goes to errorMessage and the detail text to stackTracer. The callback is kept
        /// rather than invoked, so showing the dialog does nothing else.
        /// </summary>
        private void OpenErrorDialog(string title, string message, Action callback)
        {
            errorMessage.Text = title;
            stackTracer.Text = message;
            errordialog.Visibility = Visibility.Visible;
            errorCloseAction = callback;
        }

        /// <summary>
        /// Only hides the panel. It neither runs nor clears errorCloseAction.
        /// </summary>
        private void CloseErrorDialog()
        {
            errordialog.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Called at start-up with force false, so a failed test shows the connection page with its
        /// fields refilled but without the error. Passing true also shows the server's response in
        /// lbError.
        /// </summary>
        private async void InitialiseConnectionDisplay(bool force)
        {
            ClearResults();
            // TestServerConnection is a blocking call that returns a string, so it runs on a pool
            // thread. Every control update below is queued back to the UI thread, because WPF
            // controls may only be touched there.
            await Task.Run(() =>
            {
                try
                {
                    string response = LissServerActions.TestServerConnection(LissConnectionSettings);
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Any response other than the exact string "SUCCESS" counts as a failure:
                        // the connection page is shown, and its fields are refilled from the
                        // stored settings so the user can correct them.
                        if (response != "SUCCESS")
                        {
                            connectionValidation.Visibility = Visibility.Collapsed;
                            openFilePage.Visibility = Visibility.Collapsed;
                            connectionPage.Visibility = Visibility.Visible;
                            tbUrl.Text = LissConnectionSettings.ServerUrl;
                            // SchoolId is a non-string value, so it is turned into text for the
                            // box. A typed id has to map back through the form's binding.
                            tbId.Text = LissConnectionSettings.SchoolId.ToString();
                            tbUserName.Text = LissConnectionSettings.UserName;
                            tbPassword.Password = LissConnectionSettings.Password;
                            tbVersion.Text = LissConnectionSettings.LissVersion;

                            // For compass, the version and user-agent fields are hidden and the
                            // error border is shown even when force is false, so the text shown is
                            // whatever lbError already holds.
                            if (((App)Application.Current).SMS == "compass")
                            {
                                lissVersionDetails.Visibility = Visibility.Collapsed;
                                userAgentBorder.Visibility = Visibility.Collapsed;
                                brdError.Visibility = Visibility.Visible;
                            }

                            if (force)
                            {
                                lbError.Text = response;
                                brdError.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {

                            // On success the connection page is skipped and the file selection
                            // page opens directly. The password field is filled first, because
                            // that page copies it back into the settings.
                            tbPassword.Password = LissConnectionSettings.Password;
                            AddConnectionHistoryItem("System settings loaded.");
                            InitialiseFileSelectionPage();
                        }

                        // Runs on both branches, so the progress indicator is hidden whether or
                        // not the test passed.
                        serverProgress.Visibility = Visibility.Collapsed;
                    }));
                }
                catch (Exception ex)
                {
                    // Covers exceptions thrown by the test call itself. The logging and the dialog
                    // are queued to the UI thread, and closing the dialog shuts down the app.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Logger.LogException(ex, string.Empty);
                        OpenErrorDialog("Failed fetching the LISS connection settings file.",
                            ex.ToString(),
                            () => {
                                Application.Current.Shutdown();
                            });
                    }));
                }
            });
        }

        /// <summary>
        /// Runs the connection test with the settings the user has typed, then moves to the file
        /// page on success. It does not save the settings.
        /// </summary>
        private async void ConnectToLissServer()
        {
            ClearResults();
            // PasswordBox.Password cannot be bound, so the typed password is copied before the
            // test uses it.
            LissConnectionSettings.Password = tbPassword.Password;
            serverProgress.Visibility = Visibility.Visible;
            // The connect button is hidden while the test runs and comes back in the UI callback.
            // If the test throws, the button stays hidden and the error dialog takes over.
            connectBtn.Visibility = Visibility.Hidden;
            AddConnectionHistoryItem("Running connection test...", false);
            await Task.Run(() =>
            {
                try
                {
                    string response = LissServerActions.TestServerConnection(LissConnectionSettings);

                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (response == "SUCCESS")
                        {
                            AddConnectionHistoryItem("Connection test - PASSED", false);
                            InitialiseFileSelectionPage();
                        }
                        else
                        {
                            // This starts a second, asynchronous test. If that one also fails, it
                            // refills the form from the stored settings and later writes its own
                            // response to lbError, while the two lines below show this test's
                            // response straight away.
                            InitialiseConnectionDisplay(true);
                            lbError.Text = response;
                            brdError.Visibility = Visibility.Visible;
                        }

                        connectBtn.Visibility = Visibility.Visible;
                        serverProgress.Visibility = Visibility.Collapsed;
                    }));
                }
                catch (Exception ex)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        Logger.LogException(ex, string.Empty);
                        OpenErrorDialog("Failed running the LISS connection test.",
                            ex.ToString(),
                            () => {
                                Application.Current.Shutdown();
                            });
                    }));
                }
            });
        }

        private void InitialiseFileSelectionPage()
        {
            // The password box is the source here. On the start-up path it was just filled from
            // the settings, and on the connect path it holds what the user typed.
            LissConnectionSettings.Password = tbPassword.Password;
            connectionValidation.Visibility = Visibility.Collapsed;
            connectionPage.Visibility = Visibility.Collapsed;
            // Both file panels are hidden until InitialiseFileDetails recognises an extension and
            // shows pnlOpenFile; pnlFile appears only once OpenFileDisplay runs.
            pnlOpenFile.Visibility = Visibility.Collapsed;
            pnlFile.Visibility = Visibility.Collapsed;
            openFilePage.Visibility = Visibility.Visible;
            pnlInitialisation.Visibility = Visibility.Visible;
            // The App's FilePath wins. The last used file is the fallback only when it is empty,
            // and if both are empty, no extension-specific setup runs.
            tbFileName.Text = ((App)Application.Current).FilePath;

            if (tbFileName.Text == string.Empty)
            {
                tbFileName.Text = LastUsedFile.FilePath;
            }

            if (tbFileName.Text != string.Empty)
            {
                InitialiseFileDetails();
            }

            if (((App)Application.Current).SMS == "compass")
            {
                compassHelpOpenFile.Visibility = Visibility.Visible;
            }
            else
            {
                compassHelpOpenFile.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Opens a file dialog limited to the five scheduling file extensions, with an All Files
        /// option, starting in DefaultFolder when one is set.
        /// </summary>
        private void FindFile()
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter =
                "Scheduling Data Files (*.sof9; *.sfx; *.tdf9; *.tfx; *.dof9)|*.sof9; *.sfx; *.tdf9; *.tfx; *.dof9|All Files (*.*)|*.*";

            if (!string.IsNullOrEmpty(LissConnectionSettings.DefaultFolder))
            {
                fileDialog.InitialDirectory = LissConnectionSettings.DefaultFolder;
            }

            bool? fileFound = fileDialog.ShowDialog();
            // ShowDialog returns a nullable bool. Only an explicit true is accepted, so a
            // cancelled dialog leaves the file name and the page unchanged.
            if (fileFound.HasValue && fileFound.Value)
            {
                tbFileName.Text = fileDialog.FileName;
                InitialiseFileDetails();
            }
        }

        private void InitialiseFileDetails()
        {
            // Lowercased so that, for example, ".TDF9" matches the ".tdf9" case. A path with no
            // extension gives an empty string and falls to the default case, which changes nothing
            // but the date error grid.
            var ext = Path.GetExtension(tbFileName.Text).ToLower();
            grdDateError.Visibility = Visibility.Collapsed;

            switch (ext)
            {
                // A Daily Organiser file shows only the Daily Organiser export tab, with both the
                // export and the timetable date panels. The export pickers may show any past date,
                // while the timetable calendars start at today and take the last used dates.
                // pnlDayNumber is left to SetDateSelection.
                case ".dof9":
                    pnlStartFinish.Visibility = Visibility.Visible;
                    pnlttStartFinish.Visibility = Visibility.Visible;
                    pnlOpenFile.Visibility = Visibility.Visible;
                    studentsImportTab.Visibility = Visibility.Collapsed;
                    teachersImportTab.Visibility = Visibility.Collapsed;
                    roomsImportTab.Visibility = Visibility.Collapsed;
                    teacherexportTab.Visibility = Visibility.Collapsed;
                    doExportTab.Visibility = Visibility.Visible;
                    doExportTab.IsSelected = true;
                    doImage.Visibility = Visibility.Visible;
                    tdImage.Visibility = Visibility.Collapsed;
                    soImage.Visibility = Visibility.Collapsed;
                    _fileType = FileType.DailyOrganiser;
                    btnBellTimes.Visibility = Visibility.Visible;
                    dpStart.DisplayDateStart = DateTime.MinValue;
                    dpFinish.DisplayDateStart = DateTime.MinValue;
                    dpttStart.DisplayDateStart = DateTime.Now;
                    dpttFinish.DisplayDateStart = DateTime.Now;
                    dpttStart.SelectedDate = LastUsedFile.StartDate;
                    dpttFinish.SelectedDate = LastUsedFile.FinishDate;
                    grdSlidingScale.Visibility = Visibility.Visible;
                    grpDateRanges.Visibility = Visibility.Visible;
                    repsAndCancellationsLb.Text = "Upload Daily Changes Only";
                    doAndTTLb.Text = "Upload Timetable and Daily Changes";
                    SetDateSelection();
                    break;
                // A version 10 timetable file shows the teacher and room import tabs and the
                // teacher export tab. Only the timetable date range is offered, with calendars
                // starting at today and dates refilled from LastUsedFile.
                case ".tfx":
                    pnlStartFinish.Visibility = Visibility.Visible;
                    pnlttStartFinish.Visibility = Visibility.Collapsed;
                    pnlDayNumber.Visibility = Visibility.Collapsed;
                    pnlOpenFile.Visibility = Visibility.Visible;
                    studentsImportTab.Visibility = Visibility.Collapsed;
                    teachersImportTab.Visibility = Visibility.Visible;
                    roomsImportTab.Visibility = Visibility.Visible;
                    teacherexportTab.Visibility = Visibility.Visible;
                    doExportTab.Visibility = Visibility.Collapsed;
                    teacherexportTab.IsSelected = true;
                    doImage.Visibility = Visibility.Collapsed;
                    tdImage.Visibility = Visibility.Visible;
                    soImage.Visibility = Visibility.Collapsed;
                    _fileType = FileType.TimetableDevelopmentV10;
                    // The bell times are sent from the published .tdf9 files only.
                    btnBellTimes.Visibility = Visibility.Collapsed;
                    dpStart.DisplayDateStart = DateTime.Now;
                    dpFinish.DisplayDateStart = DateTime.Now;
                    dpStart.SelectedDate = LastUsedFile.StartDate;
                    dpFinish.SelectedDate = LastUsedFile.FinishDate;
                    grdSlidingScale.Visibility = Visibility.Collapsed;
                    grpDateRanges.Visibility = Visibility.Visible;
                    grpDateRanges.Header = "Timetable Date Ranges";
                    break;

                // Identical to the .tfx case except for the stored file type and the visible
                // bell-times button.
                case ".tdf9":
                    pnlStartFinish.Visibility = Visibility.Visible;
                    pnlttStartFinish.Visibility = Visibility.Collapsed;
                    pnlDayNumber.Visibility = Visibility.Collapsed;
                    pnlOpenFile.Visibility = Visibility.Visible;
                    studentsImportTab.Visibility = Visibility.Collapsed;
                    teachersImportTab.Visibility = Visibility.Visible;
                    roomsImportTab.Visibility = Visibility.Visible;
                    teacherexportTab.Visibility = Visibility.Visible;
                    doExportTab.Visibility = Visibility.Collapsed;
                    teacherexportTab.IsSelected = true;
                    doImage.Visibility = Visibility.Collapsed;
                    tdImage.Visibility = Visibility.Visible;
                    soImage.Visibility = Visibility.Collapsed;
                    _fileType = FileType.TimetableDevelopment;
                    btnBellTimes.Visibility = Visibility.Visible;
                    dpStart.DisplayDateStart = DateTime.Now;
                    dpFinish.DisplayDateStart = DateTime.Now;
                    dpStart.SelectedDate = LastUsedFile.StartDate;
                    dpFinish.SelectedDate = LastUsedFile.FinishDate;
                    grdSlidingScale.Visibility = Visibility.Collapsed;
                    grpDateRanges.Visibility = Visibility.Visible;
                    grpDateRanges.Header = "Timetable Date Ranges";
                    break;

                // Student options files show only the students import tab and hide every date
                // range, so OpenFileDisplay saves no dates for them.
                case ".sfx":
                    pnlStartFinish.Visibility = Visibility.Collapsed;
                    pnlttStartFinish.Visibility = Visibility.Collapsed;
                    pnlDayNumber.Visibility = Visibility.Collapsed;
                    pnlOpenFile.Visibility = Visibility.Visible;
                    studentsImportTab.Visibility = Visibility.Visible;
                    teachersImportTab.Visibility = Visibility.Collapsed;
                    roomsImportTab.Visibility = Visibility.Collapsed;
                    teacherexportTab.Visibility = Visibility.Collapsed;
                    doExportTab.Visibility = Visibility.Collapsed;
                    studentsImportTab.IsSelected = true;
                    doImage.Visibility = Visibility.Collapsed;
                    tdImage.Visibility = Visibility.Collapsed;
                    soImage.Visibility = Visibility.Visible;
                    _fileType = FileType.StudentOptionsV10;
                    dpStart.DisplayDateStart = DateTime.Now;
                    dpFinish.DisplayDateStart = DateTime.Now;
                    grdSlidingScale.Visibility = Visibility.Collapsed;
                    grpDateRanges.Visibility = Visibility.Collapsed;
                    break;

                case ".sof9":
                    pnlStartFinish.Visibility = Visibility.Collapsed;
                    pnlttStartFinish.Visibility = Visibility.Collapsed;
                    pnlDayNumber.Visibility = Visibility.Collapsed;
                    pnlOpenFile.Visibility = Visibility.Visible;
                    studentsImportTab.Visibility = Visibility.Visible;
                    teachersImportTab.Visibility = Visibility.Collapsed;
                    roomsImportTab.Visibility = Visibility.Collapsed;
                    teacherexportTab.Visibility = Visibility.Collapsed;
                    doExportTab.Visibility = Visibility.Collapsed;
                    studentsImportTab.IsSelected = true;
                    doImage.Visibility = Visibility.Collapsed;
                    tdImage.Visibility = Visibility.Collapsed;
                    soImage.Visibility = Visibility.Visible;
                    _fileType = FileType.StudentOptions;
                    dpStart.DisplayDateStart = DateTime.Now;
                    dpFinish.DisplayDateStart = DateTime.Now;
                    grdSlidingScale.Visibility = Visibility.Collapsed;
                    grpDateRanges.Visibility = Visibility.Collapsed;
                    break;
                // Unknown extensions leave the panels, tabs and _fileType as they were.
                default:
                    break;
            }
        }

        /// <summary>
        /// Chooses between the explicit date pickers, when UseDates is set, and the day-offset drop
        /// downs. Both paths set the group header and the toggle text, and both end by refreshing
        /// the sliding-scale label.
        /// </summary>
        private void SetDateSelection()
        {
            if (SlidingScale.UseDates)
            {
                grpDateRanges.Header = "Daily Organiser Date Ranges";
                lbToggleDates.Text = "Select export range by days";
                pnlStartFinish.Visibility = Visibility.Visible;
                pnlDayNumber.Visibility = Visibility.Collapsed;
                dpStart.SelectedDate = SlidingScale.BeforeDate;
                dpFinish.SelectedDate = SlidingScale.AfterDate;
            }
            else
            {
                grpDateRanges.Header = "Daily Organiser Day Ranges";
                lbToggleDates.Text = "Select export range by dates";
                pnlStartFinish.Visibility = Visibility.Collapsed;
                pnlDayNumber.Visibility = Visibility.Visible;
                PrimeSelectedDates();
            }
            
            SetSlidingScaleLabel();
        }

        /// <summary>
        /// Turns the sliding scale's day offsets into drop-down indexes and writes the clamped
        /// values back, so the scale and the drop downs agree. Any exception is replaced by one
        /// with a fixed message.
        /// </summary>
        private void PrimeSelectedDates()
        {
            try
            {
                // Copy the sliding scale numbers into the day numbering drop downs.
                int before = SlidingScale.DaysBefore * -1;
                // DaysBefore is stored as a negative offset and negated to get an index. For
                // example, -3 gives 3 and selects index 3, while a positive 2 gives -2 and is
                // clamped to 0.
                if (before < 0)
                {
                    before = 0;
                }
                else if (before > 14)
                {
                    before = 13;
                }

                // Clamped the same way, so a DaysAfter of 20 selects index 13 and is saved as 13,
                // and a DaysAfter of -1 becomes 0.
                int after = SlidingScale.DaysAfter;
                if (after < 0)
                {
                    after = 0;
                }
                else if (after > 14)
                {
                    after = 13;
                }

                cbStart.SelectedIndex = before;
                cbFinish.SelectedIndex = after;
                SlidingScale.DaysBefore = before * -1;
                SlidingScale.DaysAfter = after;
                // The pickers are refilled from BeforeDate and AfterDate after the clamped offsets
                // are written back.
                dpStart.SelectedDate = SlidingScale.BeforeDate;
                dpFinish.SelectedDate = SlidingScale.AfterDate;
            }
            catch (Exception)
            {
                throw new Exception("There was an error setting the sliding scale for the Daily Organiser export dates.");
            }
            
        }

        /// <summary>
        /// Switches from the initialisation panel to the file panel and records the file path, then
        /// loads data according to _fileType. It needs _dataFile to be loaded and
        /// InitialiseFileDetails to have set the file type first.
        /// </summary>
        private void OpenFileDisplay()
        {
            pnlInitialisation.Visibility = Visibility.Collapsed;
            pnlFile.Visibility = Visibility.Visible;
            statusBar.Content = $"LISS Server URL - {LissConnectionSettings.ServerUrl}";
            fileTitle.Text = _dataFile.Description;
            fileDescription.Text = _dataFile.Path;

            LastUsedFile.FilePath = tbFileName.Text;
            switch (_fileType)
            {
                case FileType.StudentOptions:
                case FileType.StudentOptionsV10:
                    InitialiseStudentData();
                    break;

                case FileType.TimetableDevelopment:
                    // An empty picker keeps the saved date instead of clearing it, because of the
                    // ?? fallback.
                    LastUsedFile.StartDate = dpStart.SelectedDate ?? LastUsedFile.StartDate;
                    LastUsedFile.FinishDate = dpFinish.SelectedDate ?? LastUsedFile.FinishDate;
                    InitialiseTeacherData();
                    // Original timetable files load class data from the list
                    // GetTimetableDevelopmentFiles returns, along with the teacher data.
                    InitialiseClassData(GetTimetableDevelopmentFiles());
                    break;
                
                case FileType.TimetableDevelopmentV10:
                    LastUsedFile.StartDate = dpStart.SelectedDate ?? LastUsedFile.StartDate;
                    LastUsedFile.FinishDate = dpFinish.SelectedDate ?? LastUsedFile.FinishDate;
                    InitialiseTeacherData();
                    // Version 10 timetable files take class data from the open file itself rather
                    // than from that list.
                    InitialiseClassV10Data(_dataFile as TimetableDevelopmentV10File);
                    break;

                default:
                    // Daily Organiser files, and any type not listed above, save the timetable
                    // pickers' dates. They then load class data from the timetable files as well
                    // as the Daily Organiser data.
                    LastUsedFile.StartDate = dpttStart.SelectedDate ?? LastUsedFile.StartDate;
                    LastUsedFile.FinishDate = dpttFinish.SelectedDate ?? LastUsedFile.FinishDate;
                    InitialiseClassData(GetTimetableDevelopmentFiles());
                    InitialiseDailyOrganiserData();
                    break;
            }

            // The help panel depends on the SMS setting, but the two lines below show the compass
            // class statistics and hide the LISS ones for every SMS.
            if (((App)Application.Current).SMS == "compass")
            {
                compassHelpFile.Visibility = Visibility.Visible;
            }
            else
            {
                compassHelpFile.Visibility = Visibility.Collapsed;
            }

            compassClassStats.Visibility = Visibility.Visible;
            lissClassStats.Visibility = Visibility.Collapsed;
        }
    }
}
