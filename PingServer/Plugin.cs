using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using VivendoByte.PluginInterface;
using VivendoByteFsxLogger.DomainModel;
using VivendoByteFsxLogger.Styles.Helpers;

namespace PingServer
{
    /// <summary>
    /// Plugin main entry point
    /// </summary>
    /// <seealso cref="VivendoByte.PluginInterface.BasePlugin" />
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    [Description("Ping FlightSim server")]
    [DisplayName("Ping FlightSim server")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Category("File")]
    [PluginVersion("2.0.0.0")]
    public class Plugin : BasePlugin
    {
        /// <summary>
        /// Init as an asynchronous operation.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>
        /// A Task&lt;PluginResult&gt; representing the asynchronous operation.
        /// </returns>
        public override async Task<VivendoByte.PluginInterface.PluginResult> InitAsync(PluginInitParameters parameters)
        {
            // The caption is set before base initialisation runs.
            SetupCaption();
            await base.InitAsync(parameters);
            return VivendoByte.PluginInterface.PluginResult.Success;
        }

        /// <summary>
        /// Executes as an asynchronous operation.
        /// </summary>
        /// <param name="parameter">This parameter is for general-purpose. If this plugin was called from toolbar, it will contain instance of DataIdent for currently selected aircraft. In all other cases it may be whatever you want.</param>
        /// <returns>
        /// A task that represents the asynchronous operation.
        /// The task result contains the <see cref="PluginResult" />.
        /// </returns>
        public override async Task<VivendoByte.PluginInterface.PluginResult> ExecuteAsync(object parameter)
        {
            if (!InternetConnectionManager.Check())
            {
                MessageBox.Show(Translations.MissingInternet, Translations.Confirm, MessageBoxButton.OK, MessageBoxImage.Hand);
                // Success is returned even when offline. The message box is the only sign that
                // nothing was sent.
                return VivendoByte.PluginInterface.PluginResult.Success;
            }

            try
            {
                using HttpClient client = new HttpClient();

                client.BaseAddress = new Uri(VivendoByteFsxLogger.DomainModel.Metadata.Instance.UrlApi);
                // A request that exceeds this timeout is cancelled and throws, which the catch
                // below reports as a contact error. Until then, the dialog below does not appear.
                client.Timeout = TimeSpan.FromMinutes(15);

                var configuration = this.GetInitParameter<LoggerConfiguration>("Configuration");

                // The relative path resolves against BaseAddress. A non-success HTTP status makes
                // GetStringAsync throw, so the server's reply is only shown for successful
                // responses.
                var response = await client.GetStringAsync("Ping?who=" + WebUtility.UrlEncode(configuration.LicenseMail));

                MessageBox.Show(TextHelper.PrepareStringForMessageBox(string.Format(Translations.ResponseFromServer, response)), Translations.Confirm, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            catch (Exception)
            {
                // Every failure ends here, including a missing configuration or a malformed API
                // address. No detail is shown to the user.
                MessageBox.Show(TextHelper.PrepareStringForMessageBox(Translations.ErrorDuringContactToServer), Translations.Confirm, MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // The result is always Success. Outcomes reach the user only through the message
            // boxes.
            return VivendoByte.PluginInterface.PluginResult.Success;
        }

        /// <summary>
        /// When overridden in a derived class, setups the caption in metadata class.
        /// </summary>
        /// <returns>
        /// Returns new caption.
        /// </returns>
        public override string SetupCaption()
        {
            // DisplayName is set before the base call so that the base implementation runs after
            // the translated caption is in place.
            base.Metadata.DisplayName = Translations.PluginCaption;
            return base.SetupCaption();
        }
    }
}
