/*
 * Tests the monitor window on processes that are copies of /bin/sleep or /bin/sh under names of
 * their own. This makes them easy to pick out by name. Show builds the window and counts its
 * Polled and Stopped events. Until pumps window messages while the test waits, and Sample feeds
 * fixed figures straight into the Polled delegate. Dispose closes the window and kills the
 * children. Tests run one at a time because they share the temporary copies and the message loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ProcessMonitor.Tests
{
    /// <summary>
    /// Drives the window as Program makes it, on child processes that each test starts and ends.
    /// </summary>
    public class MainTests : IDisposable
    {
        /// <summary>
        /// Holds every child a test starts, so that Dispose can end those still running.
        /// </summary>
        private List<Process> _Children = new List<Process>();
        private Main _Main;
        /// <summary>
        /// Incremented with Interlocked because Polled is raised as the monitoring thread does,
        /// while the test thread reads the counts.
        /// </summary>
        private int _Samples;
        private int _Stops;

        /// <summary>
        /// Starts a copy of a program under a name of its own; the copy, once made, is reused.
        /// </summary>
        private Process Run(string name, string program, string arguments)
        {
            // The copy keeps its fixed name across tests, so whatever file already has that name
            // is run.
            string path = Path.Combine(Path.GetTempPath(), name);
            if (!File.Exists(path))
            {
                File.Copy(program, path);
            }
            Process child = Process.Start(new ProcessStartInfo(path, arguments) { UseShellExecute = false });
            _Children.Add(child);
            return child;
        }

        private Process Sleeper()
        {
            // Sixty seconds outlasts any wait here, since Until gives up after 20 s by default.
            return Run("pmsleep", "/bin/sleep", "60");
        }

        private Main Show(string name, bool start)
        {
            // Replaces the window that Dispose will close, so a test that shows twice closes the
            // first window itself.
            _Main = new Main(name, start);
            _Main.Polled += (memory, handles, processor) => Interlocked.Increment(ref _Samples);
            _Main.Stopped += () => Interlocked.Increment(ref _Stops);
            _Main.Show();
            return _Main;
        }

        private T Find<T>(string name) where T : Control
        {
            // Searches nested controls too; indexing [0] throws if no control has that name.
            return (T)_Main.Controls.Find(name, true)[0];
        }

        private string Status
        {
            get { return Find<StatusStrip>("ssMain").Items[0].Text; }
        }

        /// <summary>
        /// Runs the window's messages until the condition holds; false after the time is up.
        /// </summary>
        private bool Until(Func<bool> done, int seconds = 20)
        {
            // The condition is checked before each pump, so Until(() => false, 2) is a plain
            // two-second wait that keeps messages flowing.
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                {
                    return false;
                }
                // Lets the window handle its pending messages; the 50 ms sleep keeps the loop from
                // spinning.
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return true;
        }

        /// <summary>
        /// Hands a sample to the window as the monitoring thread does.
        /// </summary>
        private void Sample(Int64 memory, int handles, float processor)
        {
            ((PollHandler)typeof(Main).GetField("Polled", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_Main))(memory, handles, processor);
        }

        public void Dispose()
        {
            // xUnit makes a new instance for each test and disposes it afterwards.
            if (_Main != null)
            {
                _Main.Close();
            }
            foreach (Process child in _Children)
            {
                if (!child.HasExited)
                {
                    child.Kill();
                    // Waits so that each killed child has ended before Dispose returns.
                    child.WaitForExit();
                }
            }
        }

        [Fact]
        public void CommandLineFillsTheBoxAndStartBeginsMonitoring()
        {
            Process child = Sleeper();
            // A "#" prefix names the process by its number.
            Show("#" + child.Id, false);
            Assert.Equal("#" + child.Id, Find<ComboBox>("cmbProcess").Text);
            Assert.Equal("Start", Find<Button>("btnSwitch").Text);
            // Closed here because the next Show replaces _Main.
            _Main.Close();

            Show("#" + child.Id, true);
            Assert.Equal("Stop", Find<Button>("btnSwitch").Text);
            Assert.StartsWith("Process monitor start time: ", Status);
            Assert.True(Until(() => _Samples > 0));
        }

        [Fact]
        public void ProcessPickedFromTheListIsMonitored()
        {
            Sleeper();
            Show("", false);
            ComboBox process = Find<ComboBox>("cmbProcess");
            // Opens the list as a user would; the copy's name is then expected among the items.
            process.DroppedDown = true;
            int index = process.Items.IndexOf("pmsleep");
            Assert.True(index >= 0);
            process.SelectedIndex = index;
            Find<Button>("btnSwitch").PerformClick();
            Assert.True(Until(() => _Samples > 0));
            // Stop forgets the process; the next Start resolves the name in the box again.
            Find<Button>("btnSwitch").PerformClick();
            Find<Button>("btnSwitch").PerformClick();
            // Takes a snapshot so that the wait needs samples from after the restart.
            int samples = _Samples;
            Assert.True(Until(() => _Samples > samples));
        }

        [Fact]
        public void TypedNameIsResolvedOnceItRuns()
        {
            // The name is given before any such process runs; the two-second wait passes with
            // monitoring on before the sleeper appears.
            Show("pmsleep", true);
            Until(() => false, 2);
            Sleeper();
            Assert.True(Until(() => _Samples > 0));
        }

        [Fact]
        public void PanelsShowTheSamples()
        {
            // An idle process of the same name, with the lower number, must not be the one measured.
            Run("pmbusy", "/bin/sh", "-c \"while :; do sleep 1; done\"");
            // This busy copy gets the higher number. The processor regex needs a non-zero maximum,
            // so measuring the idle copy would fail.
            Process child = Run("pmbusy", "/bin/sh", "-c \"while :; do :; done\"");
            Show("#" + child.Id, true);
            // Several samples ensure the processor figures include readings past the first.
            Assert.True(Until(() => _Samples > 3));
            // Headings and values sit on separate lines, and \s+ matches the line breaks and
            // indents.
            Assert.Matches(@"^Minimum:\s+[\d.]+ KiB\s+Maximum:\s+[\d.]+ KiB\s+Current:\s+[\d.]+ KiB\s+$", Find<Label>("lblMemoryStatus").Text);
            Assert.Matches(@"^Minimum:\s+\d+\s+Maximum:\s+\d+\s+Current:\s+\d+\s+$", Find<Label>("lblHandlesStatus").Text);
            string processor = Find<Label>("lblProcessorStatus").Text;
            // Requires at least one core used, out of ProcessorCount.
            Assert.Matches(@"Maximum:\s+[1-9]\d*%\s+Current:\s+\d+\.\d\d%\s+Average:\s+[1-9][\d.]*%\s+Max Cores Used:\s+[1-9]/" + Environment.ProcessorCount, processor);
            Assert.Contains("Avg. Cores Used:", processor);
        }

        [Fact]
        public void StopEndsTheMonitoring()
        {
            Process child = Sleeper();
            Show("#" + child.Id, true);
            Assert.True(Until(() => _Samples > 0));
            Find<Button>("btnSwitch").PerformClick();
            Assert.StartsWith("Total process monitor time (hh:mm:ss:milliseconds): ", Status);
            Assert.Equal("Start", Find<Button>("btnSwitch").Text);
            Assert.True(Find<ComboBox>("cmbProcess").Enabled);
            int samples = _Samples;
            // After Stop, two seconds with messages pumped must bring no new sample.
            Until(() => false, 2);
            Assert.Equal(samples, _Samples);
        }

        [Fact]
        public void ExitOfTheProcessStopsTheMonitoring()
        {
            Process child = Sleeper();
            Show("#" + child.Id, true);
            Assert.True(Until(() => _Samples > 0));
            child.Kill();
            child.WaitForExit();
            Assert.True(Until(() => Find<Button>("btnSwitch").Text == "Start"));
            // The exit of the process must raise Stopped exactly once.
            Assert.Equal(1, _Stops);
            Assert.StartsWith("Total process monitor time", Status);
            Assert.True(Find<ComboBox>("cmbProcess").Enabled);
        }

        [Fact]
        public void ClosingTheWindowEndsTheMonitoring()
        {
            Process child = Sleeper();
            Show("#" + child.Id, true);
            Assert.True(Until(() => _Samples > 0));
            _Main.Close();
            int samples = _Samples;
            // Sleeps without pumping messages, so any further sample would have to come from the
            // monitoring thread.
            Thread.Sleep(2500);
            Assert.Equal(samples, _Samples);
        }

        [Fact]
        public void MemoryFiguresStepUpTheUnitsPastEach1024()
        {
            Show("", false);
            Sample(1024, 7, 0f);
            Sample(3L << 30, 3, 0f);
            Sample(1536, 5, 0f);
            // 1024 stays in bytes, 3 << 30 = 3221225472 becomes 3 GiB, and 1536 becomes 1.5 KiB.
            Assert.Equal(Lines("Minimum:", "  1024 B", "Maximum:", "  3 GiB", "Current:", "  1.5 KiB"), Find<Label>("lblMemoryStatus").Text);
            Assert.Equal(Lines("Minimum:", "  3", "Maximum:", "  7", "Current:", "  5"), Find<Label>("lblHandlesStatus").Text);
        }

        [Fact]
        public void ProcessorFiguresCountCoresAndAverage()
        {
            // Written for up to 4 cores, where 21.25% needs one core. The average takes whole percents.
            int cores = Environment.ProcessorCount;
            Show("", false);
            Sample(0, 0, 10f);
            Sample(0, 0, 21.25f);
            Label status = Find<Label>("lblProcessorStatus");
            // Average (10 + 21) / 2 = 15.50 uses whole percents. On 4 cores, 21.25% is 0.85 of a
            // core, shown as 1.
            Assert.Equal(Lines("Minimum:", "  10%", "Maximum:", "  21%", "Current:", "  21.25%", "Average:", "  15.50%",
                "Max Cores Used:", "  1/" + cores, "Avg. Cores Used:", "  1/" + cores), status.Text);
            // More than all the cores never becomes the maximum; one and a half cores need two.
            Sample(0, 0, 100f + 100f / cores);
            Assert.Contains("Max Cores Used:" + Environment.NewLine + "  1/", status.Text);
            // 150/cores percent is 1.5 cores, which rounds up to 2.
            Sample(0, 0, 150f / cores);
            Assert.Contains("Max Cores Used:" + Environment.NewLine + "  2/", status.Text);
            // Start begins the run's figures anew.
            Find<Button>("btnSwitch").PerformClick();
            Sample(0, 0, 0f);
            // After Start, a single zero sample gives an average of 0.00% and a maximum of 0 cores
            // used.
            Assert.Contains("Average:" + Environment.NewLine + "  0.00%" + Environment.NewLine + "Max Cores Used:" + Environment.NewLine + "  0/", status.Text);
        }

        private static string Lines(params string[] lines)
        {
            // Every line ends with NewLine, the last included, as the labels' text does.
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }
    }
}
