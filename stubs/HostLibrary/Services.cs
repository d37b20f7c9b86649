// Stand-in for the host program's simulator connection: the host sets its values and tells it
// when new data is there.
using System;

namespace FlightSimulatorManager.Services
{
    public class DataAvailableEventArgs : EventArgs
    {
    }

    public interface IManager
    {
        event EventHandler<DataAvailableEventArgs> NewDataAvailable;

        string AircraftName { get; }

        int LocalTime { get; }

        bool IsSlewActive { get; }

        double SimulationRate { get; }

        bool UnlimitedFuel { get; }

        double Banking { get; }

        bool OverspeedWarning { get; }

        bool IsAircraftOnGround { get; }

        void Disconnect();
    }

    /// <summary>
    /// Starts as an aircraft at rest: on the ground, at simulation rate 1.
    /// </summary>
    public class SimulatorManager : IManager
    {
        public event EventHandler<DataAvailableEventArgs> NewDataAvailable;

        public string AircraftName { get; set; }

        public int LocalTime { get; set; }

        public bool IsSlewActive { get; set; }

        public double SimulationRate { get; set; } = 1;

        public bool UnlimitedFuel { get; set; }

        public double Banking { get; set; }

        public bool OverspeedWarning { get; set; }

        public bool IsAircraftOnGround { get; set; } = true;

        /// <summary>
        /// No data reaches anyone after this.
        /// </summary>
        public void Disconnect()
        {
            NewDataAvailable = null;
        }

        public void RaiseNewDataAvailable()
        {
            NewDataAvailable?.Invoke(this, new DataAvailableEventArgs());
        }
    }
}
