// Stand-in for the "Process" / "% Processor Time" performance counters, which Mono on Linux
// does not provide; built only off Windows. It reads the processor times from /proc.
using System.IO;
using System.Linq;

namespace System.Diagnostics
{
    public class PerformanceCounter
    {
        private string _Instance;
        private long _LastTicks = -1;
        private Stopwatch _Clock = new Stopwatch();

        public PerformanceCounter(string categoryName, string counterName, string instanceName)
        {
            _Instance = instanceName;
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
        /// already in user); any other instance is the first running process of that name, user
        /// plus system time.
        /// </summary>
        private long ReadTicks()
        {
            if (_Instance == "_Total")
            {
                string cpu = File.ReadLines("/proc/stat").First();
                return cpu.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Skip(1).Take(8).Sum(long.Parse);
            }
            int pid = Process.GetProcessesByName(_Instance)[0].Id;
            string stat = File.ReadAllText("/proc/" + pid + "/stat");
            // The fields after the name in brackets begin with the state; utime and stime are the
            // 12th and 13th of them.
            string[] fields = stat.Substring(stat.LastIndexOf(')') + 2).Split(' ');
            return long.Parse(fields[11]) + long.Parse(fields[12]);
        }
    }
}
