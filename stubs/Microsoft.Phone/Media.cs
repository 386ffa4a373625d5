// Stand-in for Silverlight's storyboards, the dispatcher's timers and touch input on Windows Phone.
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Media.Animation {
    public class Timeline : DependencyObject {
        internal string TargetName;
        internal string TargetProperty;

        public TimeSpan Duration { get; set; }
    }

    public class DoubleAnimation : Timeline {
        public double From { get; set; }

        public double To { get; set; }
    }

    // Runs its animations on the dispatcher's clock, moving each value from From to To over its Duration.
    public class Storyboard : Timeline {
        /// <summary>
        /// This stub moves its animations in fixed 50 ms steps of the simulated clock, in a
        /// straight line from From to To, unlike Silverlight, which updates them each rendered
        /// frame.
        /// </summary>
        private readonly Threading.DispatcherTimer clock = new Threading.DispatcherTimer { Interval = TimeSpan.FromMilliseconds(50) };
        private TimeSpan elapsed;
        private object[] before;

        public List<DoubleAnimation> Children { get; } = new List<DoubleAnimation>();

        public event EventHandler Completed;

        public Storyboard() {
            clock.Tick += Clock_Tick;
        }

        public static void SetTargetName(Timeline element, string name) {
            element.TargetName = name;
        }

        public static void SetTargetProperty(Timeline element, string path) {
            element.TargetProperty = path;
        }

        public void Begin() {
            before = Children.Select(a => Get(a)).ToArray();
            elapsed = TimeSpan.Zero;
            Animate();
            clock.Start();
        }

        // Puts back the value that each target had before Begin.
        public void Stop() {
            clock.Stop();
            for (int i = 0; before != null && i < Children.Count; i++) {
                Set(Children[i], before[i]);
            }
            before = null;
        }

        private void Clock_Tick(object sender, EventArgs e) {
            elapsed += clock.Interval;
            Animate();
            if (elapsed >= Children.Max(a => a.Duration)) {
                clock.Stop();
                if (Completed != null) {
                    Completed(this, EventArgs.Empty);
                }
            }
        }

        private void Animate() {
            foreach (DoubleAnimation animation in Children) {
                Set(animation, animation.From + (animation.To - animation.From) * Math.Min(1, elapsed / animation.Duration));
            }
        }

        private object Get(Timeline animation) {
            object target = FindName(animation.TargetName);
            return target.GetType().GetProperty(animation.TargetProperty).GetValue(target);
        }

        private void Set(Timeline animation, object value) {
            object target = FindName(animation.TargetName);
            target.GetType().GetProperty(animation.TargetProperty).SetValue(target, value);
        }
    }
}

namespace System.Windows.Threading {
    public class DispatcherTimer {
        // The timers started on the one dispatcher, and its clock, which only the host advances.
        internal static readonly List<DispatcherTimer> Started = new List<DispatcherTimer>();
        internal static TimeSpan Now;
        private TimeSpan due;

        public TimeSpan Interval { get; set; }

        public event EventHandler Tick;

        public void Start() {
            if (!Started.Contains(this)) {
                due = Now + Interval;
                Started.Add(this);
            }
        }

        public void Stop() {
            Started.Remove(this);
        }

        // Raises each tick that falls due by then, in time order.
        internal static void Advance(TimeSpan by) {
            TimeSpan end = Now + by;
            DispatcherTimer next;
            while ((next = Started.Where(t => t.due <= end).OrderBy(t => t.due).FirstOrDefault()) != null) {
                Now = next.due;
                next.due += next.Interval;
                if (next.Tick != null) {
                    next.Tick(next, EventArgs.Empty);
                }
            }
            Now = end;
        }
    }
}

namespace System.Windows.Input {
    public static class Touch {
        internal static EventHandler<TouchFrameEventArgs> Handlers;

        public static event EventHandler<TouchFrameEventArgs> FrameReported { add { Handlers += value; } remove { Handlers -= value; } }
    }

    public class TouchFrameEventArgs : EventArgs {
        private readonly TouchPointCollection points;

        internal TouchFrameEventArgs(TouchPointCollection points) {
            this.points = points;
        }

        // The points come in page coordinates.
        public TouchPointCollection GetTouchPoints(UIElement relativeTo) {
            // The relativeTo argument is ignored in this stub, unlike Silverlight, which gives
            // each position relative to that element.
            return points;
        }
    }

    public class TouchPointCollection : List<TouchPoint> {
    }

    public class TouchPoint {
        public Point Position { get; internal set; }

        public TouchAction Action { get; internal set; }
    }

    public enum TouchAction {
        Down,
        Up,
    }
}
