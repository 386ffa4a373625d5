// Stand-in for the phone: creates App and opens its start page, runs the clock with real time, turns each
// input line "X Y" into a tap at that point of the 800x480 page, and prints what the screen shows whenever it changes.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using BlackWhiteFlag;
using Microsoft.Phone;

namespace PhoneHost {
    public static class Program {
        private static readonly ConcurrentQueue<string> Lines = new ConcurrentQueue<string>();
        private static volatile bool inputEnded;
        private static string shown;

        public static void Main() {
            App app = new App();
            app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
            new Thread(ReadInput) { IsBackground = true }.Start();
            Stopwatch watch = Stopwatch.StartNew();
            TimeSpan last = TimeSpan.Zero;
            while (true) {
                bool ended = inputEnded;
                TimeSpan now = watch.Elapsed;
                Emulator.Step(now - last);
                last = now;
                string line;
                while (Lines.TryDequeue(out line)) {
                    string[] xy = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    double x, y;
                    if (xy.Length == 2 && double.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                        && double.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
                        // Down and Up come in the same step with no clock advance between them, so
                        // a tap is never held. The screen is printed between the two calls so that
                        // the pressed state shows.
                        Emulator.Report(TouchAction.Down, new Point(x, y));
                        Print();
                        Emulator.Report(TouchAction.Up, new Point(x, y));
                    }
                }
                Print();
                if (ended) {
                    return;
                }
                Thread.Sleep(20);
            }
        }

        private static void ReadInput() {
            while (Console.ReadLine() is string line) {
                Lines.Enqueue(line);
            }
            inputEnded = true;
        }

        private static void Print() {
            string screen = Emulator.Screen();
            if (screen != shown) {
                Console.WriteLine(shown = screen);
            }
        }
    }
}
