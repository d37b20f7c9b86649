/*
 * Lets the user edit the shared settings. The constructor loads them into the text box and
 * checkbox, the browse button fills in the path from an executable picker, and Save writes both
 * values back and stores them before closing.
 */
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
            var location = ToolLocation.Text;
            // A missing file only triggers a warning; the path is still saved, so ExecuteAsync
            // skips launching until the file exists.
            if (!System.IO.File.Exists(location))
                MessageBox.Show(Translations.LittleNavmapNotFound, Translations.WarningCaption, MessageBoxButton.OK, MessageBoxImage.Warning);
            LocalSettings.Default.Location = location;
            // An indeterminate checkbox state counts as off.
            LocalSettings.Default.AttachFlightPlan = AttachFlightPlan.IsChecked ?? false;
            LocalSettings.Default.Save();
            this.Close();
        }

        private void ChooseFile_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.CheckFileExists = true;
            dialog.CheckPathExists = true;
            dialog.DefaultExt = ".exe";
            dialog.Filter = "File EXE (*.exe)|*.exe";
            dialog.Multiselect = false;
            dialog.RestoreDirectory = true;
            dialog.Title = String.Empty;
            var result = dialog.ShowDialog();
            // ShowDialog returns a nullable bool, so only a confirmed choice replaces the text;
            // cancelling keeps the path already typed.
            if (result == true)
            {
                ToolLocation.Text = dialog.FileName;
            }
        }
    }
}
