/*
 * Watches simulator data during a recorded flight and plays an embedded buzzer sound when any
 * enabled condition fires, such as slew mode, pause, an aircraft change, a sim rate other than 1,
 * unlimited fuel, excess bank or overspeed. InitAsync builds the condition list, takes the
 * connector and creates an idle reset timer. Each flight-log start clears the histories and hooks
 * the data handler. Each sample is added to the histories before the conditions are checked in
 * order, and after a buzz the signaled flag mutes further buzzes until the timer clears it 3
 * seconds later.
 */
using FlightSimulatorManager.Services;
using System;
using System.Reflection;
using System.Media;
using VivendoByte.PluginInterface;
using System.Threading.Tasks;
using System.Threading;
using System.ComponentModel;
using System.IO;

namespace AlarmBuzzer
{
    [PluginVersion("2.0.0.0")]
    [DisplayName("Alarm Buzzer")]
    [Description("Alarm Buzzer")]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class Plugin : BasePlugin
    {
        private SoundPlayer player;
        /// <summary>
        /// Last 20 local-time samples; a run of equal values is read as the simulator being paused.
        /// </summary>
        private FixedSizedQueue<int> localTimeHistory = new FixedSizedQueue<int>(20);
        /// <summary>
        /// Last 100 aircraft names; more than one distinct name means the aircraft changed during
        /// the flight.
        /// </summary>
        private FixedSizedQueue<string> aircraftNamesHistory = new FixedSizedQueue<string>(100);
        private Assembly assembly = Assembly.GetExecutingAssembly();
        /// <summary>
        /// True from a buzz until the reset timer fires; while set, no further sound plays.
        /// </summary>
        private bool signaled;
        private IManager connector;
        private Timer resetTimer;
        /// <summary>
        /// Checked in array order by the data handler; the first one to return true ends the scan.
        /// </summary>
        private Func<bool>[] conditions;

        public override async Task<PluginResult> InitAsync(PluginInitParameters parameters)
        {
            try
            {
                await base.InitAsync(parameters);

                conditions = new Func<bool>[] { checkSlewMode, checkPaused, checkAircraftNames,
                    checkSimRate, checkUnlimitedFuel, checkBanking, checkOverSpeed };

                connector = GetInitParameter<IManager>("Connector");

                PluginEvent.FlightLogRecordStarted += PluginEvent_FlightLogRecordStarted;

                // Created idle, with an infinite due time and period; the data handler arms it
                // once per buzz so that the callback clears signaled.
                resetTimer = new Timer(o => signaled = false, null, Timeout.Infinite, Timeout.Infinite);
            }
            catch (Exception)
            { }

            return PluginResult.Success;
        }

        private void PluginEvent_FlightLogRecordStarted(object sender, EventArgs e)
        {
            // Subscribes once per plug-in: a later recording replaces the handler rather than
            // adding another. A landing that is not refused, and Dispose, remove it. Each recording
            // starts with empty histories, so an earlier flight's aircraft counts as no swap.
            localTimeHistory = new FixedSizedQueue<int>(localTimeHistory.Size);
            aircraftNamesHistory = new FixedSizedQueue<string>(aircraftNamesHistory.Size);
            connector.NewDataAvailable -= Connector_NewDataAvailable;
            connector.NewDataAvailable += Connector_NewDataAvailable;
        }

        private void Connector_NewDataAvailable(object sender, DataAvailableEventArgs e)
        {
            localTimeHistory.Enqueue(connector.LocalTime);
            aircraftNamesHistory.Enqueue(connector.AircraftName);

            bool alarm = false;

            // Stops at the first true condition, so alarm ends true if any check fired and false
            // otherwise, and later checks are not evaluated.
            foreach(Func<bool> condition in conditions)
            {
                alarm = condition();

                if (alarm) break;
            }

            // Samples still feed the histories while signaled, so a bank that stays over the limit
            // buzzes at most about once every 3 seconds.
            if (!signaled)
            {
                if (alarm)
                {
                    signaled = true;
                    playSound();
                    // One-shot: due in 3000 ms with no period, so the flag resets once and the
                    // timer goes idle again.
                    resetTimer.Change(3000, Timeout.Infinite);
                }
            }
        }

        private void playSound()
        {
            using (Stream inputStream = assembly.GetManifestResourceStream("AlarmBuzzer.buzzer.wav"))
            {
                if (player is object)
                    player.Dispose();
                player = new SoundPlayer(inputStream);
                // Reads the wav before the stream is closed; Play may load it on another thread.
                player.Load();
                player.Play();
            }
        }

        public override async Task<PluginResult> ExecuteAsync(object parameter)
        {
            // Blocks until the dialog closes; the checks read LocalSettings on every call, so
            // saved changes apply from the next sample.
            new SettingsWindow().ShowDialog();

            return await base.ExecuteAsync(parameter);
        }

        /// <summary>
        /// Takeoff is never blocked.
        /// </summary>
        public override async Task<bool> CheckForTakeOffAsync(object parameter)
        {
            return true;
        }

        public override async Task<bool> CheckForLandingAsync(object parameter)
        {
            // With StopFlightInSky on, the result is the on-ground state: when airborne it buzzes
            // and returns false, keeping monitoring on; when on the ground it unhooks the handler
            // and returns true.
            if (LocalSettings.Default.StopFlightInSky && (connector is object))
            {
                if (!connector.IsAircraftOnGround)
                    playSound();
                else
                    connector.NewDataAvailable -= Connector_NewDataAvailable;

                return connector.IsAircraftOnGround;
            }
            else
            {
                // Otherwise monitoring stops and the base class decides.
                if (connector is object)
                    connector.NewDataAvailable -= Connector_NewDataAvailable;

                return await base.CheckForLandingAsync(parameter);
            }
        }

        public override void Dispose()
        {
            // Events are unhooked first, so the data handler is detached before the timer and
            // player it uses are disposed.
            PluginEvent.FlightLogRecordStarted -= PluginEvent_FlightLogRecordStarted;

            if (connector is object)
                connector.NewDataAvailable -= Connector_NewDataAvailable;

            if (resetTimer is object)
                resetTimer.Dispose();

            if (player is object)
                player.Dispose();

            base.Dispose();
        }

        private bool checkSlewMode()
        {
            return LocalSettings.Default.SlewMode && connector.IsSlewActive;
        }

        private bool checkPaused()
        {
            // The window must be more than half full, over 10 of 20 samples, with every kept time
            // equal: 11 identical samples fire, 10 do not.
            return LocalSettings.Default.Pause && localTimeHistory.Count > localTimeHistory.Size / 2d && localTimeHistory.DistinctElementsCount == 1;
        }

        private bool checkAircraftNames()
        {
            // The handler enqueues before checking, so the queue is never empty here and any count
            // above 1 fires.
            return LocalSettings.Default.MultipleAircrafts && aircraftNamesHistory.DistinctElementsCount != 1;
        }

        private bool checkSimRate()
        {
            // Any rate other than exactly 1 counts, whether faster or slower.
            return LocalSettings.Default.SimRate && connector.SimulationRate != 1;
        }

        private bool checkUnlimitedFuel()
        {
            return LocalSettings.Default.UnlimitedFuel && connector.UnlimitedFuel;
        }

        private bool checkBanking()
        {
            // The absolute value treats left and right bank alike: with a limit of 30, a bank of
            // -35 fires.
            return LocalSettings.Default.Banking && Math.Abs(connector.Banking) > LocalSettings.Default.BankingAngle;
        }

        private bool checkOverSpeed()
        {
            return LocalSettings.Default.OverSpeed && connector.OverspeedWarning;
        }
    }
}
