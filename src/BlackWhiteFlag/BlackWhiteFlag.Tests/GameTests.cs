using System;
using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows;
using System.Windows.Input;
using Microsoft.Phone;
using Xunit;

// The tests share the stand-in's host state (clock, touch, Application.Current).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlackWhiteFlag.Tests
{
    public class GameTests
    {
        [Fact]
        public void TitleShowsTheSavedHighScoreAndChangesPose()
        {
            SaveHighScore("7");
            Start();
            Assert.Matches(@"^MainPage \[r[01]w[01]\] \[High score: \] \[7\]$", Emulator.Screen());
            HashSet<string> screens = new HashSet<string>();
            for (int i = 0; i < 20; i++)
            {
                Emulator.Step(TimeSpan.FromSeconds(1));
                screens.Add(Emulator.Screen());
            }
            Assert.True(screens.Count > 1);

            SaveHighScore(null);
            Start();
            Assert.DoesNotContain("High score", Emulator.Screen());
        }

        private static void Start()
        {
            new App().RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        }

        // Writes the "Score" file that the title reads, or deletes it.
        private static void SaveHighScore(string score)
        {
            using (IsolatedStorageFile file = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (score == null)
                {
                    file.DeleteFile("Score");
                    return;
                }
                using (StreamWriter writer = new StreamWriter(file.OpenFile("Score", FileMode.Create)))
                {
                    writer.Write(score);
                }
            }
        }
    }
}
