/*
 * Wraps a WinForms timer so that ticks arrive on the UI thread. It keeps its own Enabled flag
 * apart from whether the timer is running. Start and Stop drive the underlying timer directly.
 * Each tick checks Enabled and stops the timer once it is false, but still passes that tick to the
 * Elapsed subscribers.
 */
using System;
using System.Collections.Generic;

using System.Timers;
using AxDrawing;
using QuaratiaProWinForms;

namespace QuaratiaPlayer
{
    public class AxTimer : IAxTimerProperty, IDisposable
    {
        readonly System.Windows.Forms.Timer timer;
        public string id, name;
        readonly DelegateList<EventHandler, EventArgs> elapsedHandlers;
        private bool _Enabled = false;

        public AxTimer(string timername)
        {
            timer = new System.Windows.Forms.Timer();
            name = timername;
            elapsedHandlers = new DelegateList<EventHandler, EventArgs>();
            timer.Tick += new EventHandler(timer_Elapsed);
        }

        /// <summary>
        /// Handlers still run on the tick that stops the timer, so clearing Enabled lets one more
        /// Elapsed call through.
        /// </summary>
        void timer_Elapsed(object sender, EventArgs e)
        {
            if (!Enabled)
                Stop();
            elapsedHandlers.Invoke(this, EventArgs.Empty);
        }
        int IAxTimerProperty.Interval
        {
            get
            {
                return timer.Interval;
            }
            set
            {
                // The WinForms Timer rejects intervals below 1, so 0 or a negative value becomes 1
                // ms.
                timer.Interval = Math.Max(1, value);
            }
        }
        public event EventHandler Elapsed
        {
            add
            {
                elapsedHandlers.Add(value, true);
            }
            remove
            {
                elapsedHandlers.Remove(value);
            }
        }
        public void Dispose()
        {
            Stop();
        }
        public void Start()
        {
            timer.Start();
        }
        public void Stop()
        {
            timer.Stop();
        }
        public bool Enabled
        {
            get
            {
                return _Enabled;
            }
            set
            {
                _Enabled = value;
            }
        }
    }
}
