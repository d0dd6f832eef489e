/*
 * Watches one process, picked from the list or typed as a name or "#pid", and charts its private
 * memory, handle count and share of CPU time about once a second. The constructor places three
 * graphs in the layout table and subscribes the form to its own Polled and Stopped events. Start
 * resets the statistics and runs Looper on a background thread. Looper resolves the process id,
 * polls, and raises Polled, which Main_Polled moves onto the UI thread. When polling throws, for
 * example because the process has exited, Looper raises Stopped, which runs the Stop branch of
 * btnSwitch_Click on the UI thread.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;

namespace ProcessMonitor
{
    public partial class Main : Form
    {
        public event PollHandler Polled;
        public event StoppedHandler Stopped;

        /// <summary>
        /// The three graphs are added to the middle column of tlpMain in the constructor, one per
        /// metric row.
        /// </summary>
        private LineGraph _Memory = new LineGraph(60);
        private LineGraph _Handles = new LineGraph(60);
        private LineGraph _Processor = new LineGraph(60);
        /// <summary>
        /// A value of -1 means no process has been resolved yet. The field is volatile because both
        /// the UI thread (TextChanged, Stop) and Looper write it.
        /// </summary>
        private volatile int _Pid = -1;
        private volatile string _Name = "";
        private Process[] _Recent;
        private Thread _Thread;
        private PerformanceCounter _TotalCpuUsage;
        private PerformanceCounter _ProcessCpuUsage;
        private int _CoreCount = Environment.ProcessorCount;
        /// <summary>
        /// This is the share of total CPU that one core represents. With 4 cores it is 25.
        /// </summary>
        private float _CorePercent = 100f/Environment.ProcessorCount;
        private int _MaxCores;
        private int _AverageCores;
        private Int64 _PercentTotal;
        private Int64 _PercentCount;
        private DateTime _Start;

        /// <summary>
        /// A non-empty command-line name fills the combo box, which raises TextChanged and sets
        /// _Name. If start is true, monitoring begins at once, as if Start were clicked.
        /// </summary>
        public Main(string name, bool start)
        {
            InitializeComponent();
            tlpMain.Controls.Add(_Memory, 1, 1);
            tlpMain.Controls.Add(_Handles, 1, 2);
            tlpMain.Controls.Add(_Processor, 1, 3);
            Polled += new PollHandler(Main_Polled);
            Stopped += new StoppedHandler(Main_Stopped);
            // Command-line intake
            if (name.Length > 0)
            {
                cmbProcess.Text = name;
                if (start)
                {
                    btnSwitch_Click(this, new EventArgs());
                }
            }
        }

        /// <summary>
        /// The list is rebuilt each time it opens. _Recent keeps the snapshot so TextChanged can
        /// turn a selected index into a process id.
        /// </summary>
        private void cmbProcess_DropDown(object sender, EventArgs e)
        {
            cmbProcess.Items.Clear();
            _Recent = Process.GetProcesses();
            for (int i = 0; i < _Recent.Length; i++)
            {
                try
                {
                    cmbProcess.Items.Add(_Recent[i].ProcessName);
                }
                catch
                {
                }
            }
        }

        private void cmbProcess_TextChanged(object sender, EventArgs e)
        {
            // The name in the box is the one resolved again after Stop.
            _Name = cmbProcess.Text;
            // Typed text leaves SelectedIndex at -1, so Looper resolves the process later by name
            // or "#pid". Picking an entry fixes the exact id.
            if (cmbProcess.SelectedIndex == -1)
            {
                _Pid = -1;
            }
            else
            {
                _Pid = _Recent[cmbProcess.SelectedIndex].Id;
            }
        }

        private void btnSwitch_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the running or stopped state.
            if (btnSwitch.Text == "Start")
            {
                btnSwitch.Text = "Stop";
                cmbProcess.Enabled = false;
                _Memory.Reset();
                _Handles.Reset();
                _Processor.Reset();
                _PercentTotal = 0;
                _PercentCount = 0;
                _MaxCores = 0;
                _Start = DateTime.Now;
                lblMain.Text = "Process monitor start time: " + _Start.ToString();
                _Thread = new Thread(new ThreadStart(Looper));
                _Thread.Start();
            }
            else
            {
                _Thread.Abort();
                // Clearing the id makes the next Start resolve the process again from _Name.
                _Pid = -1;
                lblMain.Text = "Total process monitor time (hh:mm:ss:milliseconds): " + (DateTime.Now - _Start).ToString();
                btnSwitch.Text = "Start";
                cmbProcess.Enabled = true;
            }
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_Thread != null)
            {
                _Thread.Abort();
            }
        }

        /// <summary>
        /// Looper calls this on the worker thread, and it re-invokes itself on the UI thread. Any
        /// exception from Invoke, such as one thrown while the form is closing, is swallowed.
        /// </summary>
        private void Main_Polled(Int64 memory, int handles, float processor)
        {
            if (this.InvokeRequired)
            {
                try
                {
                    PollHandler d = new PollHandler(Main_Polled);
                    this.Invoke(d, new object[] { memory, handles, processor });
                }
                catch
                {
                }
            }
            else
            {
                _Memory.Paint(memory);
                lblMemoryStatus.Text = "Minimum:" + Environment.NewLine + "  " + FormatMemory(_Memory.Minimum) + Environment.NewLine +
                "Maximum:" + Environment.NewLine + "  " + FormatMemory(_Memory.Maximum) + Environment.NewLine +
                "Current:" + Environment.NewLine + "  " + FormatMemory(memory) + Environment.NewLine;

                _Handles.Paint(handles);
                lblHandlesStatus.Text = "Minimum:" + Environment.NewLine + "  " + _Handles.Minimum + Environment.NewLine +
                "Maximum:" + Environment.NewLine + "  " + _Handles.Maximum + Environment.NewLine +
                "Current:" + Environment.NewLine + "  " + handles + Environment.NewLine;

                // Rounds to a whole percent for the graph and the running average, so 37.6 becomes
                // 38.
                int newProcessor = Convert.ToInt32(Math.Round(processor, 0));
                _Processor.Paint(newProcessor);
                try
                {
                    _PercentTotal += newProcessor;
                    _PercentCount += 1;
                }
                catch 
                {
                    _PercentTotal = 0;
                    _PercentCount = 0;
                    _PercentTotal += newProcessor;
                    _PercentCount += 1;
                }
                
                // Determine how many cores are in use
                int currentCores = Convert.ToInt32(Math.Ceiling(processor / _CorePercent));
                if (currentCores > _MaxCores && currentCores <= _CoreCount)
                {
                    _MaxCores = currentCores;
                }

                // The average uses the rounded samples. Samples of 38 and 12 give 25, which is
                // ceiling(25 / 25) = 1 average core on 4 cores.
                decimal averageProcessor = ((decimal)_PercentTotal / _PercentCount);
                _AverageCores = Convert.ToInt32(Math.Ceiling(averageProcessor/(decimal)_CorePercent));

                lblProcessorStatus.Text = "Minimum:" + Environment.NewLine + "  " + _Processor.Minimum + "%" + Environment.NewLine +
                "Maximum:" + Environment.NewLine + "  " + _Processor.Maximum + "%" + Environment.NewLine +
                "Current:" + Environment.NewLine + "  " + Math.Round(processor, 2).ToString("F2") + "%" + Environment.NewLine +
                "Average:" + Environment.NewLine + "  " + Math.Round(averageProcessor, 2).ToString("F2") + "%" + Environment.NewLine +
                "Max Cores Used:" + Environment.NewLine + "  " + _MaxCores + "/" + _CoreCount + Environment.NewLine + 
                "Avg. Cores Used:" + Environment.NewLine + "  " + _AverageCores + "/" + _CoreCount + Environment.NewLine;
            }
        }

        private void Main_Stopped()
        {
            // Stopped is raised from the worker thread. On the UI thread this calls
            // btnSwitch_Click while the caption reads "Stop", so the Stop branch runs.
            if (this.InvokeRequired)
            {
                try
                {
                    StoppedHandler d = new StoppedHandler(Main_Stopped);
                    this.Invoke(d, new object[] { });
                }
                catch
                {
                }
            }
            else
            {
                btnSwitch_Click(this, new EventArgs());
            }
        }

        private void Looper()
        {
            // "#123" parses to id 123. Any other text takes the first process with that name. The
            // 5 s sleep also runs after a match, so polling starts up to 5 s after the process is
            // found.
            while (_Pid == -1)
            {
                if (_Name.StartsWith("#"))
                {
                    try
                    {
                        _Pid = Convert.ToInt32(_Name.Substring(1));
                    }
                    catch
                    {
                    }
                }
                else
                {
                    Process[] p = Process.GetProcessesByName(_Name);
                    if (p.Length > 0)
                    {
                        _Pid = p[0].Id;
                    }
                }
                Thread.Sleep(5000);
            }
            try
            {
                Process p = Process.GetProcessById(_Pid);
                
                PollHandler polled = null;
                
                // Processes of the same name are the instances "name", "name#1", ...; the one whose
                // "ID Process" is this process's number is the one measured.
                string instance = p.ProcessName;
                // If no instance's id matches, the plain process name is used.
                foreach (string name in new PerformanceCounterCategory("Process").GetInstanceNames())
                {
                    if (name == p.ProcessName || name.StartsWith(p.ProcessName + "#"))
                    {
                        using (PerformanceCounter id = new PerformanceCounter("Process", "ID Process", name))
                        {
                            if (id.RawValue == _Pid)
                            {
                                instance = name;
                            }
                        }
                    }
                }
                // The _Total instance of the Process category sums all processes. Dividing the
                // process counter by it gives the process's percent of all CPU time used. For
                // example, 50 / 400 * 100 = 12.5.
                _TotalCpuUsage = new PerformanceCounter("Process", "% Processor Time", "_Total");
                _ProcessCpuUsage = new PerformanceCounter("Process", "% Processor Time", instance);

                try
                {
                    while (true)
                    {
                        // Have to re-aquire the process due to the lifecycle of the class wrapper when 
                        // switching from 0% to another value; the application doesn't see any subsequent
                        // changes after, but the raw value is equivalent to what is in the PerfMon
                        p = Process.GetProcessById(_Pid);
                        polled = Polled;
                        if (polled != null)
                        {
                            // Memory is reported in bytes, and FormatMemory turns it into readable
                            // units.
                            polled(p.PrivateMemorySize64, p.HandleCount, _ProcessCpuUsage.NextValue() / _TotalCpuUsage.NextValue() * 100);
                        }
                        Thread.Sleep(1000);
                    }
                }
                catch
                {
                }
                finally
                {
                    // The counters are released whether the loop ends by an exception or
                    // otherwise.
                    _TotalCpuUsage.Dispose();
                    _ProcessCpuUsage.Dispose();
                }
            }
            catch
            {
            }
            // The event is copied to a local before the null check, the same pattern used for
            // Polled.
            StoppedHandler s = Stopped;
            if (s != null)
            {
                s();
            }
        }

        /// <summary>
        /// Each member's value equals the number of times FormatMemory divided by 1024.
        /// </summary>
        enum Units : byte
        {
            B,
            KiB,
            MiB,
            GiB,
            TiB,
            PiB,
            EiB,
            ZiB,
            YiB
        }

        /// <summary>
        /// Divides by 1024 while the value is above 1024. For example, 5,242,880 becomes 5120, then
        /// 5, after two divisions, giving "5 MiB". Exactly 1024 is not divided and stays "1024 B".
        /// </summary>
        private string FormatMemory(Int64 value)
        {
            byte count = 0;
            double result = Convert.ToDouble(value);
            while (result > 1024)
            {
                result = result / 1024;
                count++;
            }
            return Math.Round(result, 2).ToString() + " " + ((Units)count).ToString();
        }
    }

}
