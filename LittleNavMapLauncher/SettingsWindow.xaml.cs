using System;
using System.Windows;
using Microsoft.Win32;

namespace LittleNavMapLauncher
{
    public partial class SettingsWindow
    {
        public SettingsWindow()
        {
            InitializeComponent();
            ToolLocation.Text = LocalSettings.Default.Location;
            AttachFlightPlan.IsChecked = LocalSettings.Default.AttachFlightPlan;
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            var val = ToolLocation.Text;
            // A missing file only triggers a warning. The path is still saved, and launching
            // simply does nothing while the file is absent.
            if (!System.IO.File.Exists(val))
                MessageBox.Show(Translations.LittleNavmapNotFound, Translations.WarningCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
            LocalSettings.Default.Location = val;
            // IsChecked is nullable for three-state toggles. Null is stored as false.
            LocalSettings.Default.AttachFlightPlan = AttachFlightPlan.IsChecked ?? false;
            // Without Save, the changes last only for the current session.
            LocalSettings.Default.Save();
            this.Close();
        }

        private void ChooseFile_Click(object sender, RoutedEventArgs e)
        {
            var file = new OpenFileDialog();
            file.CheckFileExists = true;
            file.CheckPathExists = true;
            file.DefaultExt = ".exe";
            file.Filter = "File EXE (*.exe)|*.exe";
            file.Multiselect = false;
            file.RestoreDirectory = true;
            file.Title = String.Empty;
            var result = file.ShowDialog();
            // ShowDialog returns a nullable bool. Cancelling leaves the text box unchanged.
            if (result == true)
            {
                ToolLocation.Text = file.FileName;
            }
        }
    }
}
