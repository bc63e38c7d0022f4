 /*
  * Shows a popup message while the pointer is over the main content or over the popup itself, and
  * also holds static helpers that each pass their arguments straight to one framework or TelraRix
  * member. The mouse handlers only update two flags, onCP and onPop. The decision to open or close
  * is queued on the dispatcher and reads the flags as they stand when it runs, so an enter event
  * handled in between can keep the popup open. Properties raise PropertyChanged for bindings. A
  * Text change also announces MessageContent, because the default content is built from Text.
  */
 using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Input;

namespace TelraRix
{
    public partial class HoverBubble : ContentControl, INotifyPropertyChanged
    {
        /// <summary>
        /// onCP is true while the pointer is over the main content and onPop while it is over the
        /// popup; each enter handler sets its own flag and clears the other.
        /// </summary>
        private bool onCP = false;
        private bool onPop = false;
        /// <summary>
        /// Handlers are attached after InitializeComponent because cpMain and popMessage exist only
        /// once the XAML has been loaded.
        /// </summary>
        public HoverBubble()
        {
            this.InitializeComponent();
            this.cpMain.MouseEnter += new MouseEventHandler(this.cpMain_MouseEnter);
            this.cpMain.MouseLeave += new MouseEventHandler(this.cpMain_MouseLeave);
            this.popMessage.MouseEnter += new MouseEventHandler(this.popMessage_MouseEnter);
            this.popMessage.MouseLeave += new MouseEventHandler(this.popMessage_MouseLeave);
        }

        /// <summary>
        /// Image shown in the middle of the 'bubble'
        /// </summary>
        public UIElement Icon
        {
            get { return m_Icon; } 
            set 
            {
                if (m_Icon != value)
                {
                    m_Icon = value;
                    OnPropertyChanged("Icon");
                }
            }
        }
        /// <summary>
        /// Defaults to an empty Grid, so Icon is not null unless a caller assigns null.
        /// </summary>
        private UIElement m_Icon = new Grid();

        /// <summary>
        /// The message to be show when the user hovers over the 'bubble'
        /// </summary>
        public string Text
        {
            get { return m_Text; }
            set
            {
                if (m_Text != value)
                {
                    m_Text = value;
                    OnPropertyChanged("Text");
                    // MessageContent is raised too because, while no custom content is set, its
                    // getter builds a TextBlock from Text; bindings re-read it and get the new
                    // text.
                    OnPropertyChanged("MessageContent");
                }
            }
        }
        private string m_Text = "";

        /// <summary>
        /// A property to determine if the mouse is hovering over the component
        /// </summary>
        public bool HitTest
        {
            get { return m_HitTest; } 
            set 
            {
                if (m_HitTest != value)
                { 
                    m_HitTest = value;
                    OnPropertyChanged("HitTest");
                } 
                // This check sits outside the change test, so every assignment of true, even a
                // repeated one, puts the popup back at zero horizontal offset.
                if (m_HitTest == true)
                    popMessage.HorizontalOffset = 0d;
            } 
        }
        private bool m_HitTest = false;

        /// <summary>
        /// The popup opens only after the current mouse event is done, and only if no popup enter
        /// has cleared onCP in the meantime.
        /// </summary>
        private void  cpMain_MouseEnter(object sender, MouseEventArgs e)
        {
            onCP = true;
            onPop = false;
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new System.Action(
                    delegate()
                    {
                        // The application may have shut down or have no main window by the time
                        // the queued work runs; the popup is then left as it is.
                        if (Application.Current == null || Application.Current.MainWindow == null)
                            return;
                        if (onCP && !onPop)
                            if (!this.popMessage.IsOpen)
                                this.popMessage.IsOpen = true;
                    }), null);
        }

        private void popMessage_MouseEnter(object sender, MouseEventArgs e)
        {
            onPop = true;
            onCP = false;
        }

        private void popMessage_MouseLeave(object sender, MouseEventArgs e)
        {
            onPop = false;
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new System.Action(
                    delegate()
                    {
                        if (Application.Current == null || Application.Current.MainWindow == null)
                            return;
                        if (!onCP && !onPop)
                            if (this.popMessage.IsOpen)
                                this.popMessage.IsOpen = false;
                    }), null);
        }

        /// <summary>
        /// Example: moving from the icon onto the popup raises this leave, setting onCP false, and
        /// queues a check. If the popup's MouseEnter is handled first, it sets onPop true, the
        /// check sees onPop, and the popup stays open.
        /// </summary>
        private void cpMain_MouseLeave(object sender, MouseEventArgs e)
        {
            onCP = false;
            if (Application.Current != null)
                Application.Current.Dispatcher.BeginInvoke(new System.Action(
                    delegate()
                    {
                        if (Application.Current == null || Application.Current.MainWindow == null)
                            return;
                        if (!onCP && !onPop)
                            if (this.popMessage.IsOpen)
                                this.popMessage.IsOpen = false; //autoclose if mouseleave not Icon
                    }), null);
        }

        /// <summary>
        /// The content shown when the user hovers over the bubble.  If the MessageContent is not set, a TextBlock will be shown with <b>HoverBubble.Text</b> as it's contents
        /// </summary>
        public UIElement MessageContent
        {
            get
            {
                // A new TextBlock is built on every read while unset, so each read returns a
                // different element holding the current Text; setting null brings this default
                // back.
                if (m_MessageContent == null)
                {
                    TextBlock tb = new TextBlock();
                    tb.TextWrapping = TextWrapping.Wrap;
                    tb.Text = this.Text;
                    return tb;
                }
                else
                    return m_MessageContent;
            }
            set
            {
                if (m_MessageContent != value)
                {
                    m_MessageContent = value;
                    OnPropertyChanged("MessageContent");
                }
            }
        }
        private UIElement m_MessageContent = null;

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged = null;

        private void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // null test and the call can't cause a null reference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        internal static void AppendText(global::System.Text.StringBuilder builder, string text, int key1, int key2)
        {
            builder.Append(text);
        }

        /// <summary>
        /// WebRequest.Create picks the request class from the URL scheme, so only http and https
        /// URLs yield an HttpWebRequest that SetAutomaticDecompression can take after a cast.
        /// </summary>
        internal static global::System.Net.WebRequest CreateWebRequest(string url, int key1, int key2)
        {
            return global::System.Net.WebRequest.Create(url);
        }

        internal static bool GetAutomation(global::TelraRix.Definition.Subscription subscription, int key1, int key2)
        {
            return subscription.Automation;
        }

        internal static global::System.Configuration.SettingsProviderCollection GetProviders(global::System.Configuration.SettingsBase settings, int key1, int key2)
        {
            return settings.Providers;
        }

        internal static bool IsNegativeInfinity(double value, int key1, int key2)
        {
            return double.IsNegativeInfinity(value);
        }

        internal static global::System.Windows.Input.Key ReadKey(global::System.Windows.Input.KeyEventArgs e, int key1, int key2)
        {
            return e.Key;
        }

        /// <summary>
        /// Closing the returned stream also closes the response, so callers need not close both.
        /// </summary>
        internal static global::System.IO.Stream ReadResponseStream(global::System.Net.WebResponse response, int key1, int key2)
        {
            return response.GetResponseStream();
        }

        internal static void SetAutomaticDecompression(global::System.Net.HttpWebRequest request, global::System.Net.DecompressionMethods methods, int key1, int key2)
        {
            request.AutomaticDecompression = methods;
        }

        internal static void SetOsSerial(global::TelraRix.Definition.ConnectRequest request, string osSerial, int key1, int key2)
        {
            request.OsSerial = osSerial;
        }
    }
}
