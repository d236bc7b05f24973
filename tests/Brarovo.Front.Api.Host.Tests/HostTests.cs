/*
 * Runs the host executable under Mono as a separate process and checks what it writes to its log
 * file and console. Start launches a process with redirected standard input and output. Wait
 * drains the output and enforces the timeout. RunWithFront fixes the order of a run: FakeFront
 * must print its ready line before the host starts, and FakeFront gets its command line only after
 * the host has logged the awaited text. Every run logs to its own fresh temp folder, and Read
 * opens the log with shared access so it can be polled while the host still writes to it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;

namespace Brarovo.Front.Api.Host.Tests
{
    /// <summary>
    /// Runs the host exe under Mono against the stand-in front; one class, so the runs never overlap.
    /// </summary>
    public class HostTests
    {
        /// <summary>
        /// Milliseconds (30 seconds), used for process exit, for FakeFront's ready line and for the
        /// log polling loop.
        /// </summary>
        private const int Timeout = 30000;
        private static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Base arguments naming the plugin assembly and class; each test appends its own options
        /// to this string.
        /// </summary>
        private const string Plugin = "-a ExamplePlugin.dll -c ExamplePlugin.ExamplePlugin";

        private static Process Start(string exe, string args)
        {
            // Runs the exe through the mono launcher from the test output folder, so the bare file
            // names used by the tests resolve there. Output is redirected so Wait can collect it,
            // and input so FakeFront can be sent a line.
            return Process.Start(new ProcessStartInfo("mono", exe + " " + args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Dir,
            });
        }

        private static string Wait(Process process)
        {
            // Reading starts before waiting, so a process that fills its output pipe is not left
            // blocked while WaitForExit waits for it to end.
            var output = process.StandardOutput.ReadToEndAsync();
            var exited = process.WaitForExit(Timeout);
            // A process that overran is killed before the assertion fails, so it does not outlive
            // the test.
            if (!exited)
                process.Kill();
            Assert.True(exited, "process did not end in time");
            return output.Result;
        }

        private static string LogPath(string name)
        {
            // A new GUID-named folder per call keeps runs from seeing each other's logs or
            // leftovers from earlier runs.
            var dir = Path.Combine(Path.GetTempPath(), "host-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name + ".log");
        }

        /// <summary>Starts the front, then the host; once the host has logged <paramref name="waitFor"/>, sends the front the line.</summary>
        private static string RunWithFront(string args, string frontLine, string waitFor = "Initialized as V4 plugin.")
        {
            // The host assembly's version string is passed to FakeFront as its only argument.
            var version = AssemblyName.GetAssemblyName(Path.Combine(Dir, "Brarovo.Front.Api.Host.exe")).Version;
            var log = LogPath("host");
            // host stays null until it is launched, so the finally block can skip it if FakeFront
            // never became ready.
            Process front = Start("FakeFront.exe", version.ToString()), host = null;
            try
            {
                var ready = front.StandardOutput.ReadLineAsync();
                // FakeFront must print a line containing "serving" within the timeout before the
                // host is launched.
                Assert.True(ready.Wait(Timeout) && ready.Result.Contains("serving"));
                host = Start("Brarovo.Front.Api.Host.exe", args + " -l " + log);
                // Polls the log every 100 ms until it contains waitFor; once the deadline passes,
                // the assertion inside fails the test. Read returns an empty string until the host
                // creates the file.
                for (var until = DateTime.Now.AddMilliseconds(Timeout); !Read(log).Contains(waitFor); Thread.Sleep(100))
                    Assert.True(DateTime.Now < until, "the host did not log " + waitFor);
                // The line is sent only after waitFor has been logged, so FakeFront's reaction
                // reaches a host that is already in that state.
                front.StandardInput.WriteLine(frontLine);
                // FakeFront is awaited first, then the host; each Wait fails on its own timeout.
                Wait(front);
                Wait(host);
            }
            finally
            {
                // Runs even after a failed assertion and kills whichever of the two is still
                // alive.
                foreach (var process in new[] { host, front }.Where(p => p != null && !p.HasExited))
                    process.Kill();
            }
            // The log is read only after both processes have ended or been killed, so it is
            // complete.
            return Read(log);
        }

        private static string Read(string path)
        {
            // A missing file counts as empty, which lets the polling loop start before the host
            // has created its log.
            if (!File.Exists(path))
                return "";
            // FileShare.ReadWrite lets this open succeed while the host still holds the log open
            // for writing.
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        [Fact]
        public void HostsPluginUntilFrontSignalsShutdown()
        {
            var log = RunWithFront(Plugin + " --plugin=Whole", "stop");
            var expected = new[] { "Example plugin started", "License slot refused",
                "Instance of “ExamplePlugin.ExamplePlugin” created", "Initialized as V4 plugin.", "Disposing plugin...", "Example plugin stopped", "Shutdown completed" };
            // First ordinal position of each expected line in the log; -1 marks a line that is
            // missing.
            var positions = expected.Select(line => log.IndexOf(line, StringComparison.Ordinal)).ToArray();
            Assert.DoesNotContain(-1, positions);
            // Sorting leaves the array unchanged only if the lines were logged in the listed
            // order: positions 5, 20, 40 pass, while 5, 40, 20 fail.
            Assert.Equal(positions.OrderBy(p => p), positions);
        }

        [Fact]
        public void ShutsDownWhenFrontProcessExits()
        {
            // Sending "exit" makes FakeFront end its process instead of sending a stop; the host
            // is expected to notice this and shut down.
            var log = RunWithFront(Plugin + " --plugin=Orphan", "exit");
            Assert.Contains("Service process exited.", log);
            Assert.Contains("Example plugin stopped", log);
            Assert.Contains("Shutdown completed", log);
        }

        [Fact]
        public void EndsWhenFrontRefusesLicensedModule()
        {
            // Waits for "Shutdown completed" instead of the default line, because with module 7
            // refused the plugin is expected never to start.
            var log = RunWithFront(Plugin + " --plugin=Licensed -m 7", "stop", "Shutdown completed");
            Assert.Contains("License for module 7 is not available", log);
            Assert.DoesNotContain("Example plugin started", log);
            Assert.Contains("Shutdown completed", log);
        }

        [Fact]
        public void CommandLinePrintsHelpAndErrors()
        {
            // Run without FakeFront; Wait returns the console text.
            var help = Wait(Start("Brarovo.Front.Api.Host.exe", "--help"));
            Assert.Contains("-a, --assembly=file", help);
            Assert.Contains("-p, --plugin[=plugin]", help);
            // A non-numeric value for -m; the error text is expected to quote the bad value and
            // point to --help.
            var error = Wait(Start("Brarovo.Front.Api.Host.exe", Plugin + " -m abc"));
            Assert.Contains("`abc'", error);
            Assert.Contains("Try '--help' for more information.", error);
        }

        [Fact]
        public void RollsZipsAndPrunesLogFiles()
        {
            var log = LogPath("roll");
            var dir = Path.GetDirectoryName(log);
            File.WriteAllText(log, "old day");
            // Dates the existing log three days back, so the host is expected to roll it into a
            // file carrying that day's suffix.
            File.SetLastWriteTime(log, DateTime.Now.AddDays(-3));
            // Creates 90 empty archives named for consecutive days in yyyy-MM-dd form; the first
            // one created is the oldest.
            for (int i = 1; i <= 90; i++)
                File.WriteAllText(log + new DateTime(2000, 1, 1).AddDays(i).ToString(".yyyy-MM-dd") + ".zip", "");

            Wait(Start("Brarovo.Front.Api.Host.exe", Plugin + " --plugin=Roll -l " + log)); // no front: it ends at once

            // Name of the rolled plain file: the log path plus the day suffix of the back-dated
            // write time.
            var rolled = log + DateTime.Now.AddDays(-3).ToString(".yyyy-MM-dd");
            // The count stays at 90: one new archive was added and the oldest was pruned (90 + 1 -
            // 1). The next line checks that the oldest archive is gone.
            Assert.Equal(90, Directory.GetFiles(dir, "roll.log.*.zip").Length);
            Assert.False(File.Exists(log + ".2000-01-02.zip"));
            // Only the zipped copy of the rolled log remains, not the plain file.
            Assert.False(File.Exists(rolled));
            // The new archive holds a single entry whose text is the old log content.
            using (var zip = System.IO.Compression.ZipFile.OpenRead(rolled + ".zip"))
            using (var reader = new StreamReader(zip.Entries.Single().Open()))
                Assert.Equal("old day", reader.ReadToEnd());
            // The log under its original name now holds this run's shutdown line.
            Assert.Contains("Shutdown completed", Read(log));
        }
    }
}
