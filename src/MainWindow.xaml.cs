/*
 * Picks the interface control the window hosts, and the window title, from the lowercased, trimmed
 * SMS value that App parsed.
 */
using LISSDataManager1V0.UI;
using System.Windows;

namespace LISSDataManager1V0
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        public MainWindow()
        {
            // Must run first, since it creates appContainer; adding children before it would hit a
            // null container.
            InitializeComponent();

            switch (((App)Application.Current).SMS)
            {
                case "compass":
                    ((App)Application.Current).MainWindow.Title = "Northwind Scheduling - Compass Data Manager";
                    appContainer.Children.Add(new LissInterface());
                    break;
                case "tds":
                    ((App)Application.Current).MainWindow.Title = "Northwind Scheduling - TDS Data Manager";
                    appContainer.Children.Add(new TdsInterface());
                    break;
                // Hosts the compass control but keeps the current title and turns on JSON; useJSON
                // is set only after the control is built.
                case "tass":
                    appContainer.Children.Add(new LissInterface());
                    ((App)Application.Current).useJSON = true;
                    break;
                default:
                    appContainer.Children.Add(new LissInterface());
                    break;
            }
        }
    }
}
