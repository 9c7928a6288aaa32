/*
 * Reads the command-line switches once at startup into public properties that other code reaches
 * through Application.Current, and builds a dotted version string from the running assembly.
 * Switches match case-insensitively; -sms, -path and -archive take the argument after them, while
 * -usejson, -ignoreservercheck and -notransmit are on/off flags.
 */
using System.Reflection;
using System.Windows;

namespace LISSDataManager1V0
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        public string FilePath { get; set; }
        public string ArchivePath { get; set; }
        public string SMS { get; set; }
        public string VersionNo { get; set; }
        public bool useJSON { get; set; }
        public bool ignoreServerCheck { get; set; }
        public bool noTransmit { get; set; }

        void Application_Startup(object sender, StartupEventArgs e)
        {

            ignoreServerCheck = false;
            bool setPath = false;
            FilePath = string.Empty;
            bool setSMS = false;
            SMS = "compass";
            useJSON = false;
            bool setArchive = false;
            ArchivePath = string.Empty;

            // Each value is stored on the step after its switch is seen: for "-sms tds", i=0 sets
            // setSMS and i=1 stores "tds" in SMS. A value switch given last has nothing after it,
            // so its default stays.
            for (int i = 0; i <= e.Args.Length - 1; i++)
            {
                if (setPath)
                {
                    FilePath = e.Args[i];
                }
                if (setSMS)
                {
                    SMS = e.Args[i].ToLower().Trim();
                }
                if (setArchive)
                {
                    ArchivePath = e.Args[i].ToLower().Trim();
                }

                setSMS = (e.Args[i].ToLower() == "-sms");
                setPath = (e.Args[i].ToLower() == "-path");
                setArchive = (e.Args[i].ToLower() == "-archive");
                // The OR keeps a flag on once it has appeared anywhere.
                useJSON = useJSON || (e.Args[i].ToLower() == "-usejson");
                ignoreServerCheck = ignoreServerCheck || (e.Args[i].ToLower() == "-ignoreservercheck");
                noTransmit = noTransmit || (e.Args[i].ToLower() == "-notransmit");
            }
            VersionNo = Assembly.GetExecutingAssembly().GetName().Version.Major.ToString()
                + "." + Assembly.GetExecutingAssembly().GetName().Version.Minor.ToString()
                + "." + Assembly.GetExecutingAssembly().GetName().Version.Build.ToString()
                + "." + Assembly.GetExecutingAssembly().GetName().Version.Revision.ToString();

        }
    }

}
