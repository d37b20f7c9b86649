// Example host's WPF part, for Windows only: an application whose dispatcher runs the commands,
// and a window that shows the host's toolbar.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using VivendoByte.PluginInterface;

namespace Host
{
    internal static class WpfHost
    {
        public static void Run(Func<Action, Task> commands)
        {
            Application application = new Application();
            StackPanel toolbar = new StackPanel { Orientation = Orientation.Horizontal };
            Window window = new Window { Title = "Plugins toolbar", Content = toolbar, SizeToContent = SizeToContent.WidthAndHeight };

            application.Startup += async (sender, e) =>
            {
                window.Show();
                await commands(() => BasePlugin.PluginsToolbar.ForEach(element => toolbar.Children.Add((UIElement)element)));
            };
            application.Run(window);
        }
    }
}
