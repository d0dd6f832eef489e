// Stand-in for the "Process" performance counters ("% Processor Time", "ID Process") and that
// category's instance names, which Mono on Linux does not provide; built only off Windows. It
// reads the processor times from /proc.
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace System.Diagnostics
{
    public class PerformanceCounter : Component
    {
        private string _Instance;
        private long _LastTicks = -1;
        private Stopwatch _Clock = new Stopwatch();

        public PerformanceCounter(string categoryName, string counterName, string instanceName)
        {
            _Instance = instanceName;
        }

        /// <summary>
        /// The process number of the instance, which is what "ID Process" holds.
        /// </summary>
        public long RawValue
        {
            get { return InstanceProcess().Id; }
        }

        /// <summary>
        /// The percent of one core used since the previous call; 0 on the first call.
        /// </summary>
        public float NextValue()
        {
            long ticks = ReadTicks();
            double seconds = _Clock.Elapsed.TotalSeconds;
            float value = _LastTicks < 0 || seconds <= 0 ? 0f : (float)((ticks - _LastTicks) / seconds);
            _LastTicks = ticks;
            _Clock.Restart();
            return value;
        }

        /// <summary>
        /// Processor time in clock ticks of 1/100 s, which are percents of one core for a second:
        /// "_Total" is the whole machine's, idle included (the first eight fields; guest time is
        /// already in user); any other instance is its process's user plus system time.
        /// </summary>
        private long ReadTicks()
        {
            if (_Instance == "_Total")
            {
                string cpu = File.ReadLines("/proc/stat").First();
                return cpu.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(8).Sum(long.Parse);
            }
            int pid = InstanceProcess().Id;
            string stat = File.ReadAllText("/proc/" + pid + "/stat");
            // The fields after the name in brackets begin with the state; utime and stime are the
            // 12th and 13th of them.
            string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
            return long.Parse(fields[11]) + long.Parse(fields[12]);
        }

        /// <summary>
        /// Processes of one name in order of their numbers: "name" is the lowest, "name#1" the next.
        /// </summary>
        private Process InstanceProcess()
        {
            string name = _Instance;
            int index = 0;
            int hash = name.LastIndexOf('#');
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out index))
            {
                name = name.Substring(0, hash);
            }
            return Process.GetProcessesByName(name).OrderBy(p => p.Id).ElementAt(index);
        }
    }

    public class PerformanceCounterCategory
    {
        public PerformanceCounterCategory(string categoryName)
        {
        }

        /// <summary>
        /// The running processes' instance names, numbered as PerformanceCounter reads them.
        /// </summary>
        public string[] GetInstanceNames()
        {
            List<string> names = new List<string>();
            Dictionary<string, int> counts = new Dictionary<string, int>();
            foreach (Process p in Process.GetProcesses().OrderBy(p => p.Id))
            {
                try
                {
                    string name = p.ProcessName;
                    int count;
                    counts.TryGetValue(name, out count);
                    names.Add(count == 0 ? name : name + "#" + count);
                    counts[name] = count + 1;
                }
                catch (InvalidOperationException)
                {
                    // The process has exited since the list was taken.
                }
            }
            return names.ToArray();
        }
    }
}
