using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TelraRix.Definition;

namespace TelraRix
{
    /// <summary>
    /// Interaction logic for TrayNotification.xaml
    /// </summary>
    public partial class TrayNotification : ContentControl
    {
        #region constructor

        public TrayNotification(string title, string message, string extra, ImageSource icon)
        {
            this.InitializeComponent();
            this.TitleBlock.Text = title;
            this.MessageBlock.Text = message;
            // ExtraBlock starts collapsed in XAML; it is shown only for non-empty extra text, so
            // null or empty leaves no blank line.
            if (!string.IsNullOrEmpty(extra))
            {
                this.ExtraBlock.Visibility = Visibility.Visible;
                this.ExtraBlock.Text = extra;
            }

            // With a null icon, IconImage keeps its XAML source and the Auto column may collapse
            // to zero width.
            if (icon != null)
            {
                this.IconImage.Source = icon;
            }
        }

        #endregion constructor
    }
}
