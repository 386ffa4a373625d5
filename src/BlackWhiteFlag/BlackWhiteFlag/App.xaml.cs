using System;
using System.Diagnostics;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;

namespace BlackWhiteFlag {

    public partial class App : Application {

        /// <summary>
        /// Seeded from the current millisecond, so only 1000 seeds (0 to 999) are possible. Both
        /// pages draw from this one shared generator.
        /// </summary>
        public static System.Random GameRandom = new System.Random(DateTime.Now.Millisecond);

        /// <summary>
        /// Filled from the "Score" file by MainPage.LoadScore each time the start page is shown. 0
        /// means no score has been saved.
        /// </summary>
        public static int HighScore;

        public PhoneApplicationFrame RootFrame { get; private set; }

        private bool phoneApplicationInitialized = false;

        public App() {
            // Subscribed before InitializeComponent so that exceptions thrown while the XAML loads
            // still reach the handler.
            UnhandledException += Application_UnhandledException;
            InitializeComponent();
            InitializePhoneApplication();

            // Debug sessions only: show the frame counter and keep the phone from locking while
            // idle at a breakpoint.
            if (Debugger.IsAttached) {
                Application.Current.Host.Settings.EnableFrameRateCounter = true;
                PhoneApplicationService.Current.UserIdleDetectionMode = IdleDetectionMode.Disabled;
            }
        }

        // Code to execute when the application is launching (eg, from Start)
        // This code will not execute when the application is reactivated
        private void Application_Launching(object sender, LaunchingEventArgs e) {
        }

        // Code to execute when the application is activated (brought to foreground)
        // This code will not execute when the application is first launched
        private void Application_Activated(object sender, ActivatedEventArgs e) {
        }

        // Code to execute when the application is deactivated (sent to background)
        // This code will not execute when the application is closing
        private void Application_Deactivated(object sender, DeactivatedEventArgs e) {
        }

        // Code to execute when the application is closing (eg, user hit Back)
        // This code will not execute when the application is deactivated
        private void Application_Closing(object sender, ClosingEventArgs e) {
        }

        // Code to execute if a navigation fails
        private void RootFrame_NavigationFailed(object sender, NavigationFailedEventArgs e) {
            if (System.Diagnostics.Debugger.IsAttached) {
                // A navigation has failed; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }

        // Code to execute on Unhandled Exceptions
        private void Application_UnhandledException(object sender, ApplicationUnhandledExceptionEventArgs e) {
            if (System.Diagnostics.Debugger.IsAttached) {
                // An unhandled exception has occurred; break into the debugger
                System.Diagnostics.Debugger.Break();
            }
        }
        private void InitializePhoneApplication() {
            // Guards against creating a second frame if this is ever called twice.
            if (phoneApplicationInitialized)
                return;
            RootFrame = new PhoneApplicationFrame();
            // RootVisual is assigned only after the first navigation finishes, so nothing renders
            // until a page is ready.
            RootFrame.Navigated += CompleteInitializePhoneApplication;

            // Handle navigation failures
            RootFrame.NavigationFailed += RootFrame_NavigationFailed;
            phoneApplicationInitialized = true;
        }

        // Do not add any additional code to this method
        private void CompleteInitializePhoneApplication(object sender, NavigationEventArgs e) {
            // Set the root visual to allow the application to render
            if (RootVisual != RootFrame)
                RootVisual = RootFrame;

            // Remove this handler since it is no longer needed
            RootFrame.Navigated -= CompleteInitializePhoneApplication;
        }
    }
}
