namespace Productivity.FocasDetector.CncMachine.Focas
{
    /// <summary>
    /// Provides static methods for accessing FOCAS functions. The library handles calling the 32-bit and 64-bit FocasLib
    /// </summary>
    public static class UtpFocasLib
    {
        #region Constants

        private const string PROCESSOR_AMD64 = "AMD64";

        private const string PROCESSOR_IA64 = "IA64";

        private const string PROCESSOR_X86 = "x86";

        #endregion

        #region Static Fields

        /// <summary>
        /// Chosen only when the handle is 0. It stays as set until the next detection, so every
        /// wrapper below branches on the value from the last detection.
        /// </summary>
        private static bool _using64;

        /// <summary>
        /// A value of 0 means no handle is allocated. It is filled by the out argument of
        /// cnc_allclibhndl3 and cleared by Dispose.
        /// </summary>
        private static ushort _focasLibHandle;

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Initalize library by connecting to the Focas Library
        /// </summary>
        /// <returns>If the initalize process was successful</returns>
        public static bool Init()
        {
            // Reading the property runs architecture detection while no handle is allocated.
            // Assigning the result back stores the same value it just read, 0 when unconnected.
            _focasLibHandle = FocasLibHandle;
            return true;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Get the FocasLibrary handle. While no handle is allocated, the processor architecture is detected
        ///     to choose between the 32-bit and 64-bit library.
        /// </summary>
        private static ushort FocasLibHandle
        {
            get
            {
                // For a ushort this is the same as == 0. Once a connection has set a non-zero
                // handle, detection is skipped and _using64 is left as it was.
                if (_focasLibHandle <= 0)
                {
                    _focasLibHandle = 0;

                    // Windows reports the bitness of the current process here, so a 32-bit process
                    // on 64-bit Windows reads "x86" and uses the 32-bit library. A missing
                    // variable yields null, which falls to the default case.
                    string architecture = System.Environment.GetEnvironmentVariable ("PROCESSOR_ARCHITECTURE");

                    // The switch compares strings exactly and is case-sensitive, so only the
                    // spellings in the constants above are matched.
                    switch (architecture)
                    {
                        case PROCESSOR_X86:

                            _using64 = false;
                            break;

                        case PROCESSOR_AMD64:
                        case PROCESSOR_IA64:
                            _using64 = true;
                            break;

                        // For any other value, _using64 is set to false and then the exception is
                        // thrown, so Init and cnc_allclibhndl3 propagate it to the caller.
                        default:

                            // Don't know so just assume 32
                            _using64 = false;
                            var msg = string.Format ("Processor type '{0}' not recognized. Using x86.", architecture);

                            throw new System.NotImplementedException (msg);
                    }
                }

                return _focasLibHandle;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Connectsto the Fanuc control.
        /// </summary>
        /// <param name="ip">
        ///     IP address of the other machine. Example : "192.168.0.1"
        /// </param>
        /// <param name="port">
        ///     Port number ot zero
        /// </param>
        /// <param name="timeout">
        ///     Time in Seconds
        /// </param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_allclibhndl3 (object ip, ushort port, int timeout)
        {
            // This must run before the branch below, because it is what sets _using64 on the first
            // connection. It also throws for an unrecognized architecture before any library call.
            Init();

            if (_using64)
            {
                // The new handle overwrites _focasLibHandle directly. Later wrappers read it
                // through FocasLibHandle, so they work against whichever controller was connected
                // last.
                return Focas64.FocasLib.cnc_allclibhndl3 (ip, port, timeout, out _focasLibHandle);
            }

            return Focas32.FocasLib.cnc_allclibhndl3 (ip, port, timeout, out _focasLibHandle);
        }

        /// <summary>
        ///     This function resets the library handle that identifies the FOCAS1 library, Windows server, and connected CNC. By performing this operation, library resources can be freed.
        /// </summary>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_freelibhndl()
        {
            // These wrappers do not call Init. They rely on an earlier cnc_allclibhndl3 having set
            // _using64, and they pass the handle that call stored.
            if (_using64)
            {
                return Focas64.FocasLib.cnc_freelibhndl (FocasLibHandle);
            }

            return Focas32.FocasLib.cnc_freelibhndl (FocasLibHandle);
        }

        /// <summary>
        ///     This function reads the custom macro variable(s) of a specified variable number.
        /// </summary>
        /// <param name="number_s">Starting macro variable number to be read (1-4999)</param>
        /// <param name="number_e">Ending macro variable number to be read: Greater than or equal to number_s			(1-4999)</param>
        /// <param name="data">Pointer to ODBM type structure containing data for each macro variable requested.</param>
        /// <returns> 0 If successful, otherwise, EW_PARAM (Invalid Rrgument) - macro variable selection is out of specified range. EW_NUMBER (Invalid Rrgument) - number not correct</returns>
        public static short cnc_rdmacro(short number_s, short number_e, FocasLibBase.ODBM data)
        {
            // The range rule of 1 to 4999, with number_e not less than number_s, is checked by the
            // vendor library, not here. Violations come back as the return code.
            if (_using64)
            {
                return Focas64.FocasLib.cnc_rdmacro (FocasLibHandle, number_s, number_e, data);
            }

            return Focas32.FocasLib.cnc_rdmacro(FocasLibHandle, number_s, number_e, data);
        }

        /// <summary>
        ///     This function reads the O numbers of the main and executing programs.
        /// </summary>
        /// <param name="data">Pointer to current program number structure</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred. EW_BUSY (Communication error) - command is denied because CNC is a busy state DS_NOPROG (Data I/O error) - no program data (EIA).</returns>
        public static short cnc_rdprgnum(FocasLibBase.ODBPRO data)
        {
            if (_using64)
            {
                return Focas64.FocasLib.cnc_rdprgnum (FocasLibHandle, data);
            }

            return Focas32.FocasLib.cnc_rdprgnum(FocasLibHandle, data);
        }

        /// <summary>
        ///     This function reads CNC and PMC system information.
        /// </summary>
        /// <param name="data">Pointer to ODBSYS type system information structure</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_sysinfo(FocasLibBase.ODBSYS data)
        {
            if (_using64)
            {
                return Focas64.FocasLib.cnc_sysinfo (FocasLibHandle, data);
            }

            return Focas32.FocasLib.cnc_sysinfo(FocasLibHandle, data);
        }

        /// <summary>
        ///     This function acquires the number of controlled paths.
        /// </summary>
        /// <param name="path_no">Number of the current path</param>
        /// <param name="maxpath_no">Number of paths controlled by the CNC</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_getpath(out short path_no, out short maxpath_no)
        {
            if (_using64)
            {
                return Focas64.FocasLib.cnc_getpath (FocasLibHandle, out path_no, out maxpath_no);
            }

            return Focas32.FocasLib.cnc_getpath(FocasLibHandle, out path_no, out maxpath_no);
        }

        /// <summary>
        ///     This function designates a controlled path for which a function is to be executed. Under a multipath control, this function must always be called before the CNC function is actually executed.
        /// </summary>
        /// <param name="path_no">Number of the target path</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_setpath(short path_no)
        {
            if (_using64)
            {
                return Focas64.FocasLib.cnc_setpath (FocasLibHandle, path_no);
            }

            return Focas32.FocasLib.cnc_setpath(FocasLibHandle, path_no);
        }

        /// <summary>
        ///     This function reads various run state information.
        /// </summary>
        /// <param name="data">Run state information data</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_statinfo(FocasLibBase.ODBST data)
        {
            if (_using64)
            {
                return Focas64.FocasLib.cnc_statinfo (FocasLibHandle, data);
            }

            return Focas32.FocasLib.cnc_statinfo(FocasLibHandle, data);
        }

        /// <summary>
        ///     This function reads spindle speed.
        /// </summary>
        /// <param name="type">Speed display data being read Actual spindle (rotational) speed (actual rotational speed at minimum unit) Actual spindle speed (final speed after speed and multispindle override are applied)</param>
        /// <param name="data">Pointer to ODBSPEED type spindle speed data</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short cnc_rdspeed(short type, FocasLibBase.ODBSPEED data)
        {
            if (_using64)
            {
                return Focas64.FocasLib.cnc_rdspeed (FocasLibHandle, type, data);
            }

            return Focas32.FocasLib.cnc_rdspeed(FocasLibHandle, type, data);
        }

        /// <summary>
        ///     This function reads the PMC data
        /// </summary>
        /// <param name="adr_type">Kind of PMC address 0: G</param>
        /// <param name="data_type">Type of data get byte unit (PMC's byte unit) get word unit (PMC's word unit)</param>
        /// <param name="s_number">Top of data Byte address for F, G, R, D, and K variables Word address for all other variables</param>
        /// <param name="e_number">End of data</param>
        /// <param name="length">Data length</param>
        /// <param name="data">Pointer to IODBPMC0 structure containing data for specified variable range</param>
        /// <returns>0 for success. Non-zero values indicate an error has occurred.</returns>
        public static short pmc_rdpmcrng(short adr_type, short data_type, ushort s_number, ushort e_number, ushort length, FocasLibBase.IODBPMC0 data)
        {
            if (_using64)
            {
                return Focas64.FocasLib.pmc_rdpmcrng (FocasLibHandle, adr_type, data_type, s_number, e_number, length, data);
            }

            return Focas32.FocasLib.pmc_rdpmcrng(FocasLibHandle, adr_type, data_type, s_number, e_number, length, data);
        }

        internal static void Dispose()
        {
            // This only forgets the handle and does not call cnc_freelibhndl. _using64 is kept,
            // and the next property read repeats architecture detection.
            _focasLibHandle = 0;
        }

        #endregion

    }
}
