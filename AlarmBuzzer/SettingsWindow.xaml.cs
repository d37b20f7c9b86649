/*
 * Dialog that edits the alarm settings: the constructor copies each stored setting into its
 * control, and the Save button writes the controls back, persists them and closes. Only
 * SaveButton_Click writes to LocalSettings, so closing the window any other way leaves the stored
 * settings unchanged. The banking slider keeps its label in step through updateLabel.
 */
using System.Windows;
using System.Windows.Controls;

namespace AlarmBuzzer
{
    public partial class SettingsWindow : Window
    {
        public SettingsWindow()
        {
            InitializeComponent();
            SlewModeFlag.IsChecked = LocalSettings.Default.SlewMode;
            BlockLandingWhenPlaneInAirFlag.IsChecked = LocalSettings.Default.StopFlightInSky;
            SimulationRateFlag.IsChecked = LocalSettings.Default.SimRate;
            PauseFlag.IsChecked = LocalSettings.Default.Pause;
            UnlimitedFuelFlag.IsChecked = LocalSettings.Default.UnlimitedFuel;
            BankingFlag.IsChecked = LocalSettings.Default.Banking;
            BankingAngle.Value = LocalSettings.Default.BankingAngle;
            OverspeedFlag.IsChecked = LocalSettings.Default.OverSpeed;
            MultipleAircraftsFlag.IsChecked = LocalSettings.Default.MultipleAircrafts;
            // Makes the label show the loaded angle as soon as the window opens.
            updateLabel();
        }

        private void SaveButton_Click(object sender, RoutedEventArgs e)
        {
            // A null IsChecked becomes false through GetValueOrDefault.
            LocalSettings.Default.SlewMode = SlewModeFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.StopFlightInSky = BlockLandingWhenPlaneInAirFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.SimRate = SimulationRateFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.Pause = PauseFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.UnlimitedFuel = UnlimitedFuelFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.Banking = BankingFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.BankingAngle = BankingAngle.Value;
            LocalSettings.Default.OverSpeed = OverspeedFlag.IsChecked.GetValueOrDefault();
            LocalSettings.Default.MultipleAircrafts = MultipleAircraftsFlag.IsChecked.GetValueOrDefault();

            // The assignments above only change the values in memory; Save persists them.
            LocalSettings.Default.Save();
            Close();
        }

        private void BankingAngle_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            updateLabel();
        }

        private void updateLabel()
        {
            // Shows the raw slider value: 30 gives "Banking (30°)", and fractional values appear
            // unrounded.
            BankingLabel.Text = string.Format("Banking ({0}°)", BankingAngle.Value);
        }
    }
}
