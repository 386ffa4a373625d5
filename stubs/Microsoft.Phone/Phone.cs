// Stand-in for Microsoft.Phone's frame, pages and application service, Silverlight's navigation and XNA's audio on Windows Phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls {
    public class PhoneApplicationFrame : ContentControl {
        private readonly Stack<PhoneApplicationPage> back = new Stack<PhoneApplicationPage>();

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        // Opens the page of the class that the XAML at that uri names.
        public bool Navigate(Uri source) {
            Assembly app = Application.Current.GetType().Assembly;
            XElement xaml = Xaml.Read(app, source.OriginalString.TrimStart('/'));
            if (xaml == null) {
                if (NavigationFailed != null) {
                    NavigationFailed(this, new NavigationFailedEventArgs());
                }
                return false;
            }
            PhoneApplicationPage from = Content as PhoneApplicationPage;
            if (from != null) {
                from.OnNavigatingFrom(new NavigatingCancelEventArgs());
                back.Push(from);
            }
            Show((PhoneApplicationPage)Activator.CreateInstance(app.GetType((string)xaml.Attribute(Xaml.X + "Class"))));
            return true;
        }

        public void GoBack() {
            ((PhoneApplicationPage)Content).OnNavigatingFrom(new NavigatingCancelEventArgs());
            Show(back.Pop());
        }

        private void Show(PhoneApplicationPage page) {
            page.NavigationService = new NavigationService(this);
            Content = page;
            NavigationEventArgs e = new NavigationEventArgs();
            page.OnNavigatedTo(e);
            if (Navigated != null) {
                Navigated(this, e);
            }
        }
    }

    public class PhoneApplicationPage : ContentControl {
        public NavigationService NavigationService { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) {
        }

        protected internal virtual void OnNavigatingFrom(NavigatingCancelEventArgs e) {
        }
    }
}

namespace System.Windows.Navigation {
    public class NavigationService {
        private readonly Microsoft.Phone.Controls.PhoneApplicationFrame frame;

        internal NavigationService(Microsoft.Phone.Controls.PhoneApplicationFrame frame) {
            this.frame = frame;
        }

        public bool Navigate(Uri source) {
            return frame.Navigate(source);
        }

        public void GoBack() {
            frame.GoBack();
        }
    }

    /// <summary>
    /// These arguments carry no data in this stub, unlike Silverlight's, which give the page's Uri
    /// and content.
    /// </summary>
    public class NavigationEventArgs : EventArgs {
    }

    /// <summary>
    /// With no Cancel property a page cannot stop leaving in this stub, unlike Silverlight's
    /// NavigatingCancelEventArgs.
    /// </summary>
    public class NavigatingCancelEventArgs : EventArgs {
    }

    public class NavigationFailedEventArgs : EventArgs {
    }
}

namespace Microsoft.Phone.Shell {
    public class PhoneApplicationService {
        public static PhoneApplicationService Current { get; private set; }

        public IdleDetectionMode UserIdleDetectionMode { get; set; }

        public PhoneApplicationService() {
            Current = this;
        }
    }

    public enum IdleDetectionMode {
        Enabled,
        Disabled,
    }

    public class LaunchingEventArgs : EventArgs {
    }

    public class ActivatedEventArgs : EventArgs {
    }

    public class DeactivatedEventArgs : EventArgs {
    }

    public class ClosingEventArgs : EventArgs {
    }
}

namespace Microsoft.Xna.Framework {
    public static class FrameworkDispatcher {
        // Nothing to pump here.
        public static void Update() {
        }
    }

    public static class TitleContainer {
        // Opens the file in the app's folder.
        public static Stream OpenStream(string name) {
            return File.OpenRead(Path.Combine(Path.GetDirectoryName(Application.Current.GetType().Assembly.Location), name));
        }
    }
}

namespace Microsoft.Xna.Framework.Audio {
    public class SoundEffect {
        public static SoundEffect FromStream(Stream stream) {
            stream.CopyTo(Stream.Null);
            return new SoundEffect();
        }

        // There is no audio device here.
        public bool Play() {
            return true;
        }
    }
}
