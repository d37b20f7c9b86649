using System.Threading.Tasks;
using FlightSimulatorManager.Services;
using VivendoByte.PluginInterface;
using VivendoByteFsxLogger.Styles.Helpers;
using Xunit;

// The plug-ins share the host's static events and settings, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts a plug-in as the host does: with the simulator and the configuration.
    /// </summary>
    internal static class Host
    {
        public static async Task<T> StartAsync<T>(SimulatorManager simulator) where T : BasePlugin, new()
        {
            T plugin = new T();
            await plugin.InitAsync(new PluginInitParameters { ["Connector"] = simulator, ["Configuration"] = LoggerConfiguration.GetConfiguration() });
            return plugin;
        }
    }
}
