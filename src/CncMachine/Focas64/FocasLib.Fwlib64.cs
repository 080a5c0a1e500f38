/*
 * Declares the same entry points as the 32-bit FocasLib, but bound to Fwlib64.dll and placed in
 * the Focas64 namespace. The tests show that a handle opened through one library is accepted only
 * by that library.
 */
using System.Runtime.InteropServices;
using Productivity.FocasDetector.CncMachine.Focas;

namespace Productivity.FocasDetector.CncMachine.Focas64
{
    /// <summary>
    /// The functions of the 64-bit FOCAS library, Fwlib64.dll, that UtpFocasLib calls.
    /// </summary>
    public partial class FocasLib : FocasLibBase
    {
        /// <summary>
        /// Writes the connection handle that every call below expects.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short cnc_allclibhndl3([In, MarshalAs(UnmanagedType.AsAny)] object ip, ushort port, int timeout, out ushort handle);

        /// <summary>
        /// Releases the handle; later calls with it are not expected to succeed.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short cnc_freelibhndl(ushort handle);

        /// <summary>
        /// Fills an ODBM whose mcr_val is scaled by dec_val decimal places.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short cnc_rdmacro(ushort handle, short number_s, short number_e, [Out, MarshalAs(UnmanagedType.LPStruct)] ODBM data);

        [DllImport("Fwlib64.dll")]
        public static extern short cnc_rdprgnum(ushort handle, [Out, MarshalAs(UnmanagedType.LPStruct)] ODBPRO data);

        [DllImport("Fwlib64.dll")]
        public static extern short cnc_sysinfo(ushort handle, [Out, MarshalAs(UnmanagedType.LPStruct)] ODBSYS data);

        /// <summary>
        /// Gives the selected path and the number of paths of a multi-path control.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short cnc_getpath(ushort handle, out short path_no, out short maxpath_no);

        /// <summary>
        /// Changes the path read by the status calls that follow.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short cnc_setpath(ushort handle, short path_no);

        [DllImport("Fwlib64.dll")]
        public static extern short cnc_statinfo(ushort handle, [Out, MarshalAs(UnmanagedType.LPStruct)] ODBST data);

        /// <summary>
        /// Fills actf with the actual feed rate and acts with the spindle speed.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short cnc_rdspeed(ushort handle, short type, [Out, MarshalAs(UnmanagedType.LPStruct)] ODBSPEED data);

        /// <summary>
        /// Reads a PMC range into IODBPMC0. The length counts the 8-byte header as well as the data
        /// bytes.
        /// </summary>
        [DllImport("Fwlib64.dll")]
        public static extern short pmc_rdpmcrng(ushort handle, short adr_type, short data_type, ushort s_number, ushort e_number, ushort length, [Out, MarshalAs(UnmanagedType.LPStruct)] IODBPMC0 data);
    }
}
