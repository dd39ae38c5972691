/*
 * Shows a challenge invitation whose progress bar fills while the invitee decides. The answer is
 * reported through Ok once the window hides. A 200 ms timer advances the bar. Agreeing, refusing
 * and timing out each stop the timer and hide the window, and only agreeing leaves Ok true.
 * LangStrSet must run before Sender is set, because the setter builds its message from the stored
 * language strings.
 */
#region

using System;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Threading;
using MyLang;
using Weiqi.Info;

#endregion

namespace Weiqi.Dialog
{
    public partial class ChallengeInvite : Window
    {
        private bool _okFlag = false;
        private int _bar_count = 0;
        private UserInfoHead sender;
        System.Timers.Timer clock;
        LangStr lang;

        /// <summary>
        /// The timer stops once the dialog is answered, times out or is closed.
        /// </summary>
        public ChallengeInvite()
        {
            InitializeComponent();
            if (clock != null)
                clock.Close();
            // With 200 ms per tick and 2 points per tick, the bar reaches 100 after 50 ticks,
            // about ten seconds.
            clock = new System.Timers.Timer(200);
            clock.Enabled = true;
            clock.Elapsed += new ElapsedEventHandler(OnTimedEvent);
            clock.Start();
            _bar.Value = 0;
        }
        public UserInfoHead Sender
        {
            set
            {
                sender = value;
                // Uses lang, which is null until LangStrSet has run.
                _message.Content = UserInfoHead.change(sender,lang) +" "+lang.GameInvite;
            }
        }
        public void LangStrSet(LangStr lang)
        {
            Title=lang.Title_Challenge;

            _agree.Content=lang.Agree_Rechallenge;
            _refuse.Content=lang.Refuse_Rechallenge;

            this.lang = lang;
        }
        private void agree(object sender, RoutedEventArgs e)
        {
            _okFlag = true;
            clock.Stop();

            // Hidden rather than closed, so the code that showed the dialog can still read Ok.
            Hide();
        }

        private void refuse(object sender, RoutedEventArgs e)
        {
            _okFlag = false;
            clock.Stop();

            Hide();
        }

        /// <summary>
        /// Stops the timer so that no further ticks are queued for a closed window.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            clock.Stop();
            base.OnClosed(e);
        }

        public  bool Ok
        {
            get { return _okFlag; }
        }
        private void OnTimedEvent(Object source, ElapsedEventArgs e)
        {
            // Elapsed is raised on a thread-pool thread, so the bar update and the timeout check
            // are queued onto the window's dispatcher. Only there may _bar be changed and Hide be
            // called.
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                                                                                  {
                                                                                      _bar.Value = _bar_count + 2;
                                                                                      _bar_count += 2;
                                                                                      // Reaching 100 counts as a refusal: Ok is set false,
                                                                                      // the timer stops and the window hides.
                                                                                      if (_bar_count >= 100)
                                                                                      {
                                                                                          _okFlag = false;
                                                                                          clock.Stop();

                                                                                          Hide();
                                                                                      }
                                                                                  }));
        }
    }
}
