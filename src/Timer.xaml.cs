/*
 * A stopwatch control that adds up running intervals. Start opens an interval and begins
 * 0.1-second ticks that redraw the total as hh:mm:ss.f. Stop folds the open interval into
 * totalTime, and Clear resets everything to zero.
 */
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
        private DispatcherTimer ticker;
        public Timer()
        {
            InitializeComponent();
            totalTime = TimeSpan.Zero;
            TotalTime.Text = " 00:00:00.0 ";
        }

        public void Start()
        {
            // The total is zeroed only when a ticker is first created, so Start after Stop resumes
            // the count rather than restarting it.
            if (ticker == null)
            {
                ticker = new DispatcherTimer();
                ticker.Interval = TimeSpan.FromSeconds(0.1);
                ticker.Tick += timer_Tick;
                totalTime = TimeSpan.Zero;
            }
            eachStartTime = DateTime.Now;
            ticker.Start();
        }

        public void Stop()
        {
            if (ticker == null) return;
            // Stop does not redraw, so the display keeps the value from the last tick.
            totalTime += DateTime.Now - eachStartTime;
            ticker.Stop();
        }

        public void Clear()
        {
            // Stops and drops the ticker, so it no longer writes the display and the next Start
            // builds a fresh one.
            ticker?.Stop();
            ticker = null;
            totalTime = TimeSpan.Zero;
            TotalTime.Text = " 00:00:00.0 ";
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Shows the saved total plus the open interval; e.g. 65.3 s saved and 2 s open display
            // 00:01:07.3.
            TotalTime.Text = " " + (totalTime + (DateTime.Now - eachStartTime)).ToString("hh\\:mm\\:ss\\.f") + " "; 
        }
    }
}
