namespace Productivity.FocasDetector.CncMachine.Focas
{
    /// <summary>
    /// The kinds of FANUC control and the machine states that the detector tells apart.
    /// </summary>
    public static class FocasLibrary
    {
        /// <summary>
        /// The series of the connected CNC, from the cnc_type of its system information.
        /// </summary>
        public enum CncMachineType
        {
            cncUnknown,
            Series0i,
            Series150i,
            Series160i,
            Series160i180iW,
            Series180i,
            Series210i,
            Series300i,
            Series310i,
            Series320i,
            SeriesPowerMateiD,
            SeriesPowerMateiH
        }

        /// <summary>
        /// The state of the machine, from the connection and its run state information.
        /// </summary>
        public enum CncMachineState
        {
            Unknown,
            Offline,
            Unavailable,
            Idle,
            Stopped,
            Hold,
            Running,
            Alarm,
            EmergencyStop
        }
    }
}
