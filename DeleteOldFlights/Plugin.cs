/*
 * After a yes/no prompt, deletes LogArchive*.zip files in the logger's standard folder that were
 * last written longer ago than the retention period, then reports how many were deleted. InitAsync
 * must run before ExecuteAsync, because it stores the logger configuration whose StandardFolder is
 * scanned. The retention period comes from the shared LocalSettings.Default, which SettingsWindow
 * edits and saves.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using VivendoByte.PluginInterface;
using VivendoByteFsxLogger.Styles.Helpers;

namespace DeleteOldFlights
{
    [Description("Delete old local flights")]
    [DisplayName("Delete old local flights")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Order(2000)]
    [PluginVersion("2.0.0.0")]
    public class Plugin : BasePlugin
    {
        private LoggerConfiguration configuration;

        public override void Dispose()
        { }

        public override Task<PluginResult> ExecuteAsync(object parameter)
        {
            DeleteOldArchives();

            return Task.FromResult(PluginResult.Success);
        }

        private object DeleteOldArchives()
        {
            // Answering No returns before any file is touched, so no final count is shown.
            if (MessageBox.Show(string.Format(Translations.Question, LocalSettings.Default.RetentionDays), Translations.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return 0;
            }

            int deletedCount = 0;
            DirectoryInfo directoryInfo = new DirectoryInfo(configuration.StandardFolder);
            foreach (FileInfo flightFile in directoryInfo.GetFiles("LogArchive*.zip").ToList())
            {
                TimeSpan timeSinceFlight = DateTime.Now.Subtract(flightFile.LastWriteTime);
                // Whole days are compared after truncation: with a 180-day retention, a file 180.9
                // days old gives 180 and is kept, while one 181.2 days old gives 181 and is
                // deleted.
                if ((int)timeSinceFlight.TotalDays > LocalSettings.Default.RetentionDays)
                {
                    FileHelper.DeleteFile(flightFile);
                    deletedCount++;
                }
            }

            MessageBox.Show(string.Format(Translations.FinalConfirm, deletedCount), Translations.Confirm, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return deletedCount;
        }

        public override async Task<PluginResult> InitAsync(PluginInitParameters parameters)
        {
            await base.InitAsync(parameters);
            SetupCaption();

            this.configuration = this.GetInitParameter<LoggerConfiguration>("Configuration");
            return PluginResult.Success;
        }

        public override string SetupCaption()
        {
            this.Metadata.DisplayName = Translations.PluginCaption;
            return base.SetupCaption();
        }
    }
}
