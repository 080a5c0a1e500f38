/*
 * Tests the FOCAS layer against the stub Cnc: which native library is picked from
 * PROCESSOR_ARCHITECTURE, reading a macro variable, decoding ODBST into status and mode text, and
 * reading the override signals. Live tests open the static UtpFocasLib connection with Connect and
 * close it with Disconnect. The decoding tests build ODBST directly and need no CNC.
 */
using System;
using System.Reflection;
using Productivity.FocasDetector.CncMachine.Focas;
using Xunit;
using State = Productivity.FocasDetector.CncMachine.Focas.FocasLibrary.CncMachineState;

namespace Productivity.FocasDetector.Tests
{
    public class FocasTests
    {
        /// <summary>
        /// Connects to the stub's loopback port with a timeout of 5 and requires a 0 return.
        /// </summary>
        private static void Connect(Cnc cnc) => Assert.Equal(0, UtpFocasLib.cnc_allclibhndl3("127.0.0.1", cnc.Port, 5));

        private static void Disconnect()
        {
            // The handle is freed before UtpFocasLib.Dispose runs.
            Assert.Equal(0, UtpFocasLib.cnc_freelibhndl());
            UtpFocasLib.Dispose();
        }

        [Theory]
        [InlineData("x86", false)]
        [InlineData("AMD64", true)]
        public void ArchitectureChoosesLibrary(string architecture, bool using64)
        {
            // Set before connecting, since the library is chosen from this variable.
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", architecture);
            using (var cnc = new Cnc(Cnc.Machine("mill")))
            {
                Connect(cnc);
                // Reads the private static handle so that each native class can be called with it
                // directly.
                var handle = (ushort)typeof(UtpFocasLib).GetField("_focasLibHandle", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                var sysInfo = new FocasLibBase.ODBSYS();

                // The handle works only with the library that opened it: with AMD64 the 64-bit
                // call returns 0 and the 32-bit call returns -8, and the reverse holds for x86.
                Assert.Equal(using64 ? 0 : -8, CncMachine.Focas64.FocasLib.cnc_sysinfo(handle, sysInfo));
                Assert.Equal(using64 ? -8 : 0, CncMachine.Focas32.FocasLib.cnc_sysinfo(handle, sysInfo));
                Disconnect();
            }
        }

        [Fact]
        public void UnknownArchitectureThrows()
        {
            // With the variable cleared, connecting throws instead of choosing a library, and the
            // message names the empty processor type.
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", null);
            var error = Assert.Throws<NotImplementedException>(() => UtpFocasLib.cnc_allclibhndl3("127.0.0.1", 8193, 1));
            Assert.Equal("Processor type '' not recognized. Using x86.", error.Message);
        }

        [Fact]
        public void ReadsMacroVariable()
        {
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", "AMD64");
            using (var cnc = new Cnc(Cnc.Machine("mill")))
            {
                Connect(cnc);
                var macro = new FocasLibBase.ODBM();

                // Reads variable 500 alone. The stub holds 123456 with 3 decimals, that is
                // 123.456.
                Assert.Equal(0, UtpFocasLib.cnc_rdmacro(500, 500, macro));
                Assert.Equal(500, macro.datano);
                Assert.Equal(123456, macro.mcr_val);
                Assert.Equal(3, macro.dec_val);
                Disconnect();
            }
        }

        /// <summary>
        /// Emergency 1 wins even with alarm 1 and run 3, and alarm 1 wins over run 3. Run 3 and run
        /// 4 both map to Running, and run 5 falls to the default branch.
        /// </summary>
        [Theory]
        [InlineData(1, 1, 3, "Emergency Stop", State.EmergencyStop)]
        [InlineData(0, 1, 3, "Alarm", State.Alarm)]
        [InlineData(0, 0, 0, "Reset", State.Idle)]
        [InlineData(0, 0, 1, "Stop", State.Stopped)]
        [InlineData(0, 0, 2, "Hold", State.Hold)]
        [InlineData(0, 0, 3, "Start", State.Running)]
        [InlineData(0, 0, 4, "MSTR", State.Running)]
        [InlineData(0, 0, 5, "Unknown (5)", State.Unknown)]
        public void MachineStatusPutsEmergencyOverAlarmOverRun(short emergency, short alarm, short run, string status, State state)
        {
            // Only these three fields are set; the rest stay 0.
            var statusInfo = new FocasLibBase.ODBST { emergency = emergency, alarm = alarm, run = run };

            Assert.Equal(status, FocasInfo.GetMachineStatus(FocasLibrary.CncMachineType.Series0i, out State actual, statusInfo));
            Assert.Equal(state, actual);
        }

        [Theory]
        [InlineData(0, "MDI")]
        [InlineData(10, "Remote")]
        [InlineData(11, "Unknown (11)")]
        public void MachineModeByCode(short aut, string mode)
        {
            // Code 10 is the last of the 11 mode names, so 11 is the first code out of range.
            Assert.Equal(mode, FocasInfo.GetMachineMode(FocasLibrary.CncMachineType.Series0i, new FocasLibBase.ODBST { aut = aut }));
        }

        [Fact]
        public void OverridesFromPmcSignals()
        {
            Environment.SetEnvironmentVariable("PROCESSOR_ARCHITECTURE", "AMD64");
            // A one-path stub whose G12 byte is 100 and whose G14 byte is 254.
            using (var cnc = new Cnc("paths=1\n1.pmc0.12=100\n1.pmc0.14=254\n"))
            {
                Connect(cnc);

                // The signals are inverted: 255 − 100 = 155.
                Assert.Equal("155%", FocasInfo.GetFeedrateOverride());
                // 254 & 3 = 2, which selects "25%".
                Assert.Equal("25%", FocasInfo.GetRapidTraverseOverride());
                Disconnect();
            }

            // After Disconnect no connection is open, so both reads fail and return Unavailable.
            Assert.Equal("Unavailable", FocasInfo.GetFeedrateOverride());
            Assert.Equal("Unavailable", FocasInfo.GetRapidTraverseOverride());
        }
    }
}
