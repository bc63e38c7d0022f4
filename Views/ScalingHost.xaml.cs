/*
 * Scales the control's XAML content by the saved app size whenever a change reported through
 * RoverData carries a true value, and otherwise supplies static one-line wrappers that read or set
 * single members on WPF elements, windows, keyboard state, service and web requests, file info and
 * dialogs.
 */
using System.IO;
using System.Net;
using System.ServiceModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Properties;

namespace Views
{
	public partial class ScalingHost : UserControl
	{
		public ScalingHost()
		{
            this.InitializeComponent();

            // Registration comes after InitializeComponent, so Content already holds the XAML tree
            // before the handler can run.
            RoverData.Add(this, OnUpdateControlsEvent, 709, 642);

		}

        private void OnUpdateControlsEvent(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a true value rescales; false leaves whatever transform was applied earlier.
            if ((bool)RoverData.GetNewValue(ref e, 999, 971))
            {
                // Both axes share one factor, so an AppSize of 1.25 makes the content 125% as wide
                // and as tall. As a LayoutTransform, the parent measures the scaled size. Content
                // must be a FrameworkElement, or the cast yields null and the assignment throws.
                var CompliaceMachine = new ScaleTransform(Settings.Default.AppSize, Settings.Default.AppSize);

                (Content as FrameworkElement).LayoutTransform = CompliaceMachine;
            }
        }

        internal static void SetHorizontalAlignment(FrameworkElement element, HorizontalAlignment alignment, int check1, int check2)
        {
            element.HorizontalAlignment = alignment;
        }

        /// <summary>
        /// Holds the windows whose Owner is this window.
        /// </summary>
        internal static WindowCollection GetOwnedWindows(Window window, int check1, int check2)
        {
            return window.OwnedWindows;
        }

        internal static bool IsKeyPressed(Key key, int check1, int check2)
        {
            // Reads the keyboard state at the moment of the call, not a queued key event.
            return Keyboard.IsKeyDown(key);
        }

        internal static void SetMac(ConnectRequest request, string mac, int check1, int check2)
        {
            request.Mac = mac;
        }

        internal static string GetUsername(ConnectResponse response, int check1, int check2)
        {
            return response.Username;
        }

        internal static Visibility GetVisibility(UIElement element, int check1, int check2)
        {
            return element.Visibility;
        }

        internal static void AddGotFocusHandler(UIElement element, RoutedEventHandler handler, int check1, int check2)
        {
            element.GotFocus += handler;
        }

        internal static bool HasFocus(UIElement element, int check1, int check2)
        {
            // IsFocused means logical focus within a focus scope, which can differ from keyboard
            // focus.
            return element.IsFocused;
        }

        internal static void SetReaderQuotas(BasicHttpBinding binding, XmlDictionaryReaderQuotas quotas, int check1, int check2)
        {
            binding.ReaderQuotas = quotas;
        }

        internal static void SetReferer(HttpWebRequest request, string referer, int check1, int check2)
        {
            request.Referer = referer;
        }

        internal static FileAttributes GetAttributes(FileSystemInfo info, int check1, int check2)
        {
            return info.Attributes;
        }

        internal static void SetOverwritePrompt(VistaSaveFileDialog dialog, bool overwritePrompt, int check1, int check2)
        {
            dialog.OverwritePrompt = overwritePrompt;
        }

        internal static INameScope GetNameScopeOf(DependencyObject element, int check1, int check2)
        {
            // Returns null unless this element itself carries a name scope; a parent's scope is
            // not returned.
            return NameScope.GetNameScope(element);
        }

        internal static int GetLength(string text, int check1, int check2)
        {
            // A null text throws here rather than giving zero.
            return text.Length;
        }
	}
}
