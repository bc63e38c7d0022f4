/*
 * Shows a subscription-choice window that, once loaded, asks Services for subscription options and
 * fills SubscriptionList with them on the UI dispatcher. If that request reports an error or
 * returns no options, it shows an error message and closes. Otherwise the first option is selected
 * and its Description and SubscriptionLength are rewritten. PayButton is enabled only while
 * IsStringEmpty reports neither PathBox nor AccountBox as empty. Clicking it calls Purchase and
 * then closes. The static helpers below each wrap one framework call.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;

namespace Views
{
	public partial class SubscriptionDialog : SizeRestoringWindow
	{
		public SubscriptionDialog()
			: base(SizeToContent.Height, false, false)
		{
			AppActions.LogUiEvent(TrackerData.DecodeString2(306486720), null);
			
			InitializeComponent();
			
			IntValueConverter.SetWindowIcon(this, AppActions.LoadDefaultImage(), 591, 635);
			
			// The request starts only in the Loaded handler, so the list and text boxes already
			// exist when results arrive.
			RoverData.AddLoadedHandler(this, new RoutedEventHandler((a, b) =>
			{
				AppActions.LogUiEvent(TrackerData.DecryptString2(1140769471), null);
				
				// The callback may run off the UI thread, so list updates are queued on the
				// dispatcher; they are skipped if Application.Current is gone.
				Services.GetSubscriptionOptions((o, e) =>
				{
					Application application = Application.Current;
					if (application == null)
						return;
					
					application.Dispatcher.BeginInvoke((Action)(() =>
					{
						Application current = Application.Current;
						if (current == null || current.MainWindow == null)
							return;
						
						// An error, a null list or an empty list are all handled as failure, and
						// the window closes without showing a list.
						if (e != null || o == null || o.Count < 1)
						{
							MessageWindow.ShowDialog(this, TrackerData.DecryptString(747579652), TrackerData.DecryptString4(481312093), MessageBoxImage.Error, null, null, null, null, null, false);
							
							Close();
							return;
						}
						
						SubscriptionList.ItemsSource = o;
						
						// The edits below act on the selected option: a fixed prefix plus Price
						// becomes its Description, and its length is reset to a zero TimeSpan.
						PortableSettingsProvider.SetSelectedIndex(SubscriptionList, 0, 398, 386);
						
						(RoverData.GetSelectedItem(SubscriptionList, 381, 261) as Subscription).Description = TrackerData.DecodeString2(306486735) + (SubscriptionList.SelectedItem as Subscription).Price;
						
						(SubscriptionList.SelectedItem as Subscription).SubscriptionLength = default(TimeSpan);
					}));
				});
			}), 549, 610);
			// Both boxes share one handler, so editing either box rechecks the button.
			MainWindow3.AddTextChangedHandler(PathBox, new TextChangedEventHandler(TextChangedBox), 816, 773);
			AccountBox.TextChanged += new TextChangedEventHandler(TextChangedBox);
		}
		/// <summary>
		/// With the account filled but the path empty, the button is disabled and the method
		/// returns early.
		/// </summary>
		private void TextChangedBox(object sender, TextChangedEventArgs e)
		{
			if (TelraRix.Properties.Resources.IsStringEmpty(PortableSettingsProvider.GetText(PathBox, 188, 162), 675, 671) || TelraRix.Properties.Resources.IsStringEmpty(PortableSettingsProvider.GetText(AccountBox, 398, 400), 381, 321))
			{
				PayButton.IsEnabled = false;
				return;
			}
			PayButton.IsEnabled = true;
		}
		/// <summary>
		/// Purchase runs before Close, so it reads the list and boxes while the window is still
		/// open.
		/// </summary>
		private void UrlButtonClick(object sender, RoutedEventArgs e)
		{
			this.Purchase();
			Close();
		}
		private void ST_Close(object sender, RoutedEventArgs e)
		{
			Close();
		}
		
		public void Purchase()
		{
			long subscriptionId = MainWindow2.GetSubscriptionId(RoverData.GetSelectedItem(SubscriptionList, 971, 947) as Subscription, 4, 61);
			// The texts from both boxes are trimmed before they are passed on with the selected
			// subscription's id.
			AppActions.BuildRecoveryUrl(PaymentSites.PayPal, false, false, subscriptionId, PortableSettingsProvider.GetText(PathBox, 181, 171).SafeTrim(), AccountBox.Text.SafeTrim());
		}
		
		/// <summary>
		/// With first 5 and second 18, 5 XOR 18 is 23, so the path is returned lowercased instead
		/// of as its directory.
		/// </summary>
		internal static string GetParentDirectory(string path, int first, int second)
		{
			if ((second ^ first) == 23)
				return path.SafeToLower();
			return Path.GetDirectoryName(path);
		}
		
		internal static double ConvertToDouble(int value, int first, int second)
		{
			return Convert.ToDouble(value);
		}
		
		/// <summary>
		/// With first 0 and second 58 the XOR is 58, which gives Black; any other pair gives Blue.
		/// </summary>
		internal static Color SelectStatusColor(int first, int second)
		{
			if ((second ^ first) == 58)
				return Colors.Black;
			return Colors.Blue;
		}
		
		internal static int GetCaretIndex(TextBox textBox, int first, int second)
		{
			return textBox.CaretIndex;
		}
		
		internal static void SetTag(FrameworkElement element, object tag, int first, int second)
		{
			element.Tag = tag;
		}
		
		internal static string GetRegexMessage(DefinitionPropertyInfo info, int first, int second)
		{
			return info.RegexMessage;
		}
		
		internal static IAsyncResult BeginSocketConnect(Socket socket, string host, int port, AsyncCallback callback, object state, int first, int second)
		{
			return socket.BeginConnect(host, port, callback, state);
		}
		
		internal static int GetStringLength(string text, int first, int second)
		{
			return text.Length;
		}
	}
}
