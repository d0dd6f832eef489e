using System;

namespace ProcessMonitor
{
    /// <summary>
    /// One sample of the monitored process: private memory in bytes, handle count and share of
    /// the machine's processors in percent.
    /// </summary>
    public delegate void PollHandler(Int64 memory, int handles, float processor);

    /// <summary>
    /// The monitoring has ended.
    /// </summary>
    public delegate void StoppedHandler();
}
