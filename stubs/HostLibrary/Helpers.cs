// Stand-in for the host program's helpers: only the members that the plug-ins call.
using System;
using System.Configuration;
using System.IO;
using System.Net.NetworkInformation;
using System.Xml.Serialization;

namespace VivendoByteFsxLogger.Styles.Helpers
{
    /// <summary>
    /// The host's configuration, kept in the XML file that the appSettings key
    /// "LoggerConfigurationFile" names (LoggerConfiguration.xml beside the host by default).
    /// </summary>
    public class LoggerConfiguration
    {
        private static readonly string fileName = ConfigurationManager.AppSettings["LoggerConfigurationFile"]
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoggerConfiguration.xml");

        private static readonly XmlSerializer serializer = new XmlSerializer(typeof(LoggerConfiguration));

        private static readonly Lazy<LoggerConfiguration> current = new Lazy<LoggerConfiguration>(() =>
        {
            if (!File.Exists(fileName))
                return new LoggerConfiguration();

            using (Stream stream = File.OpenRead(fileName))
                return (LoggerConfiguration)serializer.Deserialize(stream);
        });

        /// <summary>
        /// The folder of the flight log archives.
        /// </summary>
        public string StandardFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "FlightLogs");

        public string LicenseMail { get; set; }

        /// <summary>
        /// How often the aircraft position is recorded, in milliseconds.
        /// </summary>
        public double TimerAircraftPosition { get; set; } = 1000;

        public static LoggerConfiguration GetConfiguration()
        {
            return current.Value;
        }

        public static void SaveConfiguration()
        {
            using (Stream stream = File.Create(fileName))
                serializer.Serialize(stream, current.Value);
        }
    }

    public static class FileHelper
    {
        public static void DeleteFile(FileInfo file)
        {
            file.Delete();
        }
    }

    public static class TextHelper
    {
        /// <summary>
        /// Turns the escaped line breaks of a server reply into real ones.
        /// </summary>
        public static string PrepareStringForMessageBox(string text)
        {
            return text.Replace("\\n", Environment.NewLine);
        }
    }

    public static class InternetConnectionManager
    {
        public static bool Check()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }
    }
}
