/*
 * These tests start AlarmBuzzer.Plugin through Host.StartAsync with one SimulatorManager per test.
 * They drive it by raising the record-started event and the simulator's new-data event, then read
 * the private fields "signaled" and "player" by reflection. The expected order is init, then a
 * recording start, then data; alarms are expected only between a recording start and an accepted
 * landing or Dispose. Every case depends on LocalSettings.Default, a shared singleton, so the
 * constructor resets it first.
 */
using System.Reflection;
using System.Threading.Tasks;
using AlarmBuzzer;
using FlightSimulatorManager.Services;
using VivendoByte.PluginInterface;
using Xunit;

namespace Tests
{
    public class AlarmBuzzerTests
    {
        /// <summary>
        /// LocalTime stays at this fixed value across all events, so every reading looks identical
        /// to the pause check. The aircraft starts on the ground at simulation rate 1.
        /// </summary>
        private readonly SimulatorManager simulator = new SimulatorManager { AircraftName = "Cessna 172", LocalTime = 43200 };

        /// <summary>
        /// xUnit makes a new instance for each test, so this re-enables every alarm and restores
        /// the 45-degree angle before each one, undoing changes such as Banking = false.
        /// </summary>
        public AlarmBuzzerTests()
        {
            LocalSettings settings = LocalSettings.Default;
            settings.SlewMode = settings.StopFlightInSky = settings.SimRate = settings.Pause = true;
            settings.UnlimitedFuel = settings.Banking = settings.OverSpeed = settings.MultipleAircrafts = true;
            settings.BankingAngle = 45;
        }

        /// <summary>
        /// Reads a private instance field by its exact name; if the plug-in renames the field,
        /// GetField returns null and the test throws.
        /// </summary>
        private static object Field(AlarmBuzzer.Plugin plugin, string name)
        {
            return typeof(AlarmBuzzer.Plugin).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(plugin);
        }

        [Fact]
        public async Task EnabledCheckBuzzesOnceWithinThreeSecondsAndDisabledCheckDoesNot()
        {
            // A bank of -60 is larger than the 45-degree setting in magnitude; with the other
            // simulator values at rest, the bank alarm is the only condition met here.
            simulator.Banking = -60;
            using (AlarmBuzzer.Plugin plugin = await Host.StartAsync<AlarmBuzzer.Plugin>(simulator))
            {
                simulator.RaiseNewDataAvailable();
                // Before any recording has started, new data is expected to raise no alarm.
                Assert.False((bool)Field(plugin, "signaled"));

                PluginEvent.RaiseFlightLogRecordStarted(this);
                simulator.RaiseNewDataAvailable();
                Assert.True((bool)Field(plugin, "signaled"));
                object player = Field(plugin, "player");

                simulator.RaiseNewDataAvailable();
                // A further alarming reading is expected to keep the same player object, so the
                // buzzer starts once rather than on every data event.
                Assert.Same(player, Field(plugin, "player"));
            }

            // With the same -60 bank but the bank check disabled, a fresh plug-in is expected to
            // stay silent.
            LocalSettings.Default.Banking = false;
            using (AlarmBuzzer.Plugin plugin = await Host.StartAsync<AlarmBuzzer.Plugin>(simulator))
            {
                PluginEvent.RaiseFlightLogRecordStarted(this);
                simulator.RaiseNewDataAvailable();
                Assert.False((bool)Field(plugin, "signaled"));
            }
        }

        [Fact]
        public async Task PauseFiresFromTheEleventhIdenticalLocalTimeEvenAfterSeveralRecordings()
        {
            using (AlarmBuzzer.Plugin plugin = await Host.StartAsync<AlarmBuzzer.Plugin>(simulator))
            {
                PluginEvent.RaiseFlightLogRecordStarted(this);
                PluginEvent.RaiseFlightLogRecordStarted(this);
                // Two recording starts followed by ten identical readings must not signal; if the
                // second start made each reading count twice, the alarm would fire early.
                for (int i = 0; i < 10; i++)
                    simulator.RaiseNewDataAvailable();
                Assert.False((bool)Field(plugin, "signaled"));

                simulator.RaiseNewDataAvailable();
                Assert.True((bool)Field(plugin, "signaled"));
            }
        }

        [Fact]
        public async Task LandingIsRefusedWhileAirborneAndAlarmsRunOnlyFromRecordingToLandingOrDispose()
        {
            AlarmBuzzer.Plugin plugin = await Host.StartAsync<AlarmBuzzer.Plugin>(simulator);
            using (plugin)
            {
                PluginEvent.RaiseFlightLogRecordStarted(this);
                simulator.RaiseNewDataAvailable();
                // With StopFlightInSky on, a landing check while airborne must be refused; once
                // back on the ground it is accepted.
                simulator.IsAircraftOnGround = false;
                Assert.False(await plugin.CheckForLandingAsync(null));
                simulator.IsAircraftOnGround = true;
                Assert.True(await plugin.CheckForLandingAsync(null));

                // A different aircraft with a new recording start is expected not to signal, so
                // the aircraft is compared within one recording only.
                simulator.AircraftName = "Boeing 737";
                PluginEvent.RaiseFlightLogRecordStarted(this);
                simulator.RaiseNewDataAvailable();
                Assert.False((bool)Field(plugin, "signaled"));
                Assert.True(await plugin.CheckForLandingAsync(null));

                // After the accepted landing, even a 60-degree bank must not signal.
                simulator.Banking = 60;
                simulator.RaiseNewDataAvailable();
                Assert.False((bool)Field(plugin, "signaled"));

                PluginEvent.RaiseFlightLogRecordStarted(this);
            }

            // The plug-in was disposed after a recording start, so data sent afterwards must not
            // reach it.
            simulator.RaiseNewDataAvailable();
            Assert.False((bool)Field(plugin, "signaled"));

            LocalSettings.Default.StopFlightInSky = false;
            // Banking is still 60 here. With StopFlightInSky off, landing is accepted at once and
            // ends the alarms; the next recording start re-arms them.
            using (plugin = await Host.StartAsync<AlarmBuzzer.Plugin>(simulator))
            {
                PluginEvent.RaiseFlightLogRecordStarted(this);
                Assert.True(await plugin.CheckForLandingAsync(null));
                simulator.RaiseNewDataAvailable();
                Assert.False((bool)Field(plugin, "signaled"));

                PluginEvent.RaiseFlightLogRecordStarted(this);
                simulator.RaiseNewDataAvailable();
                Assert.True((bool)Field(plugin, "signaled"));
            }
        }

        [Fact]
        public void QueueKeepsOnlyTheNewestItems()
        {
            // With capacity 2, enqueueing 1, 2, 2 drops the 1, leaving two items but only one
            // distinct value.
            FixedSizedQueue<int> queue = new FixedSizedQueue<int>(2);
            queue.Enqueue(1);
            queue.Enqueue(2);
            queue.Enqueue(2);
            Assert.Equal(2, queue.Count);
            Assert.Equal(1, queue.DistinctElementsCount);
        }
    }
}
