using System;
using System.Windows;
using System.Windows.Controls;
using System.Threading;
using System.Windows.Threading;

namespace netclient {
    /// <summary>
    /// Interaction logic for UpdateProcess.xaml
    /// </summary>
    public partial class UpdateProcess : Window, ProcessReport {

        public UpdateProcess() {
            InitializeComponent();
        }

        private long total = 1000;
        private long current = 0;
        private DateTime start = DateTime.Now;

        public void reportCurrent(long current) {
            this.current = current;
            update();

        }

        public void setTotal(long total) {
            this.total = total;
            // A zero or negative total is replaced with 1000 to keep the percentage division from
            // dividing by zero.
            if (this.total <= 0) this.total = 1000;
            update();
        }

        public void closeDisplay() {
            
        }



        public void displayIt() {
        }

        public void hideIt() {
        }

        public void reportCurrentPrecent(int percent) {
            
        }

        private void update() {
            var now = DateTime.Now;

            // Redraws only while the download is unfinished and more than 1 second has passed since
            // start. start is never reset, so after the first second every report redraws.
            if (current < total && (now.Ticks - start.Ticks)>TimeSpan.TicksPerSecond ) {

                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate { 
                     // Integer percentage of current over total, scaled to the bar's 0–100 range.
                     _bar.Value = current * 100 / total;
                    _label.Content = " " + (current/1024) + "k  "  + (total/1024) + "k";
                }));
            }

        }



    }
}
