/*
 * A plugin that adds the lamp to the toolbar and listens to a SignalR hub whose URL comes from the
 * API URL. Each pushed notification goes both to the MvvmLight messenger and to the lamp.
 * InitAsync registers its handlers before starting the connection, then registers the client with
 * the license mail once it is connected. ExecuteAsync only reports success.
 */
using Microsoft.AspNetCore.SignalR.Client;
using System;
using System.Threading.Tasks;
using System.Windows;
using VivendoByte.PluginInterface;
using VivendoByteFsxLogger.DomainModel;
using VivendoByteFsxLogger.Styles.Helpers;

namespace LoggerAdvisor
{
    [PluginVersion("2.0.0.0")]
    [System.ComponentModel.Description("Real time push notification")]
    [System.ComponentModel.DisplayName("Real time push notification")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]

    public class Plugin : BasePlugin

    {

        private NotifyLamp connectionInfo = new NotifyLamp();

        private T InitParameter<T>(string key) where T : class => GetInitParameter<T>(key);

        private LoggerConfiguration configuration;

        private HubConnection hubConnection;

        /// <summary>
        /// Because the method is async void, the caller returns before DisposeAsync completes, and
        /// errors from it are swallowed.
        /// </summary>
        public async override void Dispose()
        {
            try
            {
                if (hubConnection != null)
                    await hubConnection.DisposeAsync();
            }
            catch(Exception)
            { }
        }

        public override Task<PluginResult> ExecuteAsync(object parameter)
        {
            return Task.FromResult(PluginResult.Success);
        }

        public override async Task<PluginResult> InitAsync(PluginInitParameters parameters)
        {
            try
            {
                await base.InitAsync(parameters);

                configuration = InitParameter<LoggerConfiguration>("Configuration");

                base.AddToPluginsToolbar(connectionInfo);

                // Every "/Client/" segment is replaced, so "a/Client/b" becomes
                // "a/realtimenotification/b".
                string url = Metadata.Instance.UrlApi
                    .Replace("/Client/", "/realtimenotification/");

                hubConnection = new HubConnectionBuilder()
                         .WithUrl(url)
                         .Build();

                // Hub callbacks may arrive off the UI thread, so lamp updates are marshalled
                // through the WPF dispatcher. Passing Transparent keeps the lamp color while the
                // tooltip shows the content and the lamp blinks.
                hubConnection.On<NotificationContent>("SendSingleNotification", nc =>
                {
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(
                        new PluginEvent(base.Metadata, "SendSingleNotification") { NotificationContent = nc });
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        connectionInfo.Update(nc.Content, System.Windows.Media.Colors.Transparent, true);
                    });
                });


                // When the server calls RegisterClient, the lamp turns green with the connected
                // text, and the string argument is ignored.
                hubConnection.On<string>("RegisterClient", (s) =>
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        this.connectionInfo.Update(Translations.ConnectedON, System.Windows.Media.Colors.Green);
                    });
                });

                // The connection starts two seconds after the handlers are registered.
                await Task.Delay(2000);

                await hubConnection.StartAsync();

                // Registration is sent only when a configuration was found and the connection
                // actually reached Connected.
                if (configuration != null)
                {
                    if (hubConnection.State.Equals(HubConnectionState.Connected))
                        await hubConnection.InvokeAsync("RegisterClient", configuration.LicenseMail);

                }
            }
            catch (Exception e)
            {
                // Any failure during init is shown in a message box, and the method still returns
                // Success.
                MessageBox.Show(e.ToString(), $"Cannot init {base.Metadata.ClassName}", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            
            return PluginResult.Success;
        }

    }
}
