/*
 * These tests give each test its own temporary folder. The first saves a shell script as the
 * program location, runs Execute before and after the script exists, and waits for the marker file
 * the script creates. The second sets a pending flight plan by reflection and raises the archive
 * event, expecting the plan in exactly one archive and in none after Dispose.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using FlightSimulatorManager.Services;
using LittleNavMapLauncher;
using VivendoByte.PluginInterface;
using Xunit;

namespace Tests
{
    public class LittleNavMapLauncherTests : IDisposable
    {
        /// <summary>
        /// Created anew for each test, because xUnit makes a new instance per test; Dispose removes
        /// it.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task ExecuteStartsTheSavedProgramOnlyWhenItExists()
        {
            string started = Path.Combine(folder, "started");
            LocalSettings.Default.Location = Path.Combine(folder, "navmap.sh");
            using (LittleNavMapLauncher.Plugin plugin = await Host.StartAsync<LittleNavMapLauncher.Plugin>(new SimulatorManager()))
            {
                // The saved location does not exist yet, and Execute is still expected to return
                // Success.
                Assert.Equal(PluginResult.Success, await plugin.ExecuteAsync(null));

                File.WriteAllText(LocalSettings.Default.Location, "#!/bin/sh\ntouch '" + started + "'\n");
                // Needs a system with sh and chmod; the script only becomes runnable after this.
                Process.Start("chmod", "+x " + LocalSettings.Default.Location).WaitForExit();
                await plugin.ExecuteAsync(null);
                // Waits up to 100 × 100 ms, that is 10 seconds, for the started process to create
                // the marker.
                for (int i = 0; i < 100 && !File.Exists(started); i++)
                    Thread.Sleep(100);
                Assert.True(File.Exists(started));
            }
        }

        [Fact]
        public async Task PendingFlightPlanGoesIntoOneArchiveOnlyAndNoneAfterDispose()
        {
            string plan = Path.Combine(folder, "plan.pln");
            File.WriteAllText(plan, "plan");
            LocalSettings.Default.AttachFlightPlan = true;
            FlightLogFileGeneratingEventArgs third = new FlightLogFileGeneratingEventArgs();
            using (LittleNavMapLauncher.Plugin plugin = await Host.StartAsync<LittleNavMapLauncher.Plugin>(new SimulatorManager()))
            {
                // Sets the plan as if one were pending.
                typeof(LittleNavMapLauncher.Plugin).GetProperty("FlightPlan").SetValue(plugin, new FileInfo(plan));
                FlightLogFileGeneratingEventArgs first = new FlightLogFileGeneratingEventArgs();
                FlightLogFileGeneratingEventArgs second = new FlightLogFileGeneratingEventArgs();
                PluginEvent.RaiseFlightLogFileGenerating(this, first);
                PluginEvent.RaiseFlightLogFileGenerating(this, second);

                Assert.Equal(new[] { plan }, first.FilesInZip);
                // The plan goes only into the first archive, so the plug-in hands it over once.
                Assert.Empty(second.FilesInZip);
                // A plan is pending again before Dispose, so the final check shows that Dispose
                // itself stops the plug-in from adding it.
                typeof(LittleNavMapLauncher.Plugin).GetProperty("FlightPlan").SetValue(plugin, new FileInfo(plan));
            }

            PluginEvent.RaiseFlightLogFileGenerating(this, third);
            Assert.Empty(third.FilesInZip);
        }
    }
}
