/*
 * Tests InstrumentMngr starting a real instrument process, sending it a command and closing it. It
 * also tests that AppStarter kills a leftover process of the instrument executable. The instrument
 * appends each command it receives to the file named by APP_TEST_LOG, and the test polls that
 * file.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using RaltaLia.App;
using Xunit;

namespace App.Tests
{
    [Collection("Launcher")]
    public class InstrumentMngrTests
    {
        /// <summary>
        /// Polls every 100 ms, at most 300 times (about 30 s), then checks once more so the result
        /// is the final state.
        /// </summary>
        private static bool WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 300 && !condition(); i++)
                Thread.Sleep(100);
            return condition();
        }

        [Fact]
        public void CommandReachesTheInstrumentAndCloseEndsIt()
        {
            string log = Path.GetTempFileName();
            // The instrument reads this variable from its environment to find the log file.
            Environment.SetEnvironmentVariable("APP_TEST_LOG", log);
            InstrumentMngr.Port = 9188;
            using (var mngr = new InstrumentMngr(false) { MainWinHandle = 1 })
            {
                mngr.AddInstrument(1, "AppTestInstrument.exe");
                mngr.StartInstrument(1);
                mngr.SendCommandToInstruments("Set_Virtual_Instrument_To_StandAlone");

                Assert.True(WaitFor(() => File.ReadAllText(log).Contains("Set_Virtual_Instrument_To_StandAlone")));
                mngr.CloseInstruments();
                Assert.True(WaitFor(() => !mngr.IsRunning(1)));
            }
            File.Delete(log);
        }

        [Fact]
        public void KillInstrumentEndsAProcessRunningThatExe()
        {
            string exe = typeof(AppTestInstrument.Echo).Assembly.Location;
            // Starts the executable with the five instrument arguments and an address on port 9,
            // so it runs as an instrument process that no launcher here started.
            Process leftover = Process.Start(new ProcessStartInfo(exe, "tcp://127.0.0.1:9/x.rem x en 0 1") { UseShellExecute = false });
            Thread.Sleep(500);

            Assert.True(AppStarter.KillInstrument("AppTestInstrument.exe", "Test"));
            Assert.True(leftover.WaitForExit(5000));
        }
    }
}
