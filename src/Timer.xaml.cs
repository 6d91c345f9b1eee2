using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Aienstan
{
    /// <summary>
    /// Timer.xaml 的交互逻辑
    /// </summary>
    public partial class Timer : UserControl
    {
        private DateTime eachStartTime;
        private TimeSpan totalTime;
        private DispatcherTimer t;
        public Timer()
        {
            InitializeComponent();
            totalTime = new TimeSpan(0, 0, 0);
            TotalTime.Text = " 00:00:00.0 ";
        }

        /// <summary>
        /// Resumes timing. The first Start after construction or Clear builds the ticker and zeroes
        /// the total.
        /// </summary>
        public void Start()
        {
            if (t == null)
            {
                t = new DispatcherTimer();
                t.Interval = TimeSpan.FromSeconds(0.1);
                t.Tick += new EventHandler(timer_Tick);
                totalTime = TimeSpan.Zero;
            }
            // Only the current running segment is measured from here; earlier segments are already
            // in totalTime.
            eachStartTime = DateTime.Now;
            t.Start();
        }

        public void Stop()
        {
            if (t == null) return;
            // Folds the running segment into the total so a later Start continues from it.
            totalTime += DateTime.Now - eachStartTime;
            t.Stop();
        }

        public void Clear()
        {
            // Stops and drops the ticker, so it no longer writes the display and the next Start
            // builds a fresh one.
            t?.Stop();
            t = null;
            totalTime = new TimeSpan(0, 0, 0);
            TotalTime.Text = " 00:00:00.0 ";
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Shows the finished total plus the live segment, e.g. 65.3 s shows as 00:01:05.3.
            TotalTime.Text = " " + (totalTime + (DateTime.Now - eachStartTime)).ToString("hh\\:mm\\:ss\\.f") + " "; 
        }
    }
}
