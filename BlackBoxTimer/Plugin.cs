/*
 * Plugin entry point whose execution shows the timer dialog and then returns the base class
 * result.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using VivendoByte.PluginInterface;


namespace BlackBoxTimer
{
    [Description("Black Box Timer")]
    [DisplayName("Black Box Timer")]
    [EditorBrowsable(EditorBrowsableState.Always)]
	[PluginVersion("1.0.0.0")]
	public class Plugin : BasePlugin
	{
	   public override Task<PluginResult> InitAsync(PluginInitParameters parameters)
       {
           return base.InitAsync(parameters);
       }

       public override Task<PluginResult> ExecuteAsync(object parameter)
       {

           // ShowDialog blocks until the window closes, so the setting is applied before the base
           // result is returned.
           new MainWindow().ShowDialog();

           return base.ExecuteAsync(parameter);
       }
    }
}
