/*
 * These tests build a temporary archive folder and point the shared configuration at it. It holds
 * LogArchiveOld.zip (200 days old), LogArchiveNew.zip (100 days) and Other.zip (200 days), with
 * the retention set to 180 days. The plug-in's command runs while a background thread answers its
 * message boxes. Answering No must keep all three files. Answering Yes must delete only
 * LogArchiveOld.zip, since LogArchiveNew.zip is too recent and Other.zip lacks the LogArchive
 * prefix.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DeleteOldFlights;
using FlightSimulatorManager.Services;
using VivendoByteFsxLogger.Styles.Helpers;
using Xunit;

namespace Tests
{
    public class DeleteOldFlightsTests : IDisposable
    {
        /// <summary>
        /// A random name under the temp folder keeps runs apart; Dispose deletes the folder with
        /// its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public DeleteOldFlightsTests()
        {
            LocalSettings.Default.RetentionDays = 180;
            // The configuration object is shared, so this redirects every plug-in started
            // afterwards to the test folder.
            LoggerConfiguration.GetConfiguration().StandardFolder = folder;
            Directory.CreateDirectory(folder);
            foreach (string name in new[] { "LogArchiveOld.zip", "LogArchiveNew.zip", "Other.zip" })
                File.WriteAllText(Path.Combine(folder, name), name);
            File.SetLastWriteTime(Path.Combine(folder, "LogArchiveOld.zip"), DateTime.Now.AddDays(-200));
            File.SetLastWriteTime(Path.Combine(folder, "LogArchiveNew.zip"), DateTime.Now.AddDays(-100));
            File.SetLastWriteTime(Path.Combine(folder, "Other.zip"), DateTime.Now.AddDays(-200));
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Runs the plug-in's command while another thread answers its message boxes: the
        /// question with the given answer, then every other box with OK. It runs on the test's
        /// own thread, where the message boxes of both runs must open.
        /// </summary>
        private static void ExecuteAnswering(DialogResult answer)
        {
            using (CancellationTokenSource done = new CancellationTokenSource())
            {
                Task answering = Task.Run(() =>
                {
                    Form answered = null;
                    while (!done.IsCancellationRequested)
                    {
                        // Polls every 100 ms for the first visible form, which is the message box
                        // open on the test thread.
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Visible);
                        // A box already answered may stay visible while it closes, so it is
                        // skipped rather than answered twice.
                        if (box != null && box != answered)
                        {
                            DialogResult result = answer;
                            // BeginInvoke sets DialogResult on the box's own thread, which closes
                            // the modal box with that result.
                            box.BeginInvoke(new Action(() => box.DialogResult = result));
                            answered = box;
                            answer = DialogResult.OK;
                        }
                        Thread.Sleep(100);
                    }
                });

                // Result and Wait block this thread, so the plug-in's boxes open here and not on a
                // pool thread.
                using (DeleteOldFlights.Plugin plugin = Host.StartAsync<DeleteOldFlights.Plugin>(new SimulatorManager()).Result)
                    plugin.ExecuteAsync(null).Wait();
                // The poller stops only after the command has finished, and is awaited, so no late
                // answer reaches the next run.
                done.Cancel();
                answering.Wait();
            }
        }

        [Fact]
        public void YesDeletesOnlyOldArchivesAndNoDeletesNothing()
        {
            ExecuteAnswering(DialogResult.No);
            Assert.Equal(3, Directory.GetFiles(folder).Length);

            ExecuteAnswering(DialogResult.Yes);
            Assert.Equal(new[] { "LogArchiveNew.zip", "Other.zip" }, Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(name => name));
        }
    }
}
