/*
 * Keeps the launcher's two per-user settings, the executable path and whether to attach a flight
 * plan, in one shared instance. The plugin reads these settings, and the settings window writes
 * them and saves them.
 */
namespace LittleNavMapLauncher
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.4.0.0")]
    internal sealed class LocalSettings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that indexer reads and writes lock across threads.
        /// Every caller shares this one object, so a value set anywhere is seen everywhere, even
        /// before Save stores it.
        /// </summary>
        private static LocalSettings defaultInstance = ((LocalSettings)(global::System.Configuration.SettingsBase.Synchronized(new LocalSettings())));

        public static LocalSettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string Location
        {
            get
            {
                // The setting is user-scoped, so each Windows user keeps a separate path. The cast
                // expects the stored value to be a string.
                return ((string)(this["Location"]));
            }
            set
            {
                this["Location"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AttachFlightPlan
        {
            get
            {
                // The default value "False" is parsed into a bool, so attaching stays off until
                // the user turns it on.
                return ((bool)(this["AttachFlightPlan"]));
            }
            set
            {
                this["AttachFlightPlan"] = value;
            }
        }
    }
}
