/*
 * Prepares the control once it has loaded. It shows the version number in two places, fills in the
 * saved password and sets the connection page's captions for the configured school system. It then
 * either checks the saved connection details straight away or shows the connection page so the
 * user can enter them. Any exception is logged and reported in an error dialog, and the callback
 * passed to that dialog shuts the application down.
 */
using LISSDataManager1V0.Utilities;
using System;
using System.Windows;
using System.Windows.Controls;

namespace LISSDataManager1V0.UI
{
    public partial class LissInterface : UserControl
    {

        /// <summary>
        /// Runs after the control has loaded, so every named child element exists before its text
        /// or visibility is set. It decides which page the user sees first.
        /// </summary>
        private async void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            bool force = false;
            try
            {
                // Both version labels read the same App property. Casting Application.Current to
                // App throws if the running application is another type, and the catch below
                // handles that.
                versionNoLbl.Text = "Version No - " + ((App)Application.Current).VersionNo;
                statusVersionNo.Content = "Version No - " + ((App)Application.Current).VersionNo;

                tbPassword.Password = LissConnectionSettings.Password;

                // The connection page gets its captions whichever branch below shows it. App
                // lower-cases the system name, so the case labels are lower case; anything else,
                // including null, falls through to the generic LISS form.
                switch (((App)Application.Current).SMS)
                {
                    case "compass":
                        // A zero-width column hides the school ID field for Compass and Sentral.
                        // The default case restores it with a star width that takes the remaining
                        // space.
                        schoolIdCol.Width = new GridLength(0);
                        connectTitle.Text = "Please enter in your Compass connection details";
                        lissVersionDetails.Visibility = Visibility.Collapsed;
                        lbUrl.Text = "Compass LISS URL";
                        connectBtn.Content = "Save Compass Configuration";
                        connectionSubHeading.Text = "Please contact Compass to obtain your connection details";
                        lbPassword.Text = "API Key";
                        compassHelpConnection.Visibility = Visibility.Visible;
                        break;
                    case "sentral":
                        schoolIdCol.Width = new GridLength(0);
                        connectTitle.Text = "Please enter in your Sentral connection details";
                        lissVersionDetails.Visibility = Visibility.Collapsed;
                        lbUrl.Text = "Compass LISS URL";
                        connectBtn.Content = "Test connection to LISS server";
                        connectionSubHeading.Text = "Please contact your system administration provider to obtain your connection details";
                        lbPassword.Text = "Password";
                        compassHelpConnection.Visibility = Visibility.Collapsed;
                        break;
                    default:
                        schoolIdCol.Width = new GridLength(1, GridUnitType.Star);
                        connectTitle.Text = "Please enter in your LISS server connection details";
                        lissVersionDetails.Visibility = Visibility.Visible;
                        lbUrl.Text = "LISS Server URL";
                        connectBtn.Content = "Test connection to LISS server";
                        connectionSubHeading.Text = "Please contact your system administration provider to obtain your connection details";
                        lbPassword.Text = "Password";
                        compassHelpConnection.Visibility = Visibility.Collapsed;
                        break;
                }

                // Since force is false here, saved connection details alone choose the path. When
                // they exist, the initialisation panel shows its validation view while
                // ConnectToLissServer runs, and the connection page stays hidden.
                if (!force && LissConnectionSettings.HasConnectionDetails())
                {
                    connectionValidation.Visibility = Visibility.Visible;
                    serverProgress.Visibility = Visibility.Collapsed;
                    pnlInitialisation.Visibility = Visibility.Visible;
                    pnlFile.Visibility = Visibility.Collapsed;
                    openFilePage.Visibility = Visibility.Collapsed;
                    connectionPage.Visibility = Visibility.Collapsed;
                    tbPassword.Password = LissConnectionSettings.Password;
                    ConnectToLissServer();
                }
                else
                {
                    // Without saved details, the validation view is hidden and the connection page
                    // is shown so the user can enter them.
                    connectionValidation.Visibility = Visibility.Collapsed;
                    serverProgress.Visibility = Visibility.Collapsed;
                    pnlInitialisation.Visibility = Visibility.Visible;
                    pnlFile.Visibility = Visibility.Collapsed;
                    openFilePage.Visibility = Visibility.Collapsed;
                    connectionPage.Visibility = Visibility.Visible;
                }
            }
            catch (Exception error)
            {
                // The exception is logged before the dialog opens, then shown with its message and
                // stack trace. Because the dialog's callback shuts the application down, a failure
                // during loading is not recovered from.
                Logger.LogException(error, "");
                OpenErrorDialog(error.Message, error.StackTrace, () => Application.Current.Shutdown());
            }
        }
    }
}
