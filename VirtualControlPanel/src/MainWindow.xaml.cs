/*
 * Shows the jog panel and keeps it in step with static option fields that it shares with the
 * Options window. The constructor loads the saved options, applies the saved geometry if that is
 * enabled, and starts a 15 ms timer. On each tick the timer copies the topmost and opacity
 * settings from the statics onto the window, copies the window's live position and size back into
 * the statics, and shows those values in the Options window while it is open.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace VirtualControlPanel
{
    /// <summary>
    /// The jog panel, the Virtual Control Panel's main window. Its keys are not part of this code.
    /// </summary>
    public partial class MainWindow : Window
    {
        DispatcherTimer updateTimer;
        /// <summary>
        /// Only OptionsButton_Click assigns this, and ApplyOptions uses it only while
        /// optionsWindowOpen is true.
        /// </summary>
        Options optionsWindow;

        // The jog panel options, set by the Options window
        public static bool keepMainWindowOnTop = false;
        public static bool AutoReturnFocus = false;
        public static bool AutoSizeAndPosition = false;
        public static bool enableOpacityChange = false;
        public static double opacityValue = 100; // Percentage
        public static bool enableSizingAndPositioning = false;
        /// <summary>
        /// After the first timer tick, these four fields hold the window's live geometry rather
        /// than the values loaded at startup.
        /// </summary>
        public static double distanceFromTop = 0;
        public static double distanceFromLeft = 0;
        public static double jpWidth = 0;
        public static double jpHeight = 0;
        public static string processName; // cncm or cnct

        public static bool optionsWindowOpen = false;
        public static bool optionsWindowsHasBeenClosed = false;

        // Read by the jog panel's keys
        public static bool repaint = false;
        public static bool selectKeyForEdit = false;
        public static Viewbox thisViewbox;

        public MainWindow()
        {
            InitializeComponent();

            // The saved options, loaded through an Options window that is not shown
            new Options().GetJogPanelOptionsFile();
            // Both sizes must be positive, so saved options with a zero width or height leave the
            // window's default layout in place.
            if (enableSizingAndPositioning && jpWidth > 0 && jpHeight > 0)
            {
                this.Top = distanceFromTop;
                this.Left = distanceFromLeft;
                this.Width = jpWidth;
                this.Height = jpHeight;
            }

            StartUpdateTimer();
        }

        private void StartUpdateTimer()
        {
            // Instantiate
            this.updateTimer = new DispatcherTimer();
            this.updateTimer.Interval = TimeSpan.FromMilliseconds(15);
            this.updateTimer.Tick += new EventHandler(ApplyOptions);
            this.updateTimer.Start();
        }

        private void ApplyOptions(object sender, EventArgs e)
        {
            this.Topmost = keepMainWindowOnTop;
            // opacityValue is a percentage, so 40 gives an Opacity of 0.4. With the option off,
            // the window is fully opaque.
            this.Opacity = enableOpacityChange ? opacityValue / 100 : 1;

            distanceFromTop = this.Top;
            distanceFromLeft = this.Left;
            jpWidth = this.ActualWidth;
            jpHeight = this.ActualHeight;

            if (optionsWindowOpen)
            {
                optionsWindow.currentDistanceFromTopValueTextblock.Text = distanceFromTop.ToString();
                optionsWindow.currentDistanceFromLeftValueTextblock.Text = distanceFromLeft.ToString();
                optionsWindow.currentWidthValueTextblock.Text = jpWidth.ToString();
                optionsWindow.currentHeightValueTextblock.Text = jpHeight.ToString();
                // IsChecked is a nullable bool, so only a ticked box calls
                // UpdateSizeAndPositionDefaults; an unset or indeterminate box does not. This
                // check runs on every tick.
                if (optionsWindow.AdjustSizeAndStartUpCheckbox.IsChecked == true)
                {
                    optionsWindow.UpdateSizeAndPositionDefaults();
                }
            }
        }

        private void OptionsButton_Click(object sender, RoutedEventArgs e)
        {
            if (!optionsWindowOpen)
            {
                // This flag is set before the new Options window is constructed. The hidden
                // instance built in the constructor was created without this step.
                Options.loadXamlFromFile = true;
                optionsWindow = new Options();
                optionsWindow.Show();
                optionsWindowOpen = true;
            }

            // This runs on every click, including when the Options window was already open.
            if (keepMainWindowOnTop)
            {
                optionsWindow.OptionsWindowOnTop();
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be held down, which this handler's event
            // guarantees, so the panel can be dragged by pressing on it.
            this.DragMove();
        }
    }
}
