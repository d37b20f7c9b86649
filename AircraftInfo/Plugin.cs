/*
 * Shows the current aircraft name as a clickable toolbar label. On init it takes the manager
 * passed as "Connector", subscribes to its new-data event and adds a hidden label to the plugins
 * toolbar. Each data event re-reads AircraftName on the UI thread and makes the label visible.
 * Clicking the label opens a web search for the shown name, and Dispose disconnects the manager.
 */
namespace AircraftInfo
{
    using FlightSimulatorManager.Services;
    using System;
    using System.ComponentModel;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using VivendoByte.PluginInterface;
    using System.Diagnostics;

    [PluginVersion("2.0.0.0")]
    [DisplayName("Aircraft Info")]
    [Description("Aircraft Info")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Plugin : BasePlugin
    {
        ContentControl element;
        IManager connector;

        public override async Task<PluginResult> InitAsync(PluginInitParameters parameters)
        {
            try
            {
                await base.InitAsync(parameters);

                connector = GetInitParameter<IManager>("Connector");
                connector.NewDataAvailable += Connector_NewDataAvailable;

                // The label starts hidden, so it appears only once the first data event has filled
                // in its content.
                element = new Label() { Visibility = Visibility.Hidden, Cursor = Cursors.Hand };
                element.MouseLeftButtonUp += Element_MouseLeftButtonUp;

                AddToPluginsToolbar(element);
            }
            catch (Exception) { }

            // Success is returned even when a step above threw, because the exception is caught
            // and dropped.
            return PluginResult.Success;
        }

        private void Element_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Escaping lets a name with spaces or symbols form a valid query string.
            string query = Uri.EscapeDataString(element.Content.ToString());
            Process.Start("https://www.google.it/search?q=" + query);
        }

        private void Connector_AircraftChanged(object sender, EventArgs e)
        {
            updateInfo();
        }

        private void Connector_NewDataAvailable(object sender, DataAvailableEventArgs e)
        {
            updateInfo();
        }

        private void updateInfo()
        {
            try
            {
                // Invoke runs the update on the WPF dispatcher thread, where the label must be
                // touched. The calling event thread waits until the update finishes.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    element.Content = connector.AircraftName;
                    element.ToolTip = connector.AircraftName;
                    element.Visibility = Visibility.Visible;
                }));
            }
            catch (Exception) { }
        }
        public override Task<PluginResult> ExecuteAsync(object parameter)
        {
            return base.ExecuteAsync(parameter);
        }

        public override void Dispose()
        {
            connector.Disconnect();
            base.Dispose();
        }
    }
}
