namespace Productivity.FocasDetector.CncMachine.Focas
{
    /// <summary>
    /// Decodes the run state of the connected CNC into the text that FrmMain shows. The readings go through UtpFocasLib,
    /// for the path selected last.
    /// </summary>
    public static class FocasInfo
    {
        private const string Unavailable = "Unavailable";

        /// <summary>
        /// The automatic or manual mode (ODBST.aut) by its code. The series for which FrmMain shows the status share these codes.
        /// </summary>
        private static readonly string[] MachineModes =
        {
            "MDI", "Memory", "****", "Edit", "Handle", "Jog", "Teach in Jog", "Teach in Handle", "Incremental Feed", "Reference", "Remote"
        };

        /// <summary>
        /// The rapid traverse override by the signals ROV1 (bit 0) and ROV2 (bit 1) of G14.
        /// </summary>
        private static readonly string[] RapidTraverseOverrides = { "100%", "50%", "25%", "F0" };

        /// <summary>
        /// Gets the status of the machine: an emergency stop before an alarm, and an alarm before the automatic operation status.
        /// </summary>
        /// <param name="cncMachineType">The series of the CNC.</param>
        /// <param name="cncMachineState">The state of the machine that the status stands for.</param>
        /// <param name="statusInfo">The run state information read by cnc_statinfo.</param>
        /// <returns>The status text.</returns>
        public static string GetMachineStatus(FocasLibrary.CncMachineType cncMachineType, out FocasLibrary.CncMachineState cncMachineState, FocasLibBase.ODBST statusInfo)
        {
            if (statusInfo.emergency == 1)
            {
                cncMachineState = FocasLibrary.CncMachineState.EmergencyStop;
                return "Emergency Stop";
            }

            if (statusInfo.alarm == 1)
            {
                cncMachineState = FocasLibrary.CncMachineState.Alarm;
                return "Alarm";
            }

            switch (statusInfo.run)
            {
                case 0:
                    cncMachineState = FocasLibrary.CncMachineState.Idle;
                    return "Reset";
                case 1:
                    cncMachineState = FocasLibrary.CncMachineState.Stopped;
                    return "Stop";
                case 2:
                    cncMachineState = FocasLibrary.CncMachineState.Hold;
                    return "Hold";
                case 3:
                    cncMachineState = FocasLibrary.CncMachineState.Running;
                    return "Start";
                case 4:
                    cncMachineState = FocasLibrary.CncMachineState.Running;
                    return "MSTR";
                default:
                    cncMachineState = FocasLibrary.CncMachineState.Unknown;
                    return string.Format("Unknown ({0})", statusInfo.run);
            }
        }

        /// <summary>
        /// Gets the mode of the machine.
        /// </summary>
        /// <param name="cncMachineType">The series of the CNC.</param>
        /// <param name="statusInfo">The run state information read by cnc_statinfo.</param>
        /// <returns>The mode text.</returns>
        public static string GetMachineMode(FocasLibrary.CncMachineType cncMachineType, FocasLibBase.ODBST statusInfo)
        {
            if (statusInfo.aut >= 0 && statusInfo.aut < MachineModes.Length)
                return MachineModes[statusInfo.aut];

            return string.Format("Unknown ({0})", statusInfo.aut);
        }

        /// <summary>
        /// Gets the feedrate override from the signals *FV0 to *FV7 (G12). They are inverted: the override is 255 minus the byte.
        /// </summary>
        /// <returns>The override in percent, or "Unavailable" when G12 can't be read.</returns>
        public static string GetFeedrateOverride()
        {
            FocasLibBase.IODBPMC0 feedrateOverride = new FocasLibBase.IODBPMC0();
            if (UtpFocasLib.pmc_rdpmcrng(0, 0, 12, 12, 9, feedrateOverride) != 0)
                return Unavailable;

            return (255 - feedrateOverride.cdata[0]) + "%";
        }

        /// <summary>
        /// Gets the rapid traverse override from the signals ROV1 and ROV2 (G14).
        /// </summary>
        /// <returns>"100%", "50%", "25%" or "F0", or "Unavailable" when G14 can't be read.</returns>
        public static string GetRapidTraverseOverride()
        {
            FocasLibBase.IODBPMC0 rapidOverride = new FocasLibBase.IODBPMC0();
            if (UtpFocasLib.pmc_rdpmcrng(0, 0, 14, 14, 9, rapidOverride) != 0)
                return Unavailable;

            return RapidTraverseOverrides[rapidOverride.cdata[0] & 3];
        }
    }
}
