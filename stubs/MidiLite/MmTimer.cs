// Stand-in for the Dongzr.MidiLite multimedia timer (a winmm.dll wrapper that does not exist under Mono):
// a managed periodic timer with the members the program uses.
using System;
using System.Threading;

namespace Dongzr.MidiLite
{
    public enum MmTimerMode { OneShot = 0, Periodic = 1 }

    public class MmTimer : IDisposable
    {
        private Timer timer;

        public MmTimerMode Mode { get; set; } = MmTimerMode.Periodic;

        public int Interval { get; set; } = 1000;

        public bool IsRunning { get { return timer != null; } }

        public event EventHandler Tick;

        public void Start()
        {
            if (timer != null) return;
            int period = Mode == MmTimerMode.Periodic ? Interval : Timeout.Infinite;
            timer = new Timer(delegate
            {
                if (Mode == MmTimerMode.OneShot) Stop();
                Tick?.Invoke(this, EventArgs.Empty);
            }, null, Interval, period);
        }

        public void Stop()
        {
            Timer t = timer;
            timer = null;
            if (t != null) t.Dispose();
        }

        public void Dispose() { Stop(); }
    }
}
