/*
 * A progress window for downloading an update, fed through the ProcessReport methods, which store
 * the current and total byte counts. A 100 ms timer posts a redraw of the bar and text to the UI
 * thread on every tick. It also counts the ticks on which current equals total; these ticks need
 * not be consecutive, because count is never reset. On the 20th such tick it hides the window,
 * starts update/galsato_update.exe under the application's base directory, and calls quit if one
 * is set.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Timers;
using System.Threading;
using System.Windows.Threading;

namespace netclient {

/// <summary>
/// Interaction logic for UpdateProcess2.xaml
/// </summary>
public partial class UpdateProcess2 : Window,ProcessReport  {
    
    public QuitApplication quit;

    public UpdateProcess2() {
        InitializeComponent();
        // System.Timers.Timer raises Elapsed on a thread-pool thread, which is why every UI change
        // here goes through the Dispatcher.
        clock = new System.Timers.Timer(100);
        clock.Elapsed += new ElapsedEventHandler(OnTimedEvent);
        clock.Enabled = true;
    }

    System.Timers.Timer clock;

    private int count = 0;

    private void OnTimedEvent(object source, System.Timers.ElapsedEventArgs e) {
        update();

        if (total == current) {
            // Ticks may overlap, so only the one that takes the count to exactly 20 goes on.
            if (Interlocked.Increment(ref count) == 20) {
                this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate {
                    Hide();

                    var dir = new System.IO.DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory);
                    var dir2 = new System.IO.DirectoryInfo(dir.FullName + "/update");
                    System.Diagnostics.Process.Start(dir2.FullName + "/galsato_update.exe");

                    if (quit!=null) quit();
                }));

                // Stops further ticks; the updater is started only once.
                clock.Close();
            }
        }
    }

    /// <summary>
    /// This default stays in place until setTotal runs. setTotal turns any non-positive total into
    /// 1000, so update never divides by zero.
    /// </summary>
    private long total = 2048000;
    private long current = 0;


    public void reportCurrent(long current) {
        this.current = current;

    }

    public void setTotal(long total) {
        this.total = total;
        if (this.total <= 0) this.total = 1000;

    }

    public void closeDisplay() {


    }



    public void displayIt() {
        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal,new ThreadStart( delegate {
            Show();
        }));
    }

    public void hideIt() {
        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate {
        }));

    }

    public void reportCurrentPrecent(int percent) {

    }

    private void update() {
        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate { 
       
            // Integer percentage: for example, 1024000 of 2048000 gives 102400000 / 2048000 = 50.
            // The text shows both values in whole kilobytes, here 1000k and 2000k.
            _bar.Value = current * 100 / total;
            _current.Text = "已完成：" + (current/1024) + "k  (" + (total/1024) + "k ) ";
            _precent.Text = " " + _bar.Value + "%";

            if (current == total) {
                _status.Text = "下载完成";
            }

        }));
    }


}
}
