// Example host: loads one plug-in, initialises it as the host program does, runs the commands
// given after it, and disposes it.
// Usage: Host.exe <plug-in dll> [execute|settings|takeoff|landing|record|data|archive|Name=Value]...
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using FlightSimulatorManager.Services;
using VivendoByte.PluginInterface;
using VivendoByteFsxLogger.Styles.Helpers;

namespace Host
{
    /// <summary>
    /// Commands run strictly one after another, each awaited. A failing command is printed and does
    /// not stop the rest.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The single simulator given to the plug-in as "Connector". Name=Value commands change its
        /// properties, and "data" raises its event, so the plug-in sees each change on this same
        /// object.
        /// </summary>
        private static readonly SimulatorManager simulator = new SimulatorManager();
        private static readonly LoggerConfiguration configuration = LoggerConfiguration.GetConfiguration();

        /// <summary>
        /// WPF needs a single-threaded apartment, and WpfHost runs on this thread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Host.exe <plug-in dll> [execute|settings|takeoff|landing|record|data|archive|Name=Value]...");
                return 1;
            }

            BasePlugin plugin;
            try
            {
                Assembly assembly = Assembly.LoadFrom(args[0]);
                // The type must be named after the assembly. An assembly named AlarmBuzzer gives
                // "AlarmBuzzer.Plugin". A missing type throws because of true, and a type not
                // derived from BasePlugin fails the cast; both end in the catch.
                plugin = (BasePlugin)Activator.CreateInstance(assembly.GetType(assembly.GetName().Name + ".Plugin", true));
            }
            catch (Exception e)
            {
                // GetBaseException unwraps, for example, the TargetInvocationException of a
                // throwing constructor, so the real cause is printed.
                Console.WriteLine("load: failed: {0}", e.GetBaseException().Message);
                return 1;
            }

            // The archive command writes here; CreateDirectory does nothing if the folder exists.
            Directory.CreateDirectory(configuration.StandardFolder);

            // The host's toolbar and the dispatcher that plug-ins update it through exist only
            // where WPF does.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                WpfHost.Run(showToolbar => RunAsync(plugin, args.Skip(1), showToolbar));
            else
                RunAsync(plugin, args.Skip(1), () => { }).Wait();

            // On Windows this runs only after the application shuts down when the toolbar window
            // is closed.
            plugin.Dispose();
            // Returns 0 even when commands failed, because Print only prints failures.
            return 0;
        }

        private static async Task RunAsync(BasePlugin plugin, IEnumerable<string> commands, Action showToolbar)
        {
            await Print("init", () => plugin.InitAsync(new PluginInitParameters { ["Connector"] = simulator, ["Configuration"] = configuration }));
            // Shown only after init has finished, so elements added during init are included.
            showToolbar();

            foreach (string command in commands)
                await Print(command, () => RunCommandAsync(plugin, command));
        }

        /// <summary>
        /// Prints "command: result", with booleans lowercased, such as "takeoff: true". Any
        /// exception, even one thrown before the task starts, is printed as "command: failed:
        /// message" and swallowed.
        /// </summary>
        private static async Task Print<T>(string command, Func<Task<T>> action)
        {
            try
            {
                T result = await action();
                Console.WriteLine("{0}: {1}", command, result is bool ? result.ToString().ToLowerInvariant() : result);
            }
            catch (Exception e)
            {
                Console.WriteLine("{0}: failed: {1}", command, e.GetBaseException().Message);
            }
        }

        private static async Task<object> RunCommandAsync(BasePlugin plugin, string command)
        {
            // Splits at the first '=' only, so "AircraftName=A=B" stores "A=B".
            string[] assignment = command.Split(new[] { '=' }, 2);
            if (assignment.Length == 2)
            {
                // The name must match a public SimulatorManager property exactly. Otherwise
                // property is null and the next line throws, which Print reports.
                PropertyInfo property = typeof(SimulatorManager).GetProperty(assignment[0]);
                // Invariant culture makes "SimulationRate=0.5" parse with a dot on any locale. The
                // stored value is read back for printing.
                property.SetValue(simulator, Convert.ChangeType(assignment[1], property.PropertyType, CultureInfo.InvariantCulture));
                return property.GetValue(simulator);
            }

            switch (command)
            {
                case "execute":
                    return await plugin.ExecuteAsync(null);
                case "settings":
                    // Expects a SettingsWindow type in the plug-in's namespace with a
                    // parameterless constructor; ShowDialog's return value is printed.
                    Type window = plugin.GetType().Assembly.GetType(plugin.GetType().Namespace + ".SettingsWindow", true);
                    return window.GetMethod("ShowDialog").Invoke(Activator.CreateInstance(window), null);
                case "takeoff":
                    return await plugin.CheckForTakeOffAsync(null);
                case "landing":
                    return await plugin.CheckForLandingAsync(null);
                case "record":
                    PluginEvent.RaiseFlightLogRecordStarted(plugin);
                    return "flight log recording started";
                case "data":
                    simulator.RaiseNewDataAvailable();
                    return "new data sent";
                case "archive":
                    return WriteArchive();
                default:
                    throw new ArgumentException("unknown command");
            }
        }

        private static string WriteArchive()
        {
            // Handlers receive the same args object with a null sender and add file paths to
            // FilesInZip.
            FlightLogFileGeneratingEventArgs e = new FlightLogFileGeneratingEventArgs();
            PluginEvent.RaiseFlightLogFileGenerating(null, e);

            // The name is LogArchive plus the local time as 14 digits, from year to second.
            string path = Path.Combine(configuration.StandardFolder, "LogArchive" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".zip");
            using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Only file names are kept inside the zip. If no handler added files, an empty zip
                // is still created.
                foreach (string file in e.FilesInZip)
                    zip.CreateEntryFromFile(file, Path.GetFileName(file));
            }

            // For example "…\LogArchive….zip [plan.pln]", with empty brackets when nothing was
            // added.
            return path + " [" + string.Join(", ", e.FilesInZip.Select(Path.GetFileName)) + "]";
        }
    }
}
