// Stand-in for the WPF NotifyIcon library (DalmeBex.WPF.TaskbarNotification): TaskbarIcon, a tray icon on
// WinForms' NotifyIcon whose tooltip and custom balloons are WPF elements shown in Popups.
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using WinForms = System.Windows.Forms;

namespace DalmeBex.WPF.TaskbarNotification
{
    public class TaskbarIcon : FrameworkElement, IDisposable
    {
        private readonly WinForms.NotifyIcon _notifyIcon = new WinForms.NotifyIcon();
        private readonly HwndSource _messageWindow = new HwndSource(new HwndSourceParameters("TaskbarIcon") { Width = 0, Height = 0, WindowStyle = 0 });
        private readonly Popup _toolTipPopup = new Popup { Placement = PlacementMode.Mouse, AllowsTransparency = true, StaysOpen = true };
        private readonly DispatcherTimer _toolTipTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(250) };
        private Popup _balloon;
        private DispatcherTimer _balloonTimer;
        private System.Drawing.Point _lastMouse;

        public TaskbarIcon()
        {
            _notifyIcon.MouseUp += (s, e) =>
            {
                _toolTipPopup.IsOpen = false;
                if (e.Button == WinForms.MouseButtons.Left) Raise(TrayLeftMouseUp);
                else if (e.Button == WinForms.MouseButtons.Right) { SetForegroundWindow(_messageWindow.Handle); Raise(TrayRightMouseUp); }
            };
            _notifyIcon.MouseDoubleClick += (s, e) => { if (e.Button == WinForms.MouseButtons.Left) Raise(TrayMouseDoubleClick); };
            _notifyIcon.BalloonTipClicked += (s, e) => Raise(TrayBalloonTipClicked);
            _notifyIcon.MouseMove += (s, e) => ShowToolTip();
            // The shell reports no "mouse left the icon": the tooltip closes once the cursor moves without the icon seeing it.
            _toolTipTimer.Tick += (s, e) =>
            {
                if (WinForms.Control.MousePosition == _lastMouse) return;
                _toolTipPopup.IsOpen = false;
                _toolTipTimer.Stop();
            };
            _notifyIcon.Visible = true;
        }

        public event RoutedEventHandler TrayLeftMouseUp;
        public event RoutedEventHandler TrayRightMouseUp;
        public event RoutedEventHandler TrayMouseDoubleClick;
        public event RoutedEventHandler TrayBalloonTipClicked;

        public System.Drawing.Icon Icon { get => _notifyIcon.Icon; set => _notifyIcon.Icon = value; }

        public UIElement TrayToolTip
        {
            get => _toolTipPopup.Child;
            set { _toolTipPopup.Child = value; if (value == null) _toolTipPopup.IsOpen = false; }
        }

        public void ShowCustomBalloon(UIElement balloon, PopupAnimation animation, int? timeout)
        {
            if (balloon == null) throw new ArgumentNullException(nameof(balloon));
            CloseBalloon();
            balloon.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            var area = SystemParameters.WorkArea;
            // The balloon is pinned to the bottom-right of the work area wherever the taskbar
            // sits, whereas the library places custom balloons at the tray's location.
            var popup = new Popup
            {
                Child = balloon, PopupAnimation = animation, AllowsTransparency = true, StaysOpen = true, Placement = PlacementMode.AbsolutePoint,
                HorizontalOffset = area.Right - balloon.DesiredSize.Width, VerticalOffset = area.Bottom - balloon.DesiredSize.Height,
            };
            balloon.MouseLeftButtonUp += OnBalloonClicked;
            _balloon = popup;
            popup.IsOpen = true;
            if (timeout.HasValue)
            {
                _balloonTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(Math.Max(0, timeout.Value)) };
                _balloonTimer.Tick += (s, e) => CloseBalloon();
                _balloonTimer.Start();
            }
        }

        private void OnBalloonClicked(object sender, MouseButtonEventArgs e)
        {
            CloseBalloon();
            Raise(TrayBalloonTipClicked);
        }

        private void CloseBalloon()
        {
            _balloonTimer?.Stop();
            _balloonTimer = null;
            if (_balloon == null) return;
            _balloon.IsOpen = false;
            if (_balloon.Child != null) _balloon.Child.MouseLeftButtonUp -= OnBalloonClicked;
            _balloon.Child = null;
            _balloon = null;
        }

        private void ShowToolTip()
        {
            _lastMouse = WinForms.Control.MousePosition;
            if (_toolTipPopup.Child == null || _toolTipPopup.IsOpen) return;
            _toolTipPopup.IsOpen = true;
            _toolTipTimer.Start();
        }

        /// <summary>
        /// The handlers are called directly and the event does not route through the element tree,
        /// unlike the library's routed tray events.
        /// </summary>
        private void Raise(RoutedEventHandler handler) => handler?.Invoke(this, new RoutedEventArgs());

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property == VisibilityProperty) _notifyIcon.Visible = (Visibility)e.NewValue == Visibility.Visible;
        }

        public void Dispose()
        {
            CloseBalloon();
            _toolTipTimer.Stop();
            _toolTipPopup.IsOpen = false;
            _notifyIcon.Visible = false;
            _notifyIcon.Dispose();
            _messageWindow.Dispose();
        }

        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
    }
}
