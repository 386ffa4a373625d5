/*
 * Runs a single game of the flag game. A command is typed out in steps, and the player holds
 * touches on the left (red) or right (white) half of the screen to raise or lower each flag. After
 * the command is fully shown, AnswerTimer waits one answer interval and then checks the pose. A
 * right answer adds a point and either levels up or starts the next round once its storyboard
 * completes. A wrong answer ends the game, saves a beaten high score, and lets any touch go back.
 * UpdateTimer pumps the XNA FrameworkDispatcher every 0.3 s so the SoundEffect sounds can play.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;

namespace BlackWhiteFlag {
    public partial class Play : PhoneApplicationPage {
        private DispatcherTimer AnswerTimer;
        private DispatcherTimer TextTimer;
        private DispatcherTimer UpdateTimer;

        private bool isGameOver = false;
        private bool canGoBack = false;

        /// <summary>
        /// These defaults are replaced by the level data as soon as InitGame sets Level.
        /// </summary>
        private double AnswerSpeed = 1;
        private double TextSpeed = 0.5;
        private OptionData NowOption;
        private LevelData NowLevel;
        private int TextNumber;
        private int TextTempoIndex;

        private SoundEffect right;
        private SoundEffect wrong;
        private SoundEffect high;

        public Play() {
            InitializeComponent();
            AnswerTimer = new DispatcherTimer();
            AnswerTimer.Tick += AnswerTimer_Tick;
            TextTimer = new DispatcherTimer();
            TextTimer.Tick += TextTimer_Tick;
            UpdateTimer = new System.Windows.Threading.DispatcherTimer();
            UpdateTimer.Interval = TimeSpan.FromSeconds(0.3);
            UpdateTimer.Tick += UpdateTimer_Tick;
            RightStoryboard.Completed += RightStoryboard_Completed;
            WrongStoryboard.Completed += WrongStoryboard_Completed;
            LevelUpStoryboard.Completed += LevelUpStoryboard_Completed;
            HighScoreStoryboard.Completed += HighScoreStoryboard_Completed;
            right = SoundEffect.FromStream(TitleContainer.OpenStream("right.wav"));
            wrong = SoundEffect.FromStream(TitleContainer.OpenStream("wrong.wav"));
            high = SoundEffect.FromStream(TitleContainer.OpenStream("high.wav"));
        }

        private void UpdateTimer_Tick(object sender, EventArgs e) {
            Microsoft.Xna.Framework.FrameworkDispatcher.Update();
        }

        /// <summary>
        /// Starts at -1, so the first round may pick any index.
        /// </summary>
        private int previousOptionIndex = -1;

        #region private event

        private void Touch_FrameReported(object sender, TouchFrameEventArgs e) {
            // After the game ends, any touch frame detaches this handler first, so only one GoBack
            // is issued.
            if (canGoBack) {
                Touch.FrameReported -= Touch_FrameReported;
                NavigationService.GoBack();
                return;
            }
            if (isGameOver) {
                return;
            }
            bool isTapRed = false;
            TouchPointCollection tps = e.GetTouchPoints(this);
            if (tps.Count > 0) {
                System.Windows.Point position = tps[0].Position;
                // The screen is split at x = 400. Points left of it control red, the rest control
                // white.
                isTapRed = position.X < 400;
                TapAction(position, tps[0].Action);
            }
            if (tps.Count > 1) {
                System.Windows.Point position = tps[1].Position;
                // If both points are on the red side, the second is skipped. Two points on the
                // white side both reach TapAction, so the second point's position wins.
                if (position.X < 400 && isTapRed) {
                    return;
                }
                TapAction(position, tps[1].Action);
            }
        }

        private void TapAction(System.Windows.Point position, TouchAction touchAction) {
            if (position.X < 400) {
                // Lifting a finger only hides the highlight borders. The flag keeps its last
                // state, so the pose stays in place while the answer is checked.
                if (touchAction == TouchAction.Up) {
                    borderR0.Opacity = 0;
                    borderR1.Opacity = 0;
                } else if (position.Y < 240) {
                    borderR0.Opacity = 0;
                    borderR1.Opacity = 1;
                    RedState = FlagStateEnum.Up;
                } else {
                    borderR0.Opacity = 1;
                    borderR1.Opacity = 0;
                    RedState = FlagStateEnum.Down;
                }
            } else {
                if (touchAction == TouchAction.Up) {
                    borderW0.Opacity = 0;
                    borderW1.Opacity = 0;
                } else if (position.Y < 240) {
                    borderW0.Opacity = 0;
                    borderW1.Opacity = 1;
                    WhiteState = FlagStateEnum.Up;
                } else {
                    borderW0.Opacity = 1;
                    borderW1.Opacity = 0;
                    WhiteState = FlagStateEnum.Down;
                }
            }
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e) {
            InitGame();
            UpdateTimer.Start();
            Touch.FrameReported += Touch_FrameReported;
            base.OnNavigatedTo(e);
        }

        protected override void OnNavigatingFrom(System.Windows.Navigation.NavigatingCancelEventArgs e) {
            Touch.FrameReported -= Touch_FrameReported;
            AnswerTimer.Stop();
            TextTimer.Stop();
            UpdateTimer.Stop();
            base.OnNavigatingFrom(e);
        }

        private int _Level;
        private int Level {
            get {
                return _Level;
            }
            set {
                // Level is 1-based and LevelData is 0-based, so level 1 reads entry 0. The new
                // level's intervals are applied at once through SetLevelData.
                _Level = value;
                NowLevel = LevelData.GetData(_Level - 1);
                tbLevel.Text = _Level.ToString();
                SetLevelData();
            }
        }

        private int _Score;
        private int Score {
            get {
                return _Score;
            }
            set {
                _Score = value;
                tbScore.Text = _Score.ToString();
            }
        }

        private FlagStateEnum _RedState;
        private FlagStateEnum RedState {
            get {
                return _RedState;
            }
            set {
                _RedState = value;
                // Each flag change redraws the pose image from both stored states.
                Show(_RedState, _WhiteState);
            }
        }

        private FlagStateEnum _WhiteState;
        private FlagStateEnum WhiteState {
            get {
                return _WhiteState;
            }
            set {
                _WhiteState = value;
                Show(_RedState, _WhiteState);
            }
        }

        private void AnswerTimer_Tick(object sender, EventArgs e) {
            // Stopping the timer first makes the check run once per round. StartRound restarts
            // only TextTimer.
            AnswerTimer.Stop();
            CheckAnswer();
        }

        private void TextTimer_Tick(object sender, EventArgs e) {
            // The end check runs on the tick after the last chunk, so one extra text interval
            // passes before AnswerTimer starts.
            if (TextNumber >= NowOption.Text.Length) {
                TextTimer.Stop();
                AnswerTimer.Start();
                return;
            }
            // TextTempo gives how many more characters each tick reveals. For example, a
            // 5-character text with tempo {2, 3} shows 2 characters, then 5, and the third tick
            // starts AnswerTimer.
            TextNumber += NowOption.TextTempo[TextTempoIndex];
            tbRole.Text = NowOption.Text.Substring(0, TextNumber);
            TextTempoIndex++;
        }

        private void WrongStoryboard_Completed(object sender, EventArgs e) {
            WrongStoryboard.Stop();
            isGameOver = true;
            // App.HighScore holds the value MainPage loaded. It is not changed here; MainPage
            // re-reads the saved file when the player goes back.
            if (Score > App.HighScore) {
                high.Play();
                HighScoreStoryboard.Begin();
                SaveScore();
            } else {
                tbGoback.Visibility = Visibility.Visible;
                // On the high-score path, going back is only enabled when HighScoreStoryboard
                // completes.
                canGoBack = true;
            }
        }

        private void SaveScore() {
            using (System.IO.IsolatedStorage.IsolatedStorageFile file = System.IO.IsolatedStorage.IsolatedStorageFile.GetUserStoreForApplication()) {
                // FileMode.Create overwrites any earlier score, so the file holds only the latest
                // value.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(file.OpenFile("Score", System.IO.FileMode.Create))) {
                    sw.Write(Score);
                }
            }
        }

        private void RightStoryboard_Completed(object sender, EventArgs e) {
            RightStoryboard.Stop();
            // Levelling up waits for LevelUpStoryboard. Its completion handler raises Level and
            // starts the round.
            if (Score >= NowLevel.NextScore) {
                LevelUpStoryboard.Begin();
            } else {
                StartRound();
            }
        }

        private void LevelUpStoryboard_Completed(object sender, EventArgs e) {
            LevelUpStoryboard.Stop();
            Level++;
            StartRound();
        }

        private void HighScoreStoryboard_Completed(object sender, EventArgs e) {
            canGoBack = true;
            tbGoback.Visibility = Visibility.Visible;
        }

        #endregion private event

        #region private method

        private void InitGame() {
            // Setting the flag states also draws the starting pose. Level must be set before
            // StartRound so the timer intervals and option range come from level 1.
            RedState = FlagStateEnum.Down;
            WhiteState = FlagStateEnum.Down;
            Level = 1;
            StartRound();
        }

        private void SetLevelData() {
            TextSpeed = NowLevel.TextSpeed;
            AnswerSpeed = NowLevel.AnswerSpeed;
            AnswerTimer.Interval = TimeSpan.FromSeconds(AnswerSpeed);
            TextTimer.Interval = TimeSpan.FromSeconds(TextSpeed);
        }

        private void StartRound() {
            GetNewOption();
            TextTimer.Start();
        }

        private void CheckAnswer() {
            if (IsAnswerRight(NowOption.RightAnswer)) {
                Score++;
                right.Play();
                RightStoryboard.Begin();
            } else {
                wrong.Play();
                WrongStoryboard.Begin();
            }
        }

        private bool IsAnswerRight(RightFlagStateEnum rightAnswer) {
            int nowAnswer = 0;
            // Builds a mask of the current pose: one RightFlagStateEnum value per flag.
            if (RedState == FlagStateEnum.Up) {
                nowAnswer += (int)RightFlagStateEnum.RedUp;
            } else {
                nowAnswer += (int)RightFlagStateEnum.RedDown;
            }
            if (WhiteState == FlagStateEnum.Up) {
                nowAnswer += (int)RightFlagStateEnum.WhiteUp;
            } else {
                nowAnswer += (int)RightFlagStateEnum.WhiteDown;
            }
            // The answer is right when every bit set in rightAnswer is also set in the pose mask.
            // Bits it leaves out do not matter.
            if ((((int)rightAnswer) & nowAnswer) == (int)rightAnswer) {
                return true;
            }
            return false;
        }

        private void GetNewOption() {
            int nowIndex = -1;
            while (true) {
                // Picks from OptionIndexStart up to, but not including, OptionIndexEnd.
                nowIndex = App.GameRandom.Next(NowLevel.OptionIndexStart, NowLevel.OptionIndexEnd);
                // From level 4 on, a command that the current pose already satisfies is rejected,
                // so the player always has to move a flag.
                if (Level >= 4) {
                    RightFlagStateEnum rightAnswer = OptionData.GetData(nowIndex).RightAnswer;
                    if (IsAnswerRight(rightAnswer)) {
                        continue;
                    }
                }
                // The same option is never picked twice in a row.
                if (nowIndex != previousOptionIndex) {
                    break;
                }
            }
            previousOptionIndex = nowIndex;
            NowOption = OptionData.GetData(nowIndex);
            // Resetting the tempo counters makes TextTimer type the new command from its start.
            TextNumber = 0;
            TextTempoIndex = 0;
        }

        private void Show(FlagStateEnum red, FlagStateEnum white) {
            // Red becomes the high bit and white the low bit, giving 0 to 3. For example, red 1
            // and white 0 give 2, which shows r1w0. Cases 1 and 2 pass their flag in the c and b
            // slots because the bool overload takes its images in the order r0w0, r1w0, r0w1,
            // r1w1.
            int indx = (((int)red) << 1) + ((int)white);
            switch (indx) {
                case 0:
                    Show(true, false, false, false);
                    break;
                case 1:
                    Show(false, false, true, false);
                    break;
                case 2:
                    Show(false, true, false, false);
                    break;
                case 3:
                    Show(false, false, false, true);
                    break;
                default:
                    break;
            }
        }

        private void Show(bool a, bool b, bool c, bool d) {
            // Opacity is used instead of Visibility, so exactly one of the four images is visible
            // after each call.
            r0w0.Opacity = a ? 1 : 0;
            r1w0.Opacity = b ? 1 : 0;
            r0w1.Opacity = c ? 1 : 0;
            r1w1.Opacity = d ? 1 : 0;
        }

        #endregion private method
    }
}
