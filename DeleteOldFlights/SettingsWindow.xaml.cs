/*
 * Lets the user edit the retention period: the window shows the saved value, keeps typed input to
 * digits, and on save stores the parsed number in LocalSettings.Default and closes.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace DeleteOldFlights
{
    public partial class SettingsWindow : Window
    {
        private Regex regex = new Regex("[^0-9]+");

        public SettingsWindow()
        {
            this.InitializeComponent();
            this.RetentionDays.Text = LocalSettings.Default.RetentionDays.ToString();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            if (int.TryParse(RetentionDays.Text, out int retentionDays))
            {
                LocalSettings.Default.RetentionDays = retentionDays;
                LocalSettings.Default.Save();
                Close();
            }
            else
            {
                // Text that cannot be parsed, such as an empty box or a number too large for int,
                // is reset to 180 and the window stays open.
                this.RetentionDays.Text = "180";
                MessageBox.Show(Translations.NotValidValue, Translations.Error, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        private void RetentionDays_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = regex.IsMatch(e.Text);
        }

        private void RetentionDays_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = e.Key == Key.Space;
        }
    }

}
