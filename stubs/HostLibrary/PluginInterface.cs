// Stand-in for the host program's plug-in interface: only the members that the plug-ins call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Threading.Tasks;
using VivendoByteFsxLogger.DomainModel;

namespace VivendoByte.PluginInterface
{
    public enum PluginResult
    {
        Success
    }

    /// <summary>
    /// What the host hands to every plug-in at start, by key: "Connector" and "Configuration".
    /// </summary>
    public class PluginInitParameters : Dictionary<string, object>
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PluginVersionAttribute : Attribute
    {
        public PluginVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class OrderAttribute : Attribute
    {
        public OrderAttribute(int order)
        {
            Order = order;
        }

        public int Order { get; }
    }

    public class FlightLogFileGeneratingEventArgs : EventArgs
    {
        /// <summary>
        /// The files that the host puts into the flight log archive.
        /// </summary>
        public List<string> FilesInZip { get; } = new List<string>();
    }

    public class PluginEvent
    {
        public PluginEvent(Metadata sender, string name)
        {
            Sender = sender;
            Name = name;
        }

        public Metadata Sender { get; }

        public string Name { get; }

        public NotificationContent NotificationContent { get; set; }

        public static event EventHandler FlightLogRecordStarted;

        public static event EventHandler<FlightLogFileGeneratingEventArgs> FlightLogFileGenerating;

        public static void RaiseFlightLogRecordStarted(object sender)
        {
            FlightLogRecordStarted?.Invoke(sender, EventArgs.Empty);
        }

        public static void RaiseFlightLogFileGenerating(object sender, FlightLogFileGeneratingEventArgs e)
        {
            FlightLogFileGenerating?.Invoke(sender, e);
        }
    }

    public abstract class BasePlugin : IDisposable
    {
        private PluginInitParameters initParameters = new PluginInitParameters();

        protected BasePlugin()
        {
            Metadata = new Metadata
            {
                DisplayName = GetType().GetCustomAttribute<DisplayNameAttribute>()?.DisplayName,
                ClassName = GetType().FullName
            };
        }

        /// <summary>
        /// The elements that plug-ins put on the host's toolbar, for the host to show.
        /// </summary>
        public static List<object> PluginsToolbar { get; } = new List<object>();

        public Metadata Metadata { get; }

        public virtual Task<PluginResult> InitAsync(PluginInitParameters parameters)
        {
            initParameters = parameters;
            return Task.FromResult(PluginResult.Success);
        }

        public virtual Task<PluginResult> ExecuteAsync(object parameter)
        {
            return Task.FromResult(PluginResult.Success);
        }

        public virtual Task<bool> CheckForTakeOffAsync(object parameter)
        {
            return Task.FromResult(true);
        }

        public virtual Task<bool> CheckForLandingAsync(object parameter)
        {
            return Task.FromResult(true);
        }

        public virtual string SetupCaption()
        {
            return Metadata.DisplayName;
        }

        public virtual void Dispose()
        {
        }

        protected T GetInitParameter<T>(string key) where T : class
        {
            return initParameters.TryGetValue(key, out object value) ? value as T : null;
        }

        protected void AddToPluginsToolbar(object element)
        {
            PluginsToolbar.Add(element);
        }
    }
}
