/*
 * Builds the whole visual tree of LissInterface in code. The tree has a start-up panel with a
 * connection form and an open-file form, a file page with import and export tabs, and an error
 * dialog, all stacked in one root Grid. BuildLayout creates each control and stores most of them
 * in fields. It subscribes the named handlers, binds the connection text boxes to the control's
 * settings, and sets Content last. The small helpers Stack, Fill, TextColumn and SettingsBinding
 * keep the construction compact. Every field stays null until BuildLayout assigns it, so
 * InitializeComponent has to run before any field is used.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Shapes;

namespace LISSDataManager1V0.UI
{

    public partial class LissInterface : UserControl
    {
        // The controls that BuildLayout creates, in the order it creates them.
        private Image image;
        private ProgressBar connectionProgress;
        private Grid connectionValidation;
        private Grid pnlInitialisation;
        private TextBlock connectTitle;
        private TextBlock connectionSubHeading;
        private TextBlock lbUrl;
        private TextBox tbUrl;
        private Border serverUrlBorder;
        private Ellipse rfServerUrl;
        /// <summary>
        /// schoolIdCol is a column size, not a control; it sizes the only column of the grid that
        /// holds the School ID stack.
        /// </summary>
        private ColumnDefinition schoolIdCol;
        private TextBlock lbId;
        private TextBox tbId;
        private Border schoolIdBorder;
        private Ellipse rfSchoolId;
        private TextBlock lbUserName;
        private TextBox tbUserName;
        private Border userNameBorder;
        private Ellipse rfUserName;
        private TextBlock lbPassword;
        private PasswordBox tbPassword;
        private Border passwordBorder;
        private Ellipse rfPassword;
        private TextBlock lbVersion;
        private TextBox tbVersion;
        private Border lissVersionBorder;
        private Ellipse rfLissVersion;
        private TextBlock lbAgent;
        private TextBox tbAgent;
        private Border userAgentBorder;
        private Ellipse rfUserAgent;
        private StackPanel lissVersionDetails;
        private ProgressBar serverProgress;
        private Grid requiredFieldWarning;
        private Button connectBtn;
        private TextBlock lbError;
        private Border brdError;
        private TextBlock compassHelpConnection;
        private Grid connectionPage;
        private TextBox tbFileName;
        private DatePicker dpttStart;
        private DatePicker dpttFinish;
        private GroupBox pnlttStartFinish;
        private DatePicker dpStart;
        private DatePicker dpFinish;
        private Grid pnlStartFinish;
        private ComboBox cbStart;
        private ComboBox cbFinish;
        private Grid pnlDayNumber;
        private TextBlock lbSlidingScale;
        private Grid grdSlidingScale;
        private TextBlock lbToggleDates;
        private Grid grdDateError;
        private GroupBox grpDateRanges;
        private StackPanel pnlOpenFile;
        private Button btnOpen;
        private ProgressBar progress;
        private Label lbResetConnection;
        private TextBlock compassHelpOpenFile;
        private TextBlock versionNoLbl;
        private Grid openFilePage;
        private Image doImage;
        private Image tdImage;
        private Image soImage;
        private TextBlock fileTitle;
        private TextBlock fileDescription;
        private Button btnAddStudents;
        private Button btnDeleteStudents;
        private CheckBox headerCheckBox_student;
        private DataGrid studentDataGrid;
        private TabItem studentsImportTab;
        private Button btnAddTeachers;
        private Button btnDeleteTeachers;
        private CheckBox headerCheckBox_teacher;
        private DataGrid teacherDataGrid;
        private TabItem teachersImportTab;
        private Button btnAddRooms;
        private Button btnDeleteRooms;
        private CheckBox headerCheckBox_room;
        private DataGrid roomsDataGrid;
        private TabItem roomsImportTab;
        private Button btnExportAllClasses;
        private Button btnExportClasses_compass;
        private TextBlock tbClassesTotal_compass;
        private Grid compassClassStats;
        private Button btnExportClasses_liss;
        private TextBlock tbClassesTotal_liss;
        private Grid lissClassStats;
        private Button btnExportStudentClasses;
        private TextBlock tbStudentClassTotal;
        private TextBlock tbStudentClassTallies;
        private Button btnExportRooms;
        private TextBlock tbRoomsTotal;
        private Button btnBellTimes;
        private Button btnTimetableClasses;
        private TextBlock tbTimetableClassTotal;
        private TextBlock tbTimetableClassTallies;
        private Label lbTDLogFiles;
        /// <summary>
        /// roomsCtrls and the other RowDefinition fields below are row sizes, not controls;
        /// changing one's Height resizes the row holding a group of export controls.
        /// </summary>
        private RowDefinition roomsCtrls;
        private Grid grdClassStats;
        private Button btnAddClasses;
        private Button btnCancelClasses;
        private Button btnClearSorting;
        private Button btnClassQuickEdit;
        private Button btnClassQuickEditAll;
        private DataGrid classesDataGrid;
        private Grid grdClassCodes;
        private TabItem teacherexportTab;
        private Button btnExportReplacements;
        private TextBlock repsAndCancellationsLb;
        private TextBlock tbReplacementsTotal;
        private TextBlock tbReplacementTallies;
        private Button btnExportAbsences;
        private TextBlock tbAbsencesTotal;
        private TextBlock tbAbsenceTallies;
        private Button btnExportAllDeltas;
        private Button btnExportDeltasAndTimetable;
        private TextBlock doAndTTLb;
        private Label lbDOLogFiles;
        private RowDefinition absAndActivityCtrls;
        private RowDefinition uploadAllCtrls;
        private RowDefinition timetableUploadCtrls;
        private TabItem doExportTab;
        private TabControl tabControl;
        private ProgressBar exportProgress;
        private RichTextBox connectionHistory;
        private ScrollViewer scroller;
        private TextBlock compassHelpFile;
        private StatusBarItem statusDates;
        private StatusBarItem statusBar;
        private StatusBarItem statusVersionNo;
        private Grid pnlFile;
        private Button closebtn;
        private Label label;
        private TextBlock errorMessage;
        private TextBox stackTracer;
        private Grid errordialog;

        /// <summary>
        /// There is no XAML: the control tree is built in code, and Loaded runs UserControl_Loaded.
        /// </summary>
        private void InitializeComponent()
        {
            BuildLayout();
            Loaded += UserControl_Loaded;
        }

        /// <summary>
        /// Creates every control, assigns the fields above, wires events and sets Content at the
        /// end. Containers are filled only after their children exist, so the tree is built
        /// bottom-up. Each element is added to exactly one parent, because WPF throws if an element
        /// that already has a parent panel is added to another. Each call creates a fresh set of
        /// controls and replaces Content.
        /// </summary>
        private void BuildLayout()
        {
            // Start-up panel
            image = new Image();
            // connectionValidation only wraps connectionProgress, so the progress bar can be shown
            // or hidden as a unit through its Grid.
            connectionProgress = new ProgressBar();
            connectionValidation = new Grid();
            connectionValidation.Children.Add(connectionProgress);
            pnlInitialisation = new Grid();

            // Connection page
            connectTitle = new TextBlock();
            connectionSubHeading = new TextBlock();

            lbUrl = new TextBlock();
            tbUrl = new TextBox();
            // The handler is attached before SetBinding, so whenever the binding pushes the stored
            // ServerUrl into the box, that load raises tbUrl_TextChanged just as typing would.
            tbUrl.TextChanged += tbUrl_TextChanged;
            // The binding has no Source, so the path resolves against the TextBox's inherited
            // DataContext. Until that DataContext holds an object with a LissConnectionSettings
            // property, the binding finds nothing and the box stays empty.
            tbUrl.SetBinding(TextBox.TextProperty, SettingsBinding("ServerUrl"));
            // Each field's Border holds only its input box, so the frame around one field can be
            // styled apart from the label and the Ellipse that follow it.
            serverUrlBorder = new Border { Child = tbUrl };
            rfServerUrl = new Ellipse();

            schoolIdCol = new ColumnDefinition();
            lbId = new TextBlock { Text = "School ID" };
            tbId = new TextBox();
            tbId.TextChanged += tbId_TextChanged;
            tbId.SetBinding(TextBox.TextProperty, SettingsBinding("SchoolId"));
            schoolIdBorder = new Border { Child = tbId };
            rfSchoolId = new Ellipse();
            // The School ID stack sits in column 0, the default, of this one-column grid, so
            // setting schoolIdCol's width resizes the whole School ID group.
            var schoolIdGrid = new Grid();
            schoolIdGrid.ColumnDefinitions.Add(schoolIdCol);
            schoolIdGrid.Children.Add(Stack(lbId, schoolIdBorder, rfSchoolId));

            lbUserName = new TextBlock { Text = "User Name" };
            tbUserName = new TextBox();
            tbUserName.TextChanged += tbUserName_TextChanged;
            tbUserName.SetBinding(TextBox.TextProperty, SettingsBinding("UserName"));
            userNameBorder = new Border { Child = tbUserName };
            rfUserName = new Ellipse();

            lbPassword = new TextBlock();
            // PasswordBox.Password is not a dependency property, so unlike the other fields this
            // box gets no SettingsBinding; PasswordChanged is the only event wired to it here.
            tbPassword = new PasswordBox();
            tbPassword.PasswordChanged += tbPassword_PasswordChanged;
            passwordBorder = new Border { Child = tbPassword };
            rfPassword = new Ellipse();

            lbVersion = new TextBlock { Text = "LISS Version" };
            tbVersion = new TextBox();
            tbVersion.TextChanged += tbVersion_TextChanged;
            tbVersion.SetBinding(TextBox.TextProperty, SettingsBinding("LissVersion"));
            lissVersionBorder = new Border { Child = tbVersion };
            rfLissVersion = new Ellipse();
            lbAgent = new TextBlock { Text = "User Agent" };
            tbAgent = new TextBox();
            tbAgent.TextChanged += tbAgent_TextChanged;
            tbAgent.SetBinding(TextBox.TextProperty, SettingsBinding("UserAgent"));
            userAgentBorder = new Border { Child = tbAgent };
            rfUserAgent = new Ellipse();
            // Fill returns the panel it filled, still typed as StackPanel, so the version and
            // agent fields are grouped and stored in one expression. The argument order is their
            // top-to-bottom order.
            lissVersionDetails = Fill(new StackPanel(), lbVersion, lissVersionBorder, rfLissVersion, lbAgent, userAgentBorder, rfUserAgent);

            serverProgress = new ProgressBar();
            requiredFieldWarning = new Grid();
            requiredFieldWarning.Children.Add(new TextBlock { Text = "Please fill in every required field." });
            connectBtn = new Button();
            connectBtn.Click += connectBtn_Click;
            lbError = new TextBlock();
            // lbError sits inside brdError, so the message and its frame can be shown or hidden
            // together through the Border.
            brdError = new Border { Child = lbError };
            compassHelpConnection = new TextBlock();

            connectionPage = new Grid();
            // The argument order is the form's on-screen order, top to bottom: headings, URL,
            // school ID, user name, password, version details, then the progress bar, warning,
            // button, error area and help text.
            connectionPage.Children.Add(Stack(
                connectTitle, connectionSubHeading,
                lbUrl, serverUrlBorder, rfServerUrl,
                schoolIdGrid,
                lbUserName, userNameBorder, rfUserName,
                lbPassword, passwordBorder, rfPassword,
                lissVersionDetails,
                serverProgress, requiredFieldWarning, connectBtn, brdError, compassHelpConnection));

            // Open file page
            tbFileName = new TextBox();
            // Unlike tbFileName, the Browse button is not kept in a field; its Click subscription
            // is its only link to the rest of the control.
            var browseButton = new Button { Content = "Browse..." };
            browseButton.Click += browseButton_Click;

            // These two timetable pickers get no event handler here, unlike dpStart and dpFinish
            // below.
            dpttStart = new DatePicker();
            dpttFinish = new DatePicker();
            pnlttStartFinish = new GroupBox { Header = "Timetable Date Ranges", Content = Stack(dpttStart, dpttFinish) };

            dpStart = new DatePicker();
            // SelectedDateChanged fires both when the user picks a date and when code sets
            // SelectedDate, so these handlers also run on programmatic changes.
            dpStart.SelectedDateChanged += dpStart_SelectedDateChanged;
            dpFinish = new DatePicker();
            dpFinish.SelectedDateChanged += dpFinish_SelectedDateChanged;
            pnlStartFinish = new Grid();
            pnlStartFinish.Children.Add(Stack(dpStart, dpFinish));

            cbStart = new ComboBox();
            cbStart.SelectionChanged += cbStart_SelectionChanged;
            cbFinish = new ComboBox();
            cbFinish.SelectionChanged += cbFinish_SelectionChanged;
            // Each drop-down offers the day counts 0 to 14, so an item's index is its count.
            for (var days = 0; days <= 14; days++)
            {
                // Both boxes receive the same boxed int values. Adding items changes no selection,
                // since SelectedIndex is still -1, so no SelectionChanged fires during this loop.
                cbStart.Items.Add(days);
                cbFinish.Items.Add(days);
            }
            pnlDayNumber = new Grid();
            pnlDayNumber.Children.Add(Stack(cbStart, cbFinish));

            lbSlidingScale = new TextBlock();
            grdSlidingScale = new Grid();
            grdSlidingScale.Children.Add(lbSlidingScale);

            lbToggleDates = new TextBlock();
            // A TextBlock has no Click event, so MouseLeftButtonDown is what makes this text act
            // as a clickable toggle.
            lbToggleDates.MouseLeftButtonDown += lbToggleDates_MouseLeftButtonDown;
            grdDateError = new Grid();
            grdDateError.Children.Add(new TextBlock { Text = "The finish date is before the start date." });
            // grpDateRanges stacks the explicit dates, the day-count boxes, the sliding-scale
            // text, the toggle and the date error in that order. Collapsing any one of them moves
            // the ones below it up.
            grpDateRanges = new GroupBox { Content = Stack(pnlStartFinish, pnlDayNumber, grdSlidingScale, lbToggleDates, grdDateError) };

            // pnlOpenFile puts the timetable range group above the date range group, so both can
            // be shown or hidden together through this one panel.
            pnlOpenFile = Fill(new StackPanel(), pnlttStartFinish, grpDateRanges);

            btnOpen = new Button { Content = "Open" };
            btnOpen.Click += btnOpen_Click;
            progress = new ProgressBar();
            var resetConnectionLink = new TextBlock { Text = "Reset connection" };
            // The handler is on the inner TextBlock, not on the Label, so only clicks on the text
            // raise it; clicks on the Label's padding around the text do not.
            resetConnectionLink.MouseLeftButtonDown += lbResetConnection_MouseLeftButtonDown;
            lbResetConnection = new Label { Content = resetConnectionLink };
            compassHelpOpenFile = new TextBlock();
            versionNoLbl = new TextBlock();

            openFilePage = new Grid();
            // The open-file page reads top to bottom: file name, Browse, the date panels, Open,
            // progress, the reset link, help text and version number.
            openFilePage.Children.Add(Stack(tbFileName, browseButton, pnlOpenFile, btnOpen, progress, lbResetConnection, compassHelpOpenFile, versionNoLbl));
            // The connection and open-file pages are part of the start-up panel, so collapsing
            // pnlInitialisation hides whichever of them is showing.
            pnlInitialisation.Children.Add(Stack(image, connectionValidation, connectionPage, openFilePage));

            // File page
            doImage = new Image();
            tdImage = new Image();
            soImage = new Image();
            fileTitle = new TextBlock();
            fileDescription = new TextBlock();

            // Students import
            btnAddStudents = new Button { Content = "Add selected students to the file" };
            btnAddStudents.Click += btnAddStudents_Click;
            btnDeleteStudents = new Button { Content = "Delete selected students from the file" };
            btnDeleteStudents.Click += btnDeleteStudents_Click;
            headerCheckBox_student = new CheckBox();
            headerCheckBox_student.Click += headerCheckBox_student_Click;
            studentDataGrid = new DataGrid();
            // Column 0 is the row-selection checkbox column, with headerCheckBox_student as a live
            // control in its header; the eight text columns follow in the order they are added.
            studentDataGrid.Columns.Add(new DataGridCheckBoxColumn { Header = headerCheckBox_student });
            // Each text column gets its own TextChanged handler, so an edit reaches the handler
            // for that field. All rows share that handler, so it can tell rows apart only through
            // its sender.
            studentDataGrid.Columns.Add(TextColumn(tbStudentId_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbFirstName_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbPreferredName_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbSurname_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbForm_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbRollGroup_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbHouse_TextChanged));
            studentDataGrid.Columns.Add(TextColumn(tbGender_TextChanged));
            // The Add and Delete buttons sit above the grid in the tab's stack; the teachers and
            // rooms tabs below repeat this layout.
            studentsImportTab = new TabItem { Header = "Students", Content = Stack(btnAddStudents, btnDeleteStudents, studentDataGrid) };

            // Teachers import
            btnAddTeachers = new Button { Content = "Add selected teachers to the file" };
            btnAddTeachers.Click += btnAddTeachers_Click;
            btnDeleteTeachers = new Button { Content = "Delete selected teachers from the file" };
            btnDeleteTeachers.Click += btnDeleteTeachers_Click;
            headerCheckBox_teacher = new CheckBox();
            // The teacher header checkbox follows the same pattern as the student one: its Click
            // goes to its own handler and it is placed as the header of the grid's first column.
            headerCheckBox_teacher.Click += teacher_headerCheckBox_Click;
            teacherDataGrid = new DataGrid();
            teacherDataGrid.Columns.Add(new DataGridCheckBoxColumn { Header = headerCheckBox_teacher });
            teacherDataGrid.Columns.Add(TextColumn(tbTeacherCode_TextChanged));
            teacherDataGrid.Columns.Add(TextColumn(tbTeacherFirstName_TextChanged));
            teacherDataGrid.Columns.Add(TextColumn(tbTeacherSurname_TextChanged));
            teachersImportTab = new TabItem { Header = "Teachers", Content = Stack(btnAddTeachers, btnDeleteTeachers, teacherDataGrid) };

            // Rooms import
            btnAddRooms = new Button { Content = "Add selected rooms to the file" };
            btnAddRooms.Click += BtnAddRooms_OnClick;
            btnDeleteRooms = new Button { Content = "Delete selected rooms from the file" };
            btnDeleteRooms.Click += BtnDeleteRooms_OnClick;
            headerCheckBox_room = new CheckBox();
            headerCheckBox_room.Click += HeaderCheckBox_room_OnClick;
            roomsDataGrid = new DataGrid();
            roomsDataGrid.Columns.Add(new DataGridCheckBoxColumn { Header = headerCheckBox_room });
            roomsDataGrid.Columns.Add(TextColumn(tbRoomCode_OnTextChanged));
            roomsDataGrid.Columns.Add(TextColumn(tbRoomName_OnTextChanged));
            roomsDataGrid.Columns.Add(TextColumn(tbRoomCapacity_OnTextChanged));
            roomsImportTab = new TabItem { Header = "Rooms", Content = Stack(btnAddRooms, btnDeleteRooms, roomsDataGrid) };

            // Teacher data export
            btnExportAllClasses = new Button { Content = "Send All Timetable Data" };
            btnExportAllClasses.Click += btnExportAllClasses_Click;

            btnExportClasses_compass = new Button { Content = "Send Subject, Class and Duties Data" };
            btnExportClasses_compass.Click += btnExportClasses_Click;
            tbClassesTotal_compass = new TextBlock();
            compassClassStats = new Grid();
            // compassClassStats and lissClassStats each wrap a button with the same caption and a
            // total in their own Grid. This lets one variant be shown and the other hidden.
            compassClassStats.Children.Add(Stack(btnExportClasses_compass, tbClassesTotal_compass));

            btnExportClasses_liss = new Button { Content = "Send Subject, Class and Duties Data" };
            // Both variant buttons subscribe btnExportClasses_Click, so they trigger the same
            // handler, which can only tell them apart through its sender.
            btnExportClasses_liss.Click += btnExportClasses_Click;
            tbClassesTotal_liss = new TextBlock();
            lissClassStats = new Grid();
            lissClassStats.Children.Add(Stack(btnExportClasses_liss, tbClassesTotal_liss));

            btnExportStudentClasses = new Button { Content = "Send Student Class Data" };
            btnExportStudentClasses.Click += btnExportStudentClasses_Click;
            tbStudentClassTotal = new TextBlock();
            tbStudentClassTallies = new TextBlock();

            btnExportRooms = new Button { Content = "Send Room Data" };
            btnExportRooms.Click += btnExportRooms_Click;
            tbRoomsTotal = new TextBlock();

            btnBellTimes = new Button { Content = "Send Bell Times Data" };
            btnBellTimes.Click += btnBellTimes_Click;

            btnTimetableClasses = new Button { Content = "Send Timetable Class Data" };
            btnTimetableClasses.Click += btnTimetableClasses_Click;
            tbTimetableClassTotal = new TextBlock();
            tbTimetableClassTallies = new TextBlock();

            lbTDLogFiles = new Label { Content = "Save request logs" };
            // Here the handler is on the Label itself, whose content is a plain string, so a click
            // anywhere on the Label, padding included, raises it.
            lbTDLogFiles.MouseLeftButtonDown += lbTDLogFiles_MouseLeftButtonDown;

            // roomsCtrls is the middle row of grdClassStats and holds only the room export, so
            // its height can hide the rooms at run time and leave the other exports showing.
            roomsCtrls = new RowDefinition();
            grdClassStats = new Grid();
            // The first and third rows are Auto and size to their panels. roomsCtrls keeps the
            // default 1* height, so it shows the room export until its Height is set, for example
            // to 0.
            grdClassStats.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grdClassStats.RowDefinitions.Add(roomsCtrls);
            grdClassStats.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var classesPanel = Stack(
                btnExportAllClasses, compassClassStats, lissClassStats,
                btnExportStudentClasses, tbStudentClassTotal, tbStudentClassTallies);
            var roomsPanel = Stack(btnExportRooms, tbRoomsTotal);
            var bellTimesAndTimetablePanel = Stack(
                btnBellTimes,
                btnTimetableClasses, tbTimetableClassTotal, tbTimetableClassTallies,
                lbTDLogFiles);
            // Grid.SetRow stores an attached value on the panel itself, so it can be set before
            // the panel is added; classesPanel keeps the default row 0.
            Grid.SetRow(roomsPanel, 1);
            Grid.SetRow(bellTimesAndTimetablePanel, 2);
            grdClassStats.Children.Add(classesPanel);
            grdClassStats.Children.Add(roomsPanel);
            grdClassStats.Children.Add(bellTimesAndTimetablePanel);

            btnAddClasses = new Button { Content = "Send to the LISS Server" };
            btnAddClasses.Click += btnAddClasses_Click;
            btnCancelClasses = new Button { Content = "Cancel" };
            btnCancelClasses.Click += btnCancelClasses_Click;
            btnClearSorting = new Button { Content = "Clear Sorting" };
            btnClearSorting.Click += btnClearSorting_Click;
            btnClassQuickEdit = new Button { Content = "Quick Edit" };
            btnClassQuickEdit.Click += btnClassQuickEdit_Click;
            btnClassQuickEditAll = new Button { Content = "Quick Edit All" };
            btnClassQuickEditAll.Click += btnClassQuickEditAll_Click;
            classesDataGrid = new DataGrid();
            // The class grid raises handlers when the current cell moves and when a column header
            // is clicked to sort; btnClearSorting sits beside it in the same stack.
            classesDataGrid.CurrentCellChanged += classesDataGrid_CurrentCellChanged;
            classesDataGrid.Sorting += classesDataGrid_Sorting;
            // Four template columns follow in this order, each feeding its own TextChanged
            // handler.
            classesDataGrid.Columns.Add(TextColumn(tbClassCode_TextChanged));
            classesDataGrid.Columns.Add(TextColumn(tbStartDate_TextChanged));
            classesDataGrid.Columns.Add(TextColumn(tbEndDate_TextChanged));
            classesDataGrid.Columns.Add(TextColumn(tbCampus_TextChanged));
            grdClassCodes = new Grid();
            grdClassCodes.Children.Add(Stack(btnAddClasses, btnCancelClasses, btnClearSorting, btnClassQuickEdit, btnClassQuickEditAll, classesDataGrid));

            // The export statistics grid sits above the class-code grid and its buttons in the
            // Timetable Export tab.
            teacherexportTab = new TabItem { Header = "Timetable Export", Content = Stack(grdClassStats, grdClassCodes) };

            // Daily organiser export
            btnExportReplacements = new Button { Content = "Send Replacement, Cancellation and Room Changes Data" };
            btnExportReplacements.Click += btnExportReplacements_Click;
            repsAndCancellationsLb = new TextBlock();
            tbReplacementsTotal = new TextBlock();
            tbReplacementTallies = new TextBlock();
            btnExportAbsences = new Button { Content = "Send Absence and Activity Data" };
            btnExportAbsences.Click += btnExportAbsences_Click;
            tbAbsencesTotal = new TextBlock();
            tbAbsenceTallies = new TextBlock();
            btnExportAllDeltas = new Button { Content = "Send All Daily Change Data" };
            btnExportAllDeltas.Click += btnExportAllDeltas_Click;
            btnExportDeltasAndTimetable = new Button { Content = "Send All Daily Organiser and Timetable Data" };
            btnExportDeltasAndTimetable.Click += btnExportDeltasAndTimetable_Click;
            doAndTTLb = new TextBlock();
            lbDOLogFiles = new Label { Content = "Save request logs" };
            lbDOLogFiles.MouseLeftButtonDown += lbDOLogFiles_MouseLeftButtonDown;

            // The last three row definitions are kept in fields, so their sizes can be changed
            // after layout, for example to collapse a group of upload controls. The first row
            // holds the replacements export, which every system shows, so nothing collapses it.
            // Grid rows are indexed by the order in which they are added.
            absAndActivityCtrls = new RowDefinition();
            uploadAllCtrls = new RowDefinition();
            timetableUploadCtrls = new RowDefinition();
            var doExportGrid = new Grid();
            // Every row here starts at the default 1* height, so no group is collapsed until code
            // changes the Height of one of the three stored rows.
            doExportGrid.RowDefinitions.Add(new RowDefinition());
            doExportGrid.RowDefinitions.Add(absAndActivityCtrls);
            doExportGrid.RowDefinitions.Add(uploadAllCtrls);
            doExportGrid.RowDefinitions.Add(timetableUploadCtrls);
            var replacementsPanel = Stack(btnExportReplacements, repsAndCancellationsLb, tbReplacementsTotal, tbReplacementTallies);
            var absencesPanel = Stack(btnExportAbsences, tbAbsencesTotal, tbAbsenceTallies);
            var uploadAllPanel = Stack(btnExportAllDeltas);
            var timetablePanel = Stack(btnExportDeltasAndTimetable, doAndTTLb, lbDOLogFiles);
            // replacementsPanel keeps the default row 0. Adding these row definitions in a
            // different order would move the panels with them.
            Grid.SetRow(absencesPanel, 1);
            Grid.SetRow(uploadAllPanel, 2);
            Grid.SetRow(timetablePanel, 3);
            doExportGrid.Children.Add(replacementsPanel);
            doExportGrid.Children.Add(absencesPanel);
            doExportGrid.Children.Add(uploadAllPanel);
            doExportGrid.Children.Add(timetablePanel);
            doExportTab = new TabItem { Header = "Daily Organiser Export", Content = doExportGrid };

            // Tabs are added in display order, so the indices run Students 0, Teachers 1, Rooms 2,
            // Timetable Export 3 and Daily Organiser Export 4; SelectedIndex and Items use these
            // positions.
            tabControl = new TabControl();
            tabControl.Items.Add(studentsImportTab);
            tabControl.Items.Add(teachersImportTab);
            tabControl.Items.Add(roomsImportTab);
            tabControl.Items.Add(teacherexportTab);
            tabControl.Items.Add(doExportTab);

            exportProgress = new ProgressBar();
            connectionHistory = new RichTextBox();
            // The history box is wrapped in its own ScrollViewer, kept in the scroller field, so
            // code can reach that scroll position directly.
            scroller = new ScrollViewer { Content = connectionHistory };
            compassHelpFile = new TextBlock();
            var backButton = new Button { Content = "Back" };
            backButton.Click += backButton_Click;
            var exitButton = new Button { Content = "Exit" };
            exitButton.Click += exitButton_Click;

            statusDates = new StatusBarItem();
            statusBar = new StatusBarItem();
            statusVersionNo = new StatusBarItem();
            // StatusBar items are laid out left to right in the order added: dates, then status
            // text, then version number.
            var footer = new StatusBar();
            footer.Items.Add(statusDates);
            footer.Items.Add(statusBar);
            footer.Items.Add(statusVersionNo);

            pnlFile = new Grid();
            // The whole file page is one vertical stack inside a ScrollViewer, so the images,
            // titles, tabs, progress bar, history, help text, buttons and footer scroll together.
            pnlFile.Children.Add(new ScrollViewer { Content = Stack(
                doImage, tdImage, soImage, fileTitle, fileDescription,
                tabControl, exportProgress, scroller, compassHelpFile,
                backButton, exitButton, footer) });

            // Error dialog
            closebtn = new Button { Content = "Close" };
            closebtn.Click += closebtn_Click;
            label = new Label();
            errorMessage = new TextBlock();
            stackTracer = new TextBox();
            errordialog = new Grid();
            // The error dialog stacks the Close button, a label, the message text and a text box
            // for the stack trace.
            errordialog.Children.Add(Stack(closebtn, label, errorMessage, stackTracer));

            // The start-up panel (holding the connection and open-file pages), the file page and
            // the error dialog share one root Grid cell and sit on top of each other. Later
            // children draw above earlier ones, so errordialog covers the other pages wherever it
            // is visible. The children have no visibility set here, so which page shows has to be
            // switched elsewhere.
            var root = new Grid();
            root.Children.Add(pnlInitialisation);
            root.Children.Add(pnlFile);
            root.Children.Add(errordialog);
            Content = root;
        }

        /// <summary>
        /// A two-way binding of a connection field to the named property of the control's
        /// LissConnectionSettings, so what the user types is what the connection test uses.
        /// </summary>
        private static Binding SettingsBinding(string property)
        {
            // For "SchoolId" the path becomes "LissConnectionSettings.SchoolId". With TwoWay,
            // typed text is written back to the source, by default when the TextBox loses focus.
            return new Binding("LissConnectionSettings." + property) { Mode = BindingMode.TwoWay };
        }

        private static StackPanel Stack(params UIElement[] children)
        {
            // A new StackPanel is vertical by default, so children appear top to bottom in
            // argument order; called with no arguments it returns an empty panel.
            return Fill(new StackPanel(), children);
        }

        private static T Fill<T>(T panel, params UIElement[] children) where T : Panel
        {
            // Children are added in argument order. A null child, or one that already has a
            // parent, makes Add throw, and any children added before it stay in the panel.
            foreach (var child in children)
            {
                panel.Children.Add(child);
            }
            return panel;
        }

        private static DataGridTemplateColumn TextColumn(TextChangedEventHandler handler)
        {
            // The factory only describes a TextBox; the DataGrid builds a separate TextBox from it
            // for every cell it generates in this column.
            var factory = new FrameworkElementFactory(typeof(TextBox));
            // AddHandler on the factory attaches the handler to each generated TextBox, so one
            // delegate is shared by every row of the column.
            factory.AddHandler(TextBoxBase.TextChangedEvent, handler);
            // Only CellTemplate is set, so the same TextBox template is used to show each cell of
            // the column.
            return new DataGridTemplateColumn { CellTemplate = new DataTemplate { VisualTree = factory } };
        }
    }
}
