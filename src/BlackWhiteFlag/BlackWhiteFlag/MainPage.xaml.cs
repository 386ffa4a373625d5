/*
 * Shows the saved high score and animates a random flag pose each second until the player touches
 * the screen, which opens the game page. Arriving at the page reloads the score from isolated
 * storage and starts the timer and the touch listener; leaving stops both. The game page writes
 * the same "Score" file and returns here when a game ends, so each return shows the latest high
 * score.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Windows.Navigation;

namespace BlackWhiteFlag {
    public partial class MainPage : PhoneApplicationPage {
        private DispatcherTimer Timer;

        public MainPage() {
            InitializeComponent();
            // One tick per second; each tick shows one of the four pose images.
            Timer = new DispatcherTimer();
            Timer.Interval = TimeSpan.FromSeconds(1);
            Timer.Tick += Timer_Tick;
        }

        #region private method

        protected override void OnNavigatedTo(NavigationEventArgs e) {
            // This runs on every arrival, including the return from Play, so a newly saved high
            // score is read back from the file.
            LoadScore();
            if (App.HighScore == 0) {
                spScore.Visibility = Visibility.Collapsed;
            } else {
                spScore.Visibility = Visibility.Visible;
            }
            tbScore.Text = App.HighScore.ToString();
            Timer.Start();
            // Touch.FrameReported is a static, application-wide event, so the handler must be
            // detached when leaving the page. If it stayed attached, touches during a game would
            // navigate to Play again.
            Touch.FrameReported += Touch_FrameReported;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(NavigatingCancelEventArgs e) {
            Timer.Stop();
            Touch.FrameReported -= Touch_FrameReported;
            base.OnNavigatingFrom(e);
        }

        private void LoadScore() {
            using (System.IO.IsolatedStorage.IsolatedStorageFile file = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication()) {
                if (file.FileExists("Score")) {
                    // The file holds the score as text, as written by Play.SaveScore, and only the
                    // first line is parsed.
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(file.OpenFile("Score", System.IO.FileMode.Open))) {
                        App.HighScore = int.Parse(sr.ReadLine());
                    }
                } else {
                    // With no saved file there is no high score yet, and a 0 keeps the score panel
                    // hidden.
                    App.HighScore = 0;
                }
            }
        }

        #endregion private method

        #region private event

        private void Touch_FrameReported(object sender, TouchFrameEventArgs e) {
            TouchPointCollection tps = e.GetTouchPoints(this);
            // Only a touch-down on the first reported point starts the game. Move and up reports
            // are ignored.
            if (tps.Count > 0 && tps[0].Action == TouchAction.Down) {
                NavigationService.Navigate(new Uri("/Play.xaml", UriKind.Relative));
            }
        }

        private void Timer_Tick(object sender, EventArgs e) {
            // The upper bound is exclusive, so indx is 0 to 3 and the default branch is never
            // reached.
            int indx = App.GameRandom.Next(0,4);
            switch (indx) {
                case 0:
                    Show(true, false, false, false);
                    break;
                case 1:
                    Show(false, true, false, false);
                    break;
                case 2:
                    Show(false, false, true, false);
                    break;
                case 3:
                    Show(false, false, false, true);
                    break;
                default:
                    break;
            }
        }

        #endregion private event

        #region private method

        private void Show(bool a, bool b, bool c, bool d) {
            r0w0.Visibility = a ? Visibility.Visible : Visibility.Collapsed;
            r1w0.Visibility = b ? Visibility.Visible : Visibility.Collapsed;
            r0w1.Visibility = c ? Visibility.Visible : Visibility.Collapsed;
            r1w1.Visibility = d ? Visibility.Visible : Visibility.Collapsed;
        }

        #endregion private method
    }
}
