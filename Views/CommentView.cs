/*
 * Builds a comment card once the control has loaded. It reads a CommentData from the DataContext,
 * loads the avatar, colors the author and title text by the sign of the score and reputation, and
 * hides sections whose fields are empty. It then splits the comment into plain read-only text
 * boxes and clickable link boxes found by a regex. Clicking a link box opens it in the browser,
 * adding a prefix when the link lacks one. The DataContext must be a CommentData when Loaded
 * fires, since every `as` cast here is dereferenced directly.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using Ookii.Dialogs.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;

namespace Views
{
    /// <summary>
    /// Interaction logic for Comment.xaml
    /// </summary>
    public partial class CommentView : UserControl
    {
        public CommentView()
        {
            InitializeComponent();

            // The setup waits for Loaded, so it reads the DataContext the control has at that
            // point rather than in the constructor.
            Loaded += new RoutedEventHandler(UserControl_Loaded);
        }

        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler detaches itself first, so it runs once. If the control is loaded again,
            // contentPanel does not get a second set of text boxes.
            Loaded -= UserControl_Loaded;
            if (!string.IsNullOrEmpty((DataContext as CommentData).Avatar))
            {
                string href = (DataContext as CommentData).Avatar;
                // A bad avatar URI or bitmap is caught and sent out as a debug event that includes
                // the href. The image stays empty, but the rest of the card is still built.
                try
                {
                    BitmapImage Avatar = new BitmapImage(new Uri(AppActions.NormalizeLocation((DataContext as CommentData).Avatar), UriKind.Absolute));
                    avatarImage.Source = Avatar;
                    MainWindow2.SetMaxSize(avatarImage, 100d, 542, 553);
                    MainWindow2.SetMaxSize(avatarImage, 100d, 173, 149);
                    avatarImage.Margin = new Thickness(0, 10, 0, 10);
                }
                catch (Exception ex)
                {
                    AppActions.DispatchEvent(new Event(7001, TrackerData.DecodeString2(306486697), EventLevels.Debug, TrackerData.DecodeString3(361327449), null, null, ex, null, null, null, TrackerData.DecodeString4(1906302303) + href + TrackerData.DecryptString4(481312060)), true, false, true);
                }
            }

            // Score is nullable. Below zero and above zero pick different brushes, while null or
            // zero keeps the default foreground.
            if ((DataContext as CommentData).Score != null && (DataContext as CommentData).Score < 0)
                authorText.Foreground = IntToStringConverter.GetStatusBrush(618, 586);
            else if ((DataContext as CommentData).Score != null && (DataContext as CommentData).Score > 0)
                authorText.Foreground = Services.GetStatusBrush(704, 646);

            // Reputation is parsed again in each branch. A value of zero gives neither brush.
            if (!string.IsNullOrEmpty((DataContext as CommentData).Reputation) && MainWindow3.ParseInt32((DataContext as CommentData).Reputation, int.MinValue, 240, 212) < 0)
                titleText.Foreground = IntToStringConverter.GetStatusBrush(784, 816);
            else if (!string.IsNullOrEmpty((DataContext as CommentData).Reputation) && MainWindow3.ParseInt32((DataContext as CommentData).Reputation, int.MinValue, 989, 1017) > 0)
                titleText.Foreground = Services.GetStatusBrush(261, 323);

            // Each section is collapsed on its own field. Note that Location, not Score, decides
            // scoreGrid, and a null Score hides the whole footer.
            if (string.IsNullOrEmpty((DataContext as CommentData).Location))
                scoreGrid.Visibility = Visibility.Collapsed;
            if (string.IsNullOrEmpty((DataContext as CommentData).Reputation))
                reputationGrid.Visibility = Visibility.Collapsed;
            if (string.IsNullOrEmpty((DataContext as CommentData).Status))
                statusGrid.Visibility = Visibility.Collapsed;
            if ((DataContext as CommentData).Score == null)
                footerPanel.Visibility = Visibility.Collapsed;

            // With no comment text, commentBox is left as the XAML set it.
            if (string.IsNullOrEmpty((DataContext as CommentData).Comment))
                return;

            (DataContext as CommentData).Comment = DefinitionManager.TrimText(TrayNotification.CleanString((DataContext as CommentData).Comment, 325, 383), 55, 77);
            
            // Each pair's Key is the matched link text. Key is what gets searched for and cut out
            // of the remaining comment below.
            ObservableCollection<KeyValuePair<string, string>> Links = new ObservableCollection<KeyValuePair<string, string>>();
            Regex LinkTags = new Regex(TrackerData.DecodeString(1703544131), RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            MatchCollection matches = LinkTags.Matches((DataContext as CommentData).Comment);
            foreach (Match match in matches)
                Links.Add(new KeyValuePair<string, string>(match.Groups[LinkTags.GroupNumberFromName(TrackerData.DecodeString3(361327448))].Value, match.Groups[LinkTags.GroupNumberFromName(TrackerData.DecodeString5(30271869))].Value));

            string comment = (DataContext as CommentData).Comment;
            // When links exist, the single commentBox is swapped for a run of boxes. For "read X
            // and Y", the boxes are the text before X, X, the text between X and Y, Y, and then
            // any tail.
            if (Links.Count > 0)
            {
                contentPanel.Children.Remove(commentBox);
                foreach (KeyValuePair<string, string> link in Links)
                {
                    // Links are handled in match order. Each one is looked up by its first
                    // occurrence in the remaining text, and any text before it becomes its own
                    // plain box.
                    if (!comment.StartsWith(link.Key))
                    {
                        string plaintext = comment.Substring(0, comment.IndexOf(link.Key));
                        contentPanel.Children.Add(new TextBox() { Text = plaintext, TextWrapping = System.Windows.TextWrapping.Wrap, IsReadOnly = true, Background = System.Windows.Media.Brushes.Transparent, BorderThickness = new Thickness(0), HorizontalAlignment = System.Windows.HorizontalAlignment.Left });

                        // The text before the link is dropped, so the remaining comment now starts
                        // with the link.
                        comment = comment.Remove(0, comment.IndexOf(link.Key)).SafeClean();
                    }

                    TextBox linkTextBox = new TextBox() { Text = link.Key, TextWrapping = System.Windows.TextWrapping.Wrap, Foreground = System.Windows.Media.Brushes.Blue, Cursor = System.Windows.Input.Cursors.Hand, IsReadOnly = true };
                                        
                    linkTextBox.Background = System.Windows.Media.Brushes.Transparent;
                    linkTextBox.BorderThickness = new Thickness(0);
                    linkTextBox.HorizontalAlignment = HorizontalAlignment.Left;
                    linkTextBox.PreviewMouseLeftButtonUp += new System.Windows.Input.MouseButtonEventHandler(LinkTextBox_PreviewMouseLeftButtonUp);
                    
                    contentPanel.Children.Add(linkTextBox);

                    // This cuts exactly the link's length from the front, which relies on the
                    // comment starting with the link at this point.
                    comment = comment.Remove(0, link.Key.Length).SafeClean();
                }

                // If nothing follows the last link, no trailing box is added.
                if (string.IsNullOrEmpty(comment))
                    return;

                contentPanel.Children.Add(new TextBox() { Text = comment, TextWrapping = System.Windows.TextWrapping.Wrap, IsReadOnly = true, Background = System.Windows.Media.Brushes.Transparent, BorderThickness = new Thickness(0), HorizontalAlignment = System.Windows.HorizontalAlignment.Left });
            }
            else
            {
                // Without links, the original commentBox shows the cleaned and trimmed comment.
                commentBox.Text = (DataContext as CommentData).Comment;
            }
        }
                
        void LinkTextBox_PreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // A mouse-up that ends a text selection does not navigate, so link text can still be
            // selected and copied.
            if ((sender as TextBox).SelectedText.Length >= 1)
                return;

            string link = (sender as TextBox).Text;
            if (string.IsNullOrEmpty(link))
                return;

            // A fixed prefix is added only when the link neither has it already nor starts with a
            // second, lowercase-compared prefix.
            if (!SubscriptionDialog.GetParentDirectory(link, 1022, 1001).StartsWith(TrackerData.DecryptString(747579758)) && !link.SafeToLower().StartsWith(TrackerData.DecodeString3(361327451)))
                link = TrackerData.DecryptString(747579758) + link;

            AppActions.OpenLinkInBrowser(link);
        }

        /// <summary>
        /// This and the setters below each assign one value. Their two int parameters are not read.
        /// </summary>
        internal static void ResetSettings(global::System.Configuration.ApplicationSettingsBase settings, int key1, int key2)
        {
            settings.Reset();
        }

        internal static void SetBios(global::TelraRix.Definition.CheckForDefinitionUpdatesRequest request, string bios, int key1, int key2)
        {
            request.Bios = bios;
        }

        internal static void SetContent(global::System.Windows.Controls.ContentControl control, object content, int key1, int key2)
        {
            control.Content = content;
        }

        internal static void SetForeground(global::System.Windows.Controls.TextBlock textBlock, global::System.Windows.Media.Brush brush, int key1, int key2)
        {
            textBlock.Foreground = brush;
        }
    }
}
