// Stand-in for the phone itself: the calls through which the host program and the tests run the clock, touch the screen and read it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Microsoft.Phone {
    public static class Emulator {
        public static void Step(TimeSpan by) {
            DispatcherTimer.Advance(by);
        }

        // One touch frame: each point, in page coordinates, with that action.
        public static void Report(TouchAction action, params Point[] points) {
            TouchPointCollection touched = new TouchPointCollection();
            touched.AddRange(points.Select(p => new TouchPoint { Position = p, Action = action }));
            if (Touch.Handlers != null) {
                Touch.Handlers(null, new TouchFrameEventArgs(touched));
            }
        }

        // The class of the page on show, then each visible TextBlock's text and Image's or Border's name, in tree order.
        public static string Screen() {
            UIElement page = ((ContentControl)Application.Current.RootVisual).Content;
            List<string> shown = new List<string>();
            Collect(page, shown);
            return page.GetType().Name + " " + string.Join(" ", shown.Select(s => "[" + s + "]"));
        }

        private static void Collect(UIElement element, List<string> shown) {
            if (element == null || element.Visibility != Visibility.Visible || element.Opacity <= 0) {
                return;
            }
            TextBlock text = element as TextBlock;
            if (text != null && !string.IsNullOrEmpty(text.Text)) {
                shown.Add(text.Text);
            }
            if (element is Image || element is Border) {
                shown.Add(((FrameworkElement)element).Name);
            }
            Panel panel = element as Panel;
            if (panel != null) {
                panel.Children.ForEach(child => Collect(child, shown));
            }
            ContentControl content = element as ContentControl;
            if (content != null) {
                Collect(content.Content, shown);
            }
        }
    }
}
