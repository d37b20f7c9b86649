/*
 * Plugs into the host as a tool that starts the configured executable and can put a chosen flight
 * plan file into the generated flight log archive. InitAsync subscribes to the host's
 * log-generation event, and Dispose unsubscribes. When attaching is on, CheckForTakeOffAsync asks
 * the user for a file and keeps it in FlightPlan. The event handler later adds that file to the
 * zip and clears FlightPlan, so the next flight asks again.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using Microsoft.Win32;
using VivendoByte.PluginInterface;

namespace LittleNavMapLauncher
{
    [Category("Tools")]
    [DisplayName("Navmap Launcher")]
    [Description("Navmap Launcher")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [PluginVersion("2.0.0.0")]
    [Order(2000)]
    public class Plugin : BasePlugin
    {
        /// <summary>
        /// Set by the takeoff check and cleared once the file is attached; null means no plan is
        /// waiting.
        /// </summary>
        public FileInfo FlightPlan { get; private set; }

        public override void Dispose()
        {
            PluginEvent.FlightLogFileGenerating -= PluginEvent_FlightLogFileGenerating;
        }

        public override Task<PluginResult> ExecuteAsync(object parameter)
        {
            var location = LocalSettings.Default.Location;
            // An unset or stale path skips the launch without any message, and Success is still
            // returned.
            if (File.Exists(location))
            {
                Process.Start(location);
            }
            return Task.FromResult(PluginResult.Success);
        }

        public override async Task<PluginResult> InitAsync(PluginInitParameters parameters)
        {
            PluginEvent.FlightLogFileGenerating += PluginEvent_FlightLogFileGenerating;
            SetupCaption();
            await base.InitAsync(parameters);
            return PluginResult.Success;
        }

        private void PluginEvent_FlightLogFileGenerating(object sender, FlightLogFileGeneratingEventArgs e)
        {
            if (LocalSettings.Default.AttachFlightPlan && FlightPlan != null && FlightPlan.Exists)
            {
                e.FilesInZip.Add(FlightPlan.FullName);
                // Cleared so that a later flight asks for a new file instead of attaching this one
                // again.
                FlightPlan = null;
            }
        }

        public override string SetupCaption()
        {
            Metadata.DisplayName = Translations.PluginCaption;
            return base.SetupCaption();
        }

        public override Task<bool> CheckForTakeOffAsync(object parameter)
        {
            var check = true;
            // The dialog opens only when no plan is waiting, so repeated checks after a choice do
            // not show it again.
            if (LocalSettings.Default.AttachFlightPlan && FlightPlan == null)
            {
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Filter = "All files (*.*)|*.*";
                dialog.Title = Translations.DialogTitle;
                dialog.DefaultExt = string.Empty;
                dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                // Cancelling gives false or null, and both make the check return false. A chosen
                // file that no longer exists still returns true but stores no plan.
                check = dialog.ShowDialog() ?? false;
                if (check && File.Exists(dialog.FileName))
                {
                    FlightPlan = new FileInfo(dialog.FileName);
                }
            }

            return Task.FromResult(check);
        }
    }
}
