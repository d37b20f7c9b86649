/*
 * A status lamp control for the plugins toolbar: it shows a tooltip and a fill color, and can play
 * the "blink" storyboard from its own resources. Update sets the tooltip, changes the color unless
 * Transparent is passed, and can start blinking. Clicking the lamp stops the blink and resets it
 * to the connected text in green.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LoggerAdvisor
{
    /// <summary>
    /// Interaction logic for NotifyLamp.xaml
    /// </summary>
    public partial class NotifyLamp : UserControl
    {
        Storyboard sb;

        public NotifyLamp()
        {
            InitializeComponent();
            // The as-cast leaves sb null when the resource is missing or not a Storyboard, and
            // every use of sb sits in a try block.
            sb = this.Resources["blink"] as Storyboard;
        }
        public void Update(string tooltip, Color color)
        {
            Update(tooltip, color, false);
        }

        public void Update(string tooltip, Color color, bool startBlink)
        {
            internalLamp.ToolTip = tooltip;

            // Passing Transparent keeps the current color, so a notification can change the
            // tooltip and blink without recoloring.
            if (color != Colors.Transparent)
            {
                fill.Color = color;
            }

            if (startBlink)
            {
                StartBlink();
            }
        }

        public void StartBlink()
        {
            try
            {
                sb.Begin();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Clicking the lamp acknowledges it: the blink stops and the lamp returns to the connected
        /// state.
        /// </summary>
        private void UserControl_MouseUp(object sender, MouseButtonEventArgs e)
        { 
            try
            {
                sb.Stop();
                Update(Translations.ConnectedON, Colors.Green);
            }
            catch (Exception)
            {

            }
        }
    }
}
