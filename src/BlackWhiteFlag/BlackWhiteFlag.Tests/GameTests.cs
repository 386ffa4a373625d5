/*
 * Drives the game end to end through the Emulator calls. Each test builds a fresh App and opens
 * MainPage through Start, then taps, advances the shared clock and matches the text dump that
 * Emulator.Screen returns, such as "MainPage [r0w1] [High score: ] [7]". Answer plays one round by
 * reading which option text is on show and tapping the left side (x 200) for the red flag or the
 * right side (x 600) for the white one, high at y 100 or low at y 300. StepUntil and Answer both
 * move the clock in 50 ms steps and give up after 200 of them, which is ten seconds. SaveHighScore
 * runs before Start, so the title page that Start opens sees the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone;
using Xunit;

// The tests share the stand-in's host state (clock, touch, Application.Current).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlackWhiteFlag.Tests {
    public class GameTests {
        [Fact]
        public void TitleShowsTheSavedHighScoreAndChangesPose() {
            SaveHighScore("7");
            Start();
            // The pose image is named r then 0 or 1 and w then 0 or 1, so any of the four poses
            // passes, while the score must be the saved text.
            Assert.Matches(@"^MainPage \[r[01]w[01]\] \[High score: \] \[7\]$", Emulator.Screen());
            HashSet<string> screens = new HashSet<string>();
            // Twenty one-second steps: a pose that never changed would leave a single distinct
            // screen in the set.
            for (int second = 0; second < 20; second++) {
                Emulator.Step(TimeSpan.FromSeconds(1));
                screens.Add(Emulator.Screen());
            }
            Assert.True(screens.Count > 1);

            // With no saved file the title shows no high score line at all, not even a zero.
            SaveHighScore(null);
            Start();
            Assert.DoesNotContain("High score", Emulator.Screen());
        }

        [Fact]
        public void RightAnswerScoresAndWrongAnswerEndsTheGame() {
            Start();
            // A tap in the middle of the page leaves the title, and the assert below expects the
            // Play page.
            Tap(400, 240);
            // Leaving the game and coming back to it restarts it, still answering touch.
            ((App)Application.Current).RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            ((App)Application.Current).RootFrame.GoBack();
            Emulator.Step(TimeSpan.FromSeconds(0.5));
            // A new game starts at score 0 and level 1, with one command text on show, which must
            // be one of the two characters the pattern lists.
            Assert.Matches(@"^Play .*\[[紅白]\] \[Score: \] \[0\] \[Level: \] \[1\]$", Emulator.Screen());
            // Holding a press high on the left shows the r1w0 pose and an outline named borderR1
            // while the finger is down; releasing it hides every element whose name holds
            // "border".
            Emulator.Report(TouchAction.Down, new Point(200, 100));
            Assert.Matches(@"\[r1w0\].*\[borderR1\]", Emulator.Screen());
            Emulator.Report(TouchAction.Up, new Point(200, 100));
            Assert.DoesNotContain("border", Emulator.Screen());

            // A right answer raises the score from 0 to 1 and shows rightFace. The wrong answer
            // after it keeps 1 and shows wrongFace, and the end prompt must then follow within ten
            // seconds.
            Assert.Matches(@"\[rightFace\].*\[Score: \] \[1\]", Answer(true));
            Assert.Matches(@"\[wrongFace\].*\[Score: \] \[1\]", Answer(false));
            StepUntil("[Tap to go back]");
        }

        [Fact]
        public void TenRightAnswersReachLevelTwo() {
            Start();
            Tap(400, 240);
            // Ten right answers from 0 give a score of 10. The level-up text must show on some
            // screen on the way to level 2, and the eleventh answer giving 11 shows that the score
            // carries over.
            for (int i = 0; i < 10; i++) {
                Answer(true);
            }
            Assert.Contains("[Level up!]", StepUntil("[Level: ] [2]"));
            Assert.Contains("[Score: ] [11]", Answer(true));
        }

        [Fact]
        public void NewHighScoreIsSavedAndShownOnTheTitle() {
            // With no saved score, a game that ends at 1 is a new high score, and tapping from the
            // end screen back to the title shows it there.
            SaveHighScore(null);
            Start();
            Tap(400, 240);
            Answer(true);
            Answer(false);
            Assert.Contains("[New high score!]", StepUntil("[Tap to go back]"));
            Tap(400, 240);
            Assert.Matches(@"^MainPage .*\[High score: \] \[1\]$", Emulator.Screen());

            // A second game that ends at 0 does not beat 1, so there is no new-high-score text and
            // the title still shows 1.
            Tap(400, 240);
            Answer(false);
            Assert.DoesNotContain("[New high score!]", StepUntil("[Tap to go back]"));
            Tap(400, 240);
            Assert.Matches(@"^MainPage .*\[High score: \] \[1\]$", Emulator.Screen());
        }

        private static void Start() {
            // Each new App runs Application's constructor, which clears the started timers and
            // touch handlers, so a game left from an earlier call stops ticking and stops hearing
            // taps.
            new App().RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        private static void Tap(double x, double y) {
            Emulator.Report(TouchAction.Down, new Point(x, y));
            Emulator.Report(TouchAction.Up, new Point(x, y));
        }

        // Plays a round: sets the flags as the command on show asks, or the other way, until the answer is judged.
        private static string Answer(bool right) {
            // The score text from before the round. The round counts as judged once this text
            // leaves the screen or wrongFace appears.
            string score = Regex.Match(Emulator.Screen(), @"\[Score: \] \[\d+\]").Value;
            for (int step = 0; step < 200; step++) {
                Emulator.Step(TimeSpan.FromMilliseconds(50));
                string screen = Emulator.Screen();
                if (screen.Contains("[wrongFace]") || !screen.Contains(score)) {
                    return screen;
                }
                // Every option whose text is on the screen gets answered, so one step may tap more
                // than once.
                for (int i = 0; i < OptionData.Count; i++) {
                    RightFlagStateEnum answer = OptionData.GetData(i).RightAnswer;
                    if (!screen.Contains("[" + OptionData.GetData(i).Text + "]")) {
                        continue;
                    }
                    // Only options that name a red direction get a red tap. With RedUp and right
                    // true, the tap is high at y 100; with RedUp and right false, or RedDown and
                    // right true, it is low at y 300.
                    if ((answer & (RightFlagStateEnum.RedUp | RightFlagStateEnum.RedDown)) != 0) {
                        Tap(200, answer.HasFlag(RightFlagStateEnum.RedUp) == right ? 100 : 300);
                    }
                    // The white flag works the same way on the right half of the page.
                    if ((answer & (RightFlagStateEnum.WhiteUp | RightFlagStateEnum.WhiteDown)) != 0) {
                        Tap(600, answer.HasFlag(RightFlagStateEnum.WhiteUp) == right ? 100 : 300);
                    }
                }
            }
            throw new Exception("The answer was never judged.");
        }

        // Steps the clock until the screen shows that text; returns each screen on the way.
        private static string StepUntil(string text) {
            // Every screen is kept, so the caller can check text that showed only briefly before
            // the awaited one.
            StringBuilder seen = new StringBuilder();
            for (int step = 0; step < 200; step++) {
                Emulator.Step(TimeSpan.FromMilliseconds(50));
                string screen = Emulator.Screen();
                seen.AppendLine(screen);
                if (screen.Contains(text)) {
                    return seen.ToString();
                }
            }
            throw new Exception("Never shown: " + text);
        }

        // Writes the "Score" file that the title reads, or deletes it.
        private static void SaveHighScore(string score) {
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication()) {
                if (score == null) {
                    file.DeleteFile("Score");
                    return;
                }
                // FileMode.Create replaces any earlier score.
                using (StreamWriter writer = new StreamWriter(file.OpenFile("Score", FileMode.Create))) {
                    writer.Write(score);
                }
            }
        }
    }
}
