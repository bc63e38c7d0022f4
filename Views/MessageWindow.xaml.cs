/*
 * Builds and shows a message box window with up to four buttons, an icon, an optional link, footer
 * and "remember" checkbox, and reports the user's choice. Show and ShowDialog run on the
 * application's dispatcher thread, marshalling there synchronously when called from elsewhere.
 * Each one creates a MessageWindow, whose constructor closes other MessageWindows showing the same
 * title or text and then configures the controls in SetupWindow. Every way of closing goes through
 * the Result setter or the Closing handler, and the awaitingAnswer flag makes sure a button or
 * link click reaches the callback only from its click handler, not again from Closing. The static
 * helpers at the end are thin wrappers around single member accesses.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    /// <summary>
    /// Interaction logic for MessageWindow.xaml
    /// </summary>
    public partial class MessageWindow : SizeRestoringWindow
    {
        #region Fields
        /// <summary>
        /// Invoked with the chosen result and the remember checkbox state; starts null, so a window
        /// without a callback reports nothing.
        /// </summary>
        private MessageCallback callback = null;
        /// <summary>
        /// Stays true until a button or the link is clicked; while true, closing the window by
        /// other means (title bar, duplicate closing) makes the Closing handler invoke the callback
        /// instead.
        /// </summary>
        private bool awaitingAnswer = true;
        /// <summary>
        /// Keeps the default MessageResult value until a button or the link assigns one, so a
        /// window closed any other way reports that default.
        /// </summary>
        private MessageResult result;
        #endregion

        /// <summary>
        /// Lets ShowDialog wrap creating the window and reading its result in one lambda that
        /// returns a value.
        /// </summary>
        private delegate MessageResult ResultDelegate();

        #region Properties
        private MessageResult Result
        {
            get { return this.result; }
            // Setting a result closes the window at once, which raises Closing synchronously;
            // handlers must therefore clear awaitingAnswer before assigning here, or Closing would
            // invoke the callback a second time.
            set { this.result = value; this.Close(); }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Creates the message window
        /// </summary>
        /// <param name="text">the message to be displayed</param>
        /// <param name="title">the title of the window</param>
        /// <param name="buttons">the buttons to be shown</param>
        /// <param name="image">the icon to be shown</param>
        /// <param name="defaultResult">the button that gets the focus</param>
        private MessageWindow(
            String text,
            String title = null,
            MessageBoxButton? buttons = null,
            MessageBoxImage? image = null,
            MessageBoxResult? defaultResult = null,
            MessageCallback callback = null,
            String link = null,
            String footer = null,
            bool showRemember = false)
            : base(SizeToContent.Height, false, false)
        {
            AppActions.LogUiEvent(TrackerData.DecodeString4(1906302420), null);
            // Runs before SetupWindow, so this window's own controls are not yet loaded; the loop
            // skips this window, so they are never read.
            CloseDuplicates(text, title);
            SetupWindow(text, title, image, buttons, defaultResult, callback, link, footer, showRemember);
        }

        public static void Show(
            Window owner,
            String text,
            String title,
            MessageBoxImage image = MessageBoxImage.Information,
            MessageBoxButton? buttons = null,
            MessageBoxResult? defaultResult = null,
            MessageCallback callback = null,
            String link = null,
            String footer = null,
            bool showRemember = false)
        {
            // The window is created inside the action so that construction, and with it
            // CloseDuplicates, happens on the dispatcher thread.
            Action showAction = () => NullableBoolToVisibilityConverter.ShowWindow(new MessageWindow(text, title, buttons, image, defaultResult, callback, link, footer, showRemember), owner, 892, 838);

            // Direct call on the UI thread; otherwise Invoke blocks the caller until the action
            // has run at Send priority.
            if (Application.Current.Dispatcher.CheckAccess())
            {
                showAction();
            }
            else
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Skips showing if the application has shut down before the marshalled call
                    // runs.
                    if (Application.Current != null)
                    {
                        showAction();
                    }
                }), DispatcherPriority.Send);
            }
        }

        public static MessageResult ShowDialog(
            Window owner,
            String text,
            String title,
            MessageBoxImage image = MessageBoxImage.Information,
            MessageBoxButton? buttons = null,
            MessageBoxResult? defaultResult = null,
            MessageCallback callback = null,
            String link = null,
            String footer = null,
            bool showRemember = false)
        {
            // Stays Unknown when the application is gone before the marshalled call runs.
            MessageResult dialogResult = MessageResult.Unknown;

            ResultDelegate showModal = () =>
            {
                MessageWindow window = new MessageWindow(text, title, buttons, image, defaultResult, callback, link, footer, showRemember);
                // The result is read only after ShowModal returns.
                window.ShowModal(owner);
                return window.Result;
            };

            if (Application.Current.Dispatcher.CheckAccess())
            {
                dialogResult = showModal();
            }
            else
            {
                // Invoke is synchronous, so the captured dialogResult is assigned before the
                // return below.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    if (Application.Current != null)
                    {
                        dialogResult = showModal();
                    }
                }), DispatcherPriority.Send);
            }
            return dialogResult;
        }
        #endregion

        #region Private Functions
        private void SetupWindow(
            String text,
            String title,
            MessageBoxImage? image,
            MessageBoxButton? buttons,
            MessageBoxResult? defaultResult,
            MessageCallback callback,
            String link,
            String footer,
            bool showRemember)
        {
            // Must come first: the named controls used below are only created by
            // InitializeComponent.
            InitializeComponent();

            // Fixed mapping: FirstButton is OK, SecondButton Yes, ThirdButton No, FourthButton
            // Cancel.
            this.FirstButton.Click += new RoutedEventHandler(OkButton_Click);
            this.SecondButton.Click += new RoutedEventHandler(YesButton_Click);
            this.ThirdButton.Click += new RoutedEventHandler(NoButton_Click);
            this.FourthButton.Click += new RoutedEventHandler(CancelButton_Click);
            this.Closing += new System.ComponentModel.CancelEventHandler(MessageWindow_Closing);

            this.MessageText.Text = text;
            // A null title is replaced by a built-in default, so callers may pass null.
            this.Title = (title == null) ? TrackerData.DecryptString3(1354512414) : title;

            // Each branch sets two images: a drawing icon shown inside the message area and a
            // bitmap frame used as the window's own icon; a null image or an unlisted value such
            // as None takes the default branch.
            System.Drawing.Icon icon;
            switch (image)
            {
                case (MessageBoxImage.Error):
                    icon = FileData.GetErrorIcon(472, 470);
                    this.Icon = AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString5(30271974), UriKind.Relative), true);
                    break;
                case (MessageBoxImage.Warning):
                    icon = SearchSiteExtensions.GetWarningIcon(589, 628);
                    this.Icon = AppActions.LoadBitmapFrame(new Uri(TrackerData.DecryptString3(1354512563), UriKind.Relative), true);
                    break;
                case (MessageBoxImage.Information):
                    icon = UpdateProgress.GetInfoIcon(545, 537);
                    this.Icon = AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString4(1906302419), UriKind.Relative), true);
                    break;
                case (MessageBoxImage.Question):
                    icon = RoverPanel2.GetDefaultIcon(881, 857);
                    this.Icon = AppActions.LoadBitmapFrame(new Uri(TrackerData.DecodeString6(2142989832), UriKind.Relative), true);
                    break;
                default:
                    icon = ShuttingDown.ConvertFrameToIcon(AppActions.LoadBitmapFrame(new Uri(TrackerData.DecryptString(747579892), UriKind.Relative), true), 731, 679);
                    this.Icon = AppActions.LoadBitmapFrame(new Uri(TrackerData.DecryptString2(1140769393), UriKind.Relative), true);
                    break;
            }

            // Converts the GDI+ icon into a WPF BitmapSource through a GDI HBITMAP so the Image
            // control can display it.
            System.Drawing.Bitmap bitmap = icon.ToBitmap();
            this.iconImage.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(bitmap.GetHbitmap(), IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            // With no buttons argument, OK gets focus and becomes the default; MessageBoxButton.OK
            // lands in the default case of the switch below and changes nothing, so this is the
            // only place FirstButton is made default.
            if (buttons == null)
            {
                this.FirstButton.Focus();
                this.FirstButton.IsDefault = true;
            }

            // Each case shows only the buttons it needs and relies on the XAML for the initial
            // visibility of the rest; the defaultResult picks the focused default button.
            switch (buttons)
            {
                case (MessageBoxButton.OKCancel):
                    this.FourthButton.Visibility = Visibility.Visible;

                    // Cancel as default makes FourthButton the default but sets no cancel button;
                    // any other value, including null, focuses OK and lets Escape trigger Cancel.
                    switch (defaultResult)
                    {
                        case (MessageBoxResult.Cancel):
                            this.FourthButton.Focus();
                            this.FourthButton.IsDefault = true;
                            break;
                        default:
                            this.FirstButton.Focus();
                            this.FirstButton.IsDefault = true;
                            this.FourthButton.IsCancel = true;
                            break;
                    }
                    break;
                case (MessageBoxButton.YesNo):
                    this.FirstButton.Visibility = Visibility.Collapsed;
                    this.SecondButton.Visibility = Visibility.Visible;
                    this.ThirdButton.Visibility = Visibility.Visible;

                    // For example, YesNo with defaultResult No focuses ThirdButton and leaves no
                    // IsCancel button, so Escape does nothing; any other value makes Yes the
                    // default and No the Escape button.
                    switch (defaultResult)
                    {
                        case (MessageBoxResult.No):
                            this.ThirdButton.Focus();
                            this.ThirdButton.IsDefault = true;
                            break;
                        default:
                            this.SecondButton.Focus();
                            this.SecondButton.IsDefault = true;
                            this.ThirdButton.IsCancel = true;
                            break;
                    }
                    break;
                case (MessageBoxButton.YesNoCancel):
                    this.FirstButton.Visibility = Visibility.Collapsed;
                    this.SecondButton.Visibility = Visibility.Visible;
                    this.ThirdButton.Visibility = Visibility.Visible;
                    this.FourthButton.Visibility = Visibility.Visible;

                    // No and Cancel each become the default without an Escape button; the default
                    // branch picks Yes and maps Escape to Cancel, not No.
                    switch (defaultResult)
                    {
                        case (MessageBoxResult.No):
                            this.ThirdButton.Focus();
                            this.ThirdButton.IsDefault = true;
                            break;
                        case (MessageBoxResult.Cancel):
                            this.FourthButton.Focus();
                            this.FourthButton.IsDefault = true;
                            break;
                        default:
                            this.SecondButton.Focus();
                            this.SecondButton.IsDefault = true;
                            this.FourthButton.IsCancel = true;
                            break;
                    }
                    break;
                default:
                    break;
            }

            if (callback != null)
            {
                // Combines the given delegate into the field with +=; since the field starts null,
                // the first assignment simply stores it.
                if (this.callback == null)
                {
                    this.callback = callback;
                }
                else
                {
                    this.callback += callback;
                }
            }

            // Link and footer rows stay hidden for null or empty strings; only a shown link gets
            // the click handler.
            if(!String.IsNullOrEmpty(link))
            {
                this.LinkText.Visibility = Visibility.Visible;
                this.LinkText.Text = link;
                this.LinkText.MouseLeftButtonUp += new MouseButtonEventHandler(LinkText_Click);
            }

            if (!String.IsNullOrEmpty(footer))
            {
                this.DetailText.Visibility = Visibility.Visible;
                this.DetailText.Text = footer;
            }

            // RememberChoice's state is passed to the callback as IsChecked == true, so an
            // unchecked or indeterminate box counts as false.
            if (showRemember)
            {
                this.RememberChoice.Visibility = Visibility.Visible;
            }
        }
        private void CloseDuplicates(String text, String title)
        {
            // Without a running application or any open windows there is nothing to compare
            // against.
            if (Application.Current == null)
            {
                return;
            }
            if (Application.Current.Windows == null)
            {
                return;
            }
            if (Application.Current.Windows.Count <= 0)
            {
                return;
            }

            // Count is re-read every pass because closing a window removes it from the collection.
            for (Int32 index = 0; index < Application.Current.Windows.Count; index++)
            {
                Window window = Application.Current.Windows[index];

                if (Equals(window, this))
                {
                    continue;
                }

                MessageWindow other = window as MessageWindow;
                if (other == null)
                {
                    continue;
                }

                // A match on either the title or the text is enough; both must differ for a window
                // to survive.
                if (other.Title == title || other.MessageText.Text == text)
                {
                    window.Close();
                    // The closed window has left the collection, so the next window has shifted
                    // into this index; stepping back keeps it from being skipped.
                    index--;
                }
            }
        }
        private void MessageWindow_Closing(Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Returns early during shutdown, before logging and before any callback.
            if(Application.Current == null)
            {
                return;
            }
            AppActions.LogUiEvent(TrackerData.DecodeString3(361327593), null);

            // A click handler has already reported the result, so nothing is reported here.
            if (!this.awaitingAnswer)
            {
            }
            else if (this.callback == null)
            {
            }
            else
            {
                // Reached only when the window closes without a click, passing the current result,
                // which is still the field's default unless a handler assigned one.
                this.callback(this.Result, this.RememberChoice.IsChecked == true);
            }
        }

        //Link clicked
        private void LinkText_Click(Object sender, MouseButtonEventArgs e)
        {
            // Opens the link before closing the window; it then reports Link through the callback
            // after the window has closed.
            AppActions.OpenPageInBrowser(this.LinkText.Text);
            // Cleared before the Result assignment closes the window, so Closing does not report
            // as well.
            this.awaitingAnswer = false;
            this.Result = MessageResult.Link;

            if (this.callback == null)
            {
            }
            else
            {
                this.callback(this.Result, this.RememberChoice.IsChecked == true);
            }
        }

        //Ok Button
        private void OkButton_Click(Object sender, RoutedEventArgs e)
        {
            // Ignores clicks once the application has shut down.
            if (Application.Current == null)
            {
                return;
            }

            // Cleared before assigning Result, whose setter closes the window, so the Closing
            // handler skips its callback; the callback below then runs once.
            if (this.awaitingAnswer)
            {
                this.awaitingAnswer = false;
            }
            this.Result = MessageResult.Ok;
            if (this.callback == null)
            {
            }
            else
            {
                this.callback(this.Result, this.RememberChoice.IsChecked == true);
            }
        }

        // Cancel Button
        private void CancelButton_Click(Object sender, RoutedEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            if (this.awaitingAnswer)
            {
                this.awaitingAnswer = false;
            }

            // Closes with Cancel and then notifies the callback, in the same order as the OK
            // handler.
            this.Result = MessageResult.Cancel;
            if (this.callback == null)
            {
            }
            else
            {
                this.callback(this.Result, this.RememberChoice.IsChecked == true);
            }
        }
        //Yes button
        private void YesButton_Click(Object sender, RoutedEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }

            if (this.awaitingAnswer)
            {
                this.awaitingAnswer = false;
            }

            // Closes with Yes and then notifies the callback, with the checkbox state read after
            // the window has closed.
            this.Result = MessageResult.Yes;
            if (this.callback == null)
            {
            }
            else
            {
                this.callback(this.Result, this.RememberChoice.IsChecked == true);

            }
        }

        //No button
        private void NoButton_Click(Object sender, RoutedEventArgs e)
        {
            if (Application.Current == null)
            {
                return;
            }
            if (this.awaitingAnswer)
            {
                this.awaitingAnswer = false;
            }

            // Closes with No and then notifies the callback.
            this.Result = MessageResult.No;
            if (this.callback == null)
            {
            }
            else
            {
                this.callback(this.Result, this.RememberChoice.IsChecked == true);
            }
        }
        #endregion

        internal static void AddKeyDownHandler(global::System.Windows.UIElement element, global::System.Windows.Input.KeyEventHandler handler, int key1, int key2)
        {
            // Only subscribes the handler; key1 and key2 do not affect the result.
            element.KeyDown += handler;
        }

        internal static object GetDataContext(global::System.Windows.FrameworkElement element, int key1, int key2)
        {
            // Returns the element's DataContext unchanged.
            return element.DataContext;
        }

        internal static global::System.IO.Stream GetStream(global::System.Windows.Resources.StreamResourceInfo resourceInfo, int key1, int key2)
        {
            // Returns the resource stream; the caller takes it as is.
            return resourceInfo.Stream;
        }

        /// <summary>
        /// Two request fields share this helper: XOR 28 sets Bios, any other key pair (29 at the call
        /// site) Mobo.
        /// </summary>
        internal static void SetHardwareIds(global::TelraRix.Definition.GetAppVersionHistoryRequest request, string value, int key1, int key2)
        {
            // For example, key1 5 and key2 25 give 5 ^ 25 = 28, so the value goes to Bios.
            if ((key1 ^ key2) == 28) request.Bios = value; else request.Mobo = value;
        }

        internal static void SetValidateNames(global::Ookii.Dialogs.Wpf.VistaFileDialog dialog, bool value, int key1, int key2)
        {
            // Sets the dialog's ValidateNames flag; the key arguments are not read.
            dialog.ValidateNames = value;
        }

        internal static global::System.TimeSpan SubtractTimeSpan(global::System.TimeSpan first, global::System.TimeSpan second, int key1, int key2)
        {
            // TimeSpan subtraction throws OverflowException when the difference falls outside
            // TimeSpan's range.
            return first - second;
        }
    }
}
