/*
 * Edits one timer setting held in the shared logger configuration through a selector named Timer.
 * The constructor preselects the stored value, selection changes warn about 100, and Save applies
 * the choice before closing.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using VivendoByteFsxLogger.Styles.Helpers;

namespace BlackBoxTimer
{
    public partial class MainWindow : Window
    {
        private LoggerConfiguration currentConfig = LoggerConfiguration.GetConfiguration();

        public MainWindow()
        {
            InitializeComponent();

            this.Timer.SelectedItem = this.currentConfig.TimerAircraftPosition;
        }

        private void Save_Click(Object sender, RoutedEventArgs e)
        {
            if (this.Timer.SelectedItem == null)
                return;

            // The unboxing cast expects Double items; any other item type throws here.
            Double value = (Double)this.Timer.SelectedItem;

            // Below 100 nothing changes, yet the window still closes.
            if (value >= 100)
            {
                this.currentConfig.TimerAircraftPosition = value;

                // Exactly 100 is kept in memory but never persisted, as the warning in
                // Timer_SelectionChanged announces.
                if (value != 100)
                    LoggerConfiguration.SaveConfiguration();
            }

            this.Close();
        }

        private void Timer_SelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (this.Timer.SelectedItem == null)
                return;

            this.Warnings.Text = String.Empty;

            if ((Double)this.Timer.SelectedItem == 100)
                this.Warnings.Text = "This timer will NOT be saved!";
        }
    }
}
