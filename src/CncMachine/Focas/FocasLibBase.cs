using System.Runtime.InteropServices;

namespace Productivity.FocasDetector.CncMachine.Focas
{
    /// <summary>
    /// The FOCAS data structures, laid out as the FOCAS library writes them. The 32-bit and the 64-bit FocasLib share them.
    /// </summary>
    public class FocasLibBase
    {
        /// <summary>
        /// cnc_sysinfo: CNC and PMC system information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public class ODBSYS
        {
            public short addinfo;
            public short max_axis;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] cnc_type;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] mt_type;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public char[] series;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
            public char[] version;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
            public char[] axes;
        }

        /// <summary>
        /// cnc_statinfo: run state information.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public class ODBST
        {
            public short hdck;
            public short tmmode;
            public short aut;
            public short run;
            public short motion;
            public short mstb;
            public short emergency;
            public short alarm;
            public short edit;
        }

        /// <summary>
        /// cnc_rdprgnum: the running and the main program number.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public class ODBPRO
        {
            public short data;
            public short mdata;
        }

        /// <summary>
        /// One speed of ODBSPEED: the value scaled by dec decimal places.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct SPEEDELM
        {
            public int data;
            public short dec;
            public short unit;
            public short disp;
            public char name;
            public char suff;
        }

        /// <summary>
        /// cnc_rdspeed: the actual feed rate and spindle speed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public class ODBSPEED
        {
            public SPEEDELM actf;
            public SPEEDELM acts;
        }

        /// <summary>
        /// pmc_rdpmcrng: PMC data of byte type, 8 bytes at the most.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public class IODBPMC0
        {
            public short type_a;
            public short type_d;
            public short datano_s;
            public short datano_e;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public byte[] cdata;
        }

        /// <summary>
        /// cnc_rdmacro: one custom macro variable, mcr_val scaled by dec_val decimal places.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public class ODBM
        {
            public short datano;
            public short dummy;
            public int mcr_val;
            public short dec_val;
        }
    }
}
