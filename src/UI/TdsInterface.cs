/*
 * Connecting copies the typed name and password into the shared settings and enables Open only on
 * success; every later server call reads those settings. Opening a file clears the tabs, picks the
 * lists to show from the file type, and adds one tab for each list. Each tab owns a reload closure
 * that reads the file's rows, fetches the server's rows on a worker thread, merges them and
 * rebinds the grid. The add and delete buttons change the file and then run that same reload;
 * opening runs every tab's reload in turn.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using LISSDataManager1V0.Comparers;
using LISSDataManager1V0.Comparers.Tds;
using LISSDataManager1V0.Files;
using LISSDataManager1V0.ImportTypes.Tds;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.ServerActions;
using LISSDataManager1V0.Utilities;
using Microsoft.Win32;

namespace LISSDataManager1V0.UI
{
    /// <summary>
    /// The TDS screen: sign in to the TDS server, open a Student Options (.sof9) or Timetable
    /// Development (.tdf9) file, and for its students and subjects, or teachers and rooms, merge
    /// the file's rows with the server's, then add the ticked server rows to the file or delete
    /// the ticked file-only rows from it. Like LissInterface, it has no XAML: BuildLayout creates
    /// the controls in code.
    /// </summary>
    public partial class TdsInterface : UserControl
    {
        private TextBox tbUserName;
        private PasswordBox tbPassword;
        private Button connectBtn;
        private TextBlock connectionStatus;
        private TextBox tbFileName;
        private Button btnOpen;
        private TextBlock fileStatus;
        private TabControl tabControl;

        /// <summary>
        /// Shared by the connection test and by every tab's server fetch, so the credentials typed
        /// at the last Connect apply to all of them.
        /// </summary>
        private TdsConnectionSettings _settings;
        /// <summary>
        /// One reload for each tab of the open file, in tab order; emptied on each Open so only the
        /// current file's tabs are reloaded.
        /// </summary>
        private readonly List<Func<Task>> _reloads = new List<Func<Task>>();

        public TdsInterface()
        {
            // Must come first: the two lines after it write into controls that BuildLayout
            // creates.
            InitializeComponent();
            _settings = new TdsConnectionSettings();
            tbUserName.Text = _settings.UserName;
            tbPassword.Password = _settings.Password;
        }

        /// <summary>
        /// There is no XAML: the control tree is built in code.
        /// </summary>
        private void InitializeComponent()
        {
            BuildLayout();
        }

        private void BuildLayout()
        {
            // Connection
            tbUserName = new TextBox();
            tbPassword = new PasswordBox();
            connectBtn = new Button { Content = "Connect" };
            connectBtn.Click += connectBtn_Click;
            connectionStatus = new TextBlock();

            // File
            tbFileName = new TextBox();
            var browseButton = new Button { Content = "Browse..." };
            browseButton.Click += browseButton_Click;
            // Stays disabled until a connection test returns SUCCESS.
            btnOpen = new Button { Content = "Open", IsEnabled = false };
            btnOpen.Click += btnOpen_Click;
            fileStatus = new TextBlock();

            // One tab a list, filled when a file is opened
            tabControl = new TabControl();

            var root = new StackPanel();
            foreach (UIElement child in new UIElement[]
            {
                new TextBlock { Text = "TDS user name" }, tbUserName,
                new TextBlock { Text = "TDS password" }, tbPassword,
                connectBtn, connectionStatus,
                new TextBlock { Text = "Student Options (.sof9) or Timetable Development (.tdf9) file" }, tbFileName,
                browseButton, btnOpen, fileStatus,
                tabControl
            })
            {
                root.Children.Add(child);
            }
            Content = new ScrollViewer { Content = root };
        }

        /// <summary>
        /// Adds a tab for one list: its grid, its counts and its add and delete buttons. Opening
        /// the file, adding and deleting all reload the list: the file's rows merged with the
        /// server's.
        /// </summary>
        private void AddListTab<T>(string header, Func<List<T>> fromFile, Func<TdsConnectionSettings, List<T>> fromServer,
            Func<List<T>, List<T>, ComparerResult> merge, Action<List<T>> save, Action<List<T>> delete)
        {
            // Captured by reload and by both button handlers; each reload replaces it, so add and
            // delete always act on the list from the most recent reload.
            var rows = new List<T>();
            var grid = new DataGrid { AutoGenerateColumns = true };
            var counts = new TextBlock();
            var addButton = new Button { Content = "Add ticked server rows to the file" };
            var deleteButton = new Button { Content = "Delete ticked file-only rows" };

            Func<Task> reload = async () =>
            {
                // The file is read again on each reload, so rows saved or deleted by the last step
                // appear.
                rows = fromFile();
                // Only the server fetch runs off the UI thread; the file read, the merge and the
                // grid update run on the caller's thread.
                var serverRows = await Task.Run(() => fromServer(_settings));
                var result = merge(rows, serverRows);
                // Clearing ItemsSource before assigning it makes the grid drop its old binding and
                // rebuild from the new list.
                grid.ItemsSource = null;
                grid.ItemsSource = rows;
                // Only the merge result's new, changed and unchanged counts are shown; the grid
                // holds the list that came from the file.
                counts.Text = $"New {result.newItems} - Changed {result.changedItems} - Remaining {result.unchangedItems}";
            };
            // Both buttons use RunStep, so a failed save or delete is reported rather than thrown
            // out of the async handler.
            addButton.Click += async (sender, e) => await RunStep(() => save(rows), reload);
            deleteButton.Click += async (sender, e) => await RunStep(() => delete(rows), reload);
            _reloads.Add(reload);

            var panel = new StackPanel();
            panel.Children.Add(counts);
            panel.Children.Add(addButton);
            panel.Children.Add(deleteButton);
            panel.Children.Add(grid);
            tabControl.Items.Add(new TabItem { Header = header, Content = panel });
        }

        /// <summary>
        /// Runs a change to the file, then reloads its list; a failure is shown in the status line.
        /// </summary>
        private async Task RunStep(Action change, Func<Task> reload)
        {
            try
            {
                // The change runs on the UI thread before the reload, so the reload reads the file
                // as the change left it.
                change();
                await reload();
                // Shown after both adding and deleting, and only once the reload has also
                // succeeded.
                fileStatus.Text = "Saved " + tbFileName.Text;
            }
            catch (Exception ex)
            {
                // Catches failures from both the change and the reload; the status line shows the
                // text that LogException returns.
                fileStatus.Text = Logger.LogException(ex, "Failed to change the file - " + ex.Message);
            }
        }

        private async void connectBtn_Click(object sender, RoutedEventArgs e)
        {
            _settings.UserName = tbUserName.Text;
            _settings.Password = tbPassword.Password;
            // Disabled while the test runs so a second click cannot start an overlapping test.
            connectBtn.IsEnabled = false;
            connectionStatus.Text = "Connecting...";
            var response = await Task.Run(() => TdsServerActions.TestServerConnection(_settings));
            var connected = response == "SUCCESS";
            // Any reply other than the exact text SUCCESS is shown as the error and disables Open
            // again.
            connectionStatus.Text = connected ? "Connected" : response;
            btnOpen.IsEnabled = connected;
            connectBtn.IsEnabled = true;
        }

        private void browseButton_Click(object sender, RoutedEventArgs e)
        {
            var fileDialog = new OpenFileDialog
            {
                Filter = "TDS Data Files (*.sof9; *.tdf9)|*.sof9; *.tdf9|All Files (*.*)|*.*"
            };
            // ShowDialog returns a nullable bool, so comparing with true treats both cancel and
            // null as no choice.
            if (fileDialog.ShowDialog() == true)
            {
                tbFileName.Text = fileDialog.FileName;
            }
        }

        private async void btnOpen_Click(object sender, RoutedEventArgs e)
        {
            // Cleared before the file is checked, so an unsupported or failing file leaves no tabs
            // from the previous one.
            tabControl.Items.Clear();
            _reloads.Clear();
            var validator = new TdsFileValidator(tbFileName.Text);
            try
            {
                switch (validator.FileType)
                {
                    case FileType.StudentOptions:
                        var studentFile = (StudentOptionsFile)validator.DataFile;
                        // Opened before its tabs are added; the tabs' reloads below read their
                        // rows from this file object.
                        studentFile.OpenFile();
                        AddListTab("Students", studentFile.BuildTdsStudentImportItemsList, TdsServerActions.ImportStudents,
                            TdsStudentDataComparer.MergeDataLists, studentFile.SaveTdsStudentDataToFile, studentFile.DeleteTdsStudentDataFromFile);
                        AddListTab("Subjects", studentFile.BuildTdsSubjectImportItemsList, TdsServerActions.ImportSubjects,
                            TdsSubjectDataComparer.MergeDataLists, studentFile.SaveTdsSubjectDataToFile, studentFile.DeleteTdsSubjectDataFromFile);
                        break;
                    case FileType.TimetableDevelopment:
                        var timetableFile = (TimetableDevelopmentFile)validator.DataFile;
                        timetableFile.OpenFile();
                        AddListTab<TdsTeacherImportModel>("Teachers", timetableFile.BuildTdsTeacherImportItemsList, TdsServerActions.ImportTeachers,
                            TdsTeacherDataComparer.MergeDataLists, timetableFile.SaveTdsTeacherDataToFile, timetableFile.DeleteTdsTeacherDataFromFile);
                        AddListTab("Rooms", timetableFile.BuildTdsRoomImportItemsList, TdsServerActions.ImportRooms,
                            TdsRoomDataComparer.MergeDataLists, timetableFile.SaveTdsRoomDataToFile, timetableFile.DeleteTdsRoomDataFromFile);
                        break;
                    // Version 10 files are recognised but get no tabs; the method returns before
                    // any reload runs.
                    case FileType.StudentOptionsV10:
                    case FileType.TimetableDevelopmentV10:
                        fileStatus.Text = "Version 10 files (.sfx, .tfx) cannot exchange data with TDS. Open a .sof9 or .tdf9 file.";
                        return;
                    default:
                        fileStatus.Text = "Choose an existing .sof9 or .tdf9 file.";
                        return;
                }

                // Reloads run one after another in tab order; if one throws, the catch below
                // reports it and the later tabs stay empty.
                foreach (var reload in _reloads)
                {
                    await reload();
                }
                // Reached only once every tab has loaded.
                fileStatus.Text = "Opened " + validator.DataFile.Description;
            }
            catch (Exception ex)
            {
                fileStatus.Text = Logger.LogException(ex, "Failed to open the file - " + ex.Message);
            }
        }
    }
}
