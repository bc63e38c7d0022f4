/*
 * Drives a purchase dialog that offers paid subscriptions or web-based rewards in exchange for
 * re-enabling a feature. When the window loads, it requests payment options from the service and
 * fills two lists from the reply. A subscription click posts a pre-order and opens the returned
 * page in the browser. A reward click opens a separate browser window and checks each navigated
 * URL or loaded page body against the reward's regexes before posting a reward claim. Every
 * service callback is queued onto the application dispatcher before it touches controls. The
 * static helpers at the end read or set a single member, and most ignore their key arguments.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;

namespace Views
{
	public partial class PurchaseWindow : SizeRestoringWindow
	{
		/// <summary>
		/// Set once an error message has been shown in parseUrl. After that, later error-regex
		/// matches in this window stay silent and parsing falls through to MatchRegex.
		/// </summary>
		private bool alreadyRewarded = false;

		/// <summary>
		/// The payment-options request starts from the Loaded event, so the named controls exist
		/// before showPaymentOptions fills them. Title depends on the reason: DownloadLimit gives
		/// "Download Limit", the four listed reasons give "Ads Inhibited", and any other value
		/// gives "Ads Disabled".
		/// </summary>
		public PurchaseWindow(PurchaseReason reason) : base(SizeToContent.Height, false, false)
		{
			AppActions.LogUiEvent("DownloadDialog()", null);
			
			this.Loaded += new RoutedEventHandler(button1_Click);
			
			this.KeyUp += new KeyEventHandler(DownloadDialog_KeyUp);
			InitializeComponent();

			Icon = AppActions.LoadDefaultImage();
			
			if (reason == PurchaseReason.DownloadLimit)
				Title = "Download Limit";
			else if(reason == PurchaseReason.Automation ||
				   reason == PurchaseReason.Details ||
				   reason == PurchaseReason.DetailsLink ||
				   reason == PurchaseReason.RoversPerFile)
				Title = "Ads Inhibited";
			else Title = "Ads Disabled";
		}

		private void DownloadDialog_KeyUp(object sender, KeyEventArgs e)
		{
			// The null-conditional means a null event argument matches no case and is ignored.
			// Only Escape closes the dialog.
			switch (e?.Key)
			{
				case Key.Escape:
					Close();
					break;
			}
		}

		/// <summary>
		/// Runs as the Loaded handler. It sends the app's ContentLength value as MachineId together
		/// with version info, and getPOSuccess receives the reply.
		/// </summary>
		private void button1_Click(object s, RoutedEventArgs e)
		{
			AppActions.LogUiEvent("button1_Click", null);
			GetPaymentOptionsRequest req = new GetPaymentOptionsRequest();
			req.MachineId = ((TelraRixApp)Application.Current).ContentLength;
			req.TRVersion = AppActions.CreateVersionInfo(true);

			Services.SendMessage(ActionStrings.GetPaymentOptions, req.SerializeToString<GetPaymentOptionsRequest>(), getPOSuccess);
		}

		/// <summary>
		/// Shows a modal error and then closes the dialog. It is used both for a transport error
		/// and for a reply that has no subscriptions or no rewards.
		/// </summary>
		private void PurchaseFailed()
		{
			MessageWindow.ShowDialog(this, "Could not reach the purchase site at the moment.  Please try again later or download any torrent file to re-enable your ads.", "Purchase Failed", MessageBoxImage.Error, null, null, null, null, null, false);
			Close();
		}

		private void lblMonthly_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			grdMonthly.Visibility = Visibility.Visible;
		}

		private void lblYearly_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			grdYearly.Visibility = Visibility.Visible;
		}

		/// <summary>
		/// A single back action hides both the monthly and yearly panels, whichever one is open.
		/// </summary>
		private void lblMonthlyBack_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			grdMonthly.Visibility = Visibility.Collapsed;
			grdYearly.Visibility = Visibility.Collapsed;
		}

		private void lblReward_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			// The Reward comes from the clicked element's DataContext. The new window stores it in
			// Tag, and the browser stores the window in its own Tag, so the browser handlers can
			// walk browser → window → reward.
			var selItem = (Reward)((FrameworkElement)sender).DataContext;

			var winWeb = new Window();

			winWeb.Width = SystemParameters.WorkArea.Height < 1100 ? SystemParameters.WorkArea.Height : 1100;
			winWeb.Height = SystemParameters.WorkArea.Height < 800 ? SystemParameters.WorkArea.Height : 800;
			winWeb.Tag = selItem;

			WebBrowser browser = new WebBrowser();
			browser.Tag = winWeb;

			var scroll = new ScrollViewer()
			{
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto
			};
			scroll.Content = browser;

			winWeb.Title = "Reward";
			winWeb.Icon = selItem.Icon;
			winWeb.Content = scroll;
			winWeb.Show();

			// Handlers are attached before Navigate so that the first navigation to ShareUrl is
			// also seen.
			browser.Navigated += new NavigatedEventHandler(browser_Navigated);
			browser.LoadCompleted += new LoadCompletedEventHandler(browser_LoadCompleted);
			browser.Navigate(new Uri(selItem.ShareUrl, UriKind.Absolute));
		}

		/// <summary>
		/// Reads the page body's innerHTML through reflection on the browser's Document object. If
		/// the page is about:blank, it pulls the first data-imageurl attribute value out of the
		/// HTML, hides the reward window, and navigates there. Any other page with a non-empty body
		/// has its HTML passed to parseUrl.
		/// </summary>
		void browser_LoadCompleted(object sender, NavigationEventArgs e)
		{
			var browser = (WebBrowser)sender;
			var win = (Window)browser.Tag;

			string url = browser.Source.AbsoluteUri;
			string file = null;

			var dataProp = typeof(WebBrowser).GetProperty("Document");
			var domWindow = dataProp.GetValue(browser, null);

			if (domWindow != null)
			{
				var body = domWindow.GetType().GetProperty("body").GetValue(domWindow, null);
				if (body != null)
					file = (string)body.GetType().GetProperty("innerHTML").GetValue(body, null);
			}

			if (url == "about:blank")
			{
				var regex = new Regex("data-imageurl=\\\"(?<url>.*?)\\\"", RegexOptions.CultureInvariant);

				var m = regex.Match(file);
				if (m == null) return;
				if (!m.Success) return;

				string videoUrl = m.Groups[regex.GroupNumberFromName("url")].Value;

				win.Visibility = Visibility.Collapsed;

				browser.Navigate(new Uri(videoUrl, UriKind.Absolute));
				return;
			}

			if (!string.IsNullOrEmpty(file))
			{
				parseUrl(browser, file);
			}
		}

		/// <summary>
		/// Runs on every navigation and calls SetSilentMode first. If the URL contains "ads=0", the
		/// browser returns to the reward's ShareUrl. Otherwise the URL text itself is checked in
		/// parseUrl, so parseUrl receives URLs from here and HTML from browser_LoadCompleted.
		/// </summary>
		void browser_Navigated(object sender, NavigationEventArgs e)
		{
			var browser = (WebBrowser)sender;
			var win = (Window)browser.Tag;
			var selItem = (Reward)win.Tag;

			string url = browser.Source.AbsoluteUri;

			IntToStringConverter2.SetSilentMode(browser, true, 0, 0);

			if (url.Contains("ads=0"))
			{
				browser.Navigate(new Uri(selItem.ShareUrl, UriKind.Absolute));
			}
			else this.parseUrl(browser, url);
		}

		/// <summary>
		/// The url argument may be either a URL or page HTML. ErrorRegex, ErrorMessage and
		/// ErrorMessageTitle are indexed together, so entry i of each belongs to the same error. If
		/// any error was shown, the method stops and no claim is posted.
		/// </summary>
		private void parseUrl(WebBrowser browser, string url)
		{
			var win = (Window)browser.Tag;
			var selItem = (Reward)win.Tag;

			string pageUrl = browser.Source.AbsoluteUri;
			bool errorShown = false;

			if (selItem.ErrorRegex != null)
				for (int i = 0; i < selItem.ErrorRegex.Count; i++)
				{
					if (Regex.IsMatch(url, selItem.ErrorRegex[i], RegexOptions.CultureInvariant))
					{
						if (alreadyRewarded) continue;

						errorShown = true;
						MessageWindow.ShowDialog(win, selItem.ErrorMessage[i], selItem.ErrorMessageTitle[i], MessageBoxImage.Information, null, null, null, null, null, false);
					}
				}

			if (errorShown)
			{
				alreadyRewarded = true;
				return;
			}

			// Only the first match of MatchRegex is sent as PostInfo. When the regex matches
			// nothing and the page URL equals neither listed host, the method does nothing.
			var regex = new Regex(selItem.MatchRegex, RegexOptions.CultureInvariant);

			var matches = regex.Matches(url);

			if (matches != null && matches.Count > 0)
			{
				var request = new PostRewardRequest();
				request.MachineId = ((TelraRixApp)Application.Current).ContentLength;
				request.RewardId = selItem.RewardId;
				request.PostInfo = matches[0].Value;

				var content = request.SerializeToString<PostRewardRequest>();

				// The reply is queued onto the UI dispatcher. If Application.Current is gone, the
				// reply is dropped.
				Services.SendMessage(ActionStrings.PostReward, content, delegate(string qq, Exception ee)
					{
						if (Application.Current != null)
							Application.Current.Dispatcher.BeginInvoke(new Action(() => doRewardProcess(ee, qq, win)), DispatcherPriority.Normal, new object[0]);
					});
			}
			else if (pageUrl.ToLower() == "depositfiles.com" || pageUrl.ToLower() == "filepost.com")
			{
				MessageWindow.ShowDialog(this, "The specified website is not currently supported for this reward type.", "Reward Error", MessageBoxImage.Warning, null, null, null, null, null, false);
			}
		}

		/// <summary>
		/// A transport exception or a reply with Success false keeps both windows open so the user
		/// can try again. On success, the reward browser closes first, the confirmation is shown
		/// modally, then this dialog closes and Services.Connect is called.
		/// </summary>
		void doRewardProcess(Exception ee, string qq, Window win)
		{
			if (Application.Current == null) return;
			if (Application.Current.MainWindow == null) return;

			if (ee != null)
			{
				MessageWindow.ShowDialog(this, "Could not process reward at this time", "Try Again", MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}

			var responses = qq.DeserializeFromString<PostRewardResponse>();
			if (!responses.Success)
			{
				MessageWindow.ShowDialog(this, responses.FailureReason, "Server Reported Error", MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}

			win.Close();
			MessageWindow.ShowDialog(this, "Congratulations!", "Reward Granted", MessageBoxImage.Information, null, null, null, null, null, false);

			this.Close();
			Services.Connect(false, false, false, null);
		}

		void getPOSuccess(string response, Exception error)
		{
			// Runs as the SendMessage callback. A null error leads to showPaymentOptions being
			// queued on the dispatcher with the raw response text.
			if (Application.Current == null) return;

			if (error != null)
			{
				PurchaseFailed();
				return;
			}

			if (Application.Current != null)
				Application.Current.Dispatcher.BeginInvoke(new Action(() => showPaymentOptions(response)), new object[0]);
		}

		void showPaymentOptions(string responseText)
		{
			if (Application.Current == null) return;
			if (Application.Current.MainWindow == null) return;

			GetPaymentOptionsResponse response = responseText.DeserializeFromString<GetPaymentOptionsResponse>();

			var subscriptions = response.Subscriptions;
			var rewards = response.Rewards;

			// A reply lacking either list counts as a failure, even when the other list has
			// entries.
			if (subscriptions == null || subscriptions.Count < 1 || rewards == null || rewards.Count < 1)
			{
				PurchaseFailed();
				return;
			}

			// The label uses the cheapest plan. For example, prices 49.50 and 4.99 with
			// PeriodLength "Month" give "Subscribe from $4.99 per month", and a price of 5.00
			// prints as "5" under the "0.##" format.
			var cheaptoexpensive = subscriptions.OrderBy(a => a.Price).ToList();
			decimal price = cheaptoexpensive[0].Price;
			cbSelMonthly.Text = string.Concat("Subscribe from $", price.ToString("0.##"), " per ", cheaptoexpensive[0].PeriodLength.ToLower());

			// A zero NextFreeDownload leaves the title text empty. Any other value is formatted as
			// a duration.
			TitleText.Text = response.NextFreeDownload == default(TimeSpan)
				? string.Empty
				: TelraRix.Properties.Resources.FormatDuration(response.NextFreeDownload, 0, 0);
			ResultsPanel.Visibility = Visibility.Visible;

			SubscriptionList.ItemsSource = rewards;
			RewardList.ItemsSource = subscriptions;

			// The two borders open the monthly and yearly panels, and the close link is hidden
			// once options are shown.
			ShowFiltersBorder.MouseLeftButtonUp += lblMonthly_MouseLeftButtonUp;
			ShowFiltersBorder.Cursor = Cursors.Hand;

			HideFiltersBorder.MouseLeftButtonUp += lblYearly_MouseLeftButtonUp;
			HideFiltersBorder.Cursor = Cursors.Hand;
			CloseLink.Visibility = Visibility.Collapsed;
		}

		void Subscribe_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// The clicked element's DataContext supplies the Subscription. Only its PreOrderString
			// and the machine id go into the request.
			Subscription sp = (Subscription)((FrameworkElement)sender).DataContext;

			var PreOrderSubscriptionReq = new PostPreOrderSubscriptionRequest();
			PreOrderSubscriptionReq.MachineId = ((TelraRixApp)Application.Current).ContentLength;

			PreOrderSubscriptionReq.PreOrderString = sp.PreOrderString;

			var req = PreOrderSubscriptionReq.SerializeToString<PostPreOrderSubscriptionRequest>();

			Services.SendMessage(ActionStrings.PostPreOrderSubscription, req, success);
		}

		private void success(string qq, Exception ee)
		{
			if (Application.Current != null)
				Application.Current.Dispatcher.BeginInvoke(new Action(() => showSubscriptionResult(qq, ee)), new object[0]);
		}

		/// <summary>
		/// A transport error shows a connection warning and leaves the dialog open. A non-empty
		/// ErrorMessage is shown, and the dialog closes only if CloseWindow is set. Otherwise
		/// SubscribeUrl opens in the external browser and the dialog closes.
		/// </summary>
		private void showSubscriptionResult(string qq, Exception ee)
		{
			if (Application.Current == null) return;
			if (Application.Current.MainWindow == null) return;

			if (ee != null)
			{
				MessageWindow.ShowDialog(this, "There was a problem accessing your subscription page at this time.", "Internet Connection Required", MessageBoxImage.Warning, null, null, null, null, null, false);
				return;
			}

			var response = qq.DeserializeFromString<PostPreOrderSubscriptionResponse>();

			if (!string.IsNullOrEmpty(response.ErrorMessage))
			{
				MessageWindow.ShowDialog(this, response.ErrorMessage, "Subscription Error", MessageBoxImage.Error, null, null, null, null, null, false);

				if (response.CloseWindow) this.Close();
				return;
			}

			AppActions.OpenPageInBrowser(response.SubscribeUrl);
			Close();
		}


		/// <summary>
		/// Returns LatestBetaVersion regardless of the key arguments.
		/// </summary>
		internal static global::TelraRix.Definition.Version2 GetLatestBeta(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
		{
			return response.LatestBetaVersion;
		}

		internal static global::System.TimeSpan GetOffset(ref global::System.DateTimeOffset date, int key1, int key2)
		{
			return date.Offset;
		}

		internal static long GetSeriesId(global::TelraRix.Definition.DefinitionBase definition, int key1, int key2)
		{
			return definition.SeriesId;
		}

		internal static global::System.Net.WebExceptionStatus GetWebStatus(global::System.Net.WebException exception, int key1, int key2)
		{
			return exception.Status;
		}

		/// <summary>
		/// Delegates to SafeToDouble, which takes defaultValue as the fallback. The keys are
		/// ignored.
		/// </summary>
		internal static double ParseDouble(string text, double defaultValue, int key1, int key2)
		{
			return global::TelraRix.Extension.StringExtension.SafeToDouble(text, defaultValue);
		}

		/// <summary>
		/// Two response versions share this helper: XOR 56 reads TRVersion, any other key pair (57 at the
		/// call sites) LatestStableVersion.
		/// </summary>
		internal static global::TelraRix.Definition.Version2 SelectVersion(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
		{
			return (key1 ^ key2) == 56 ? response.TRVersion : response.LatestStableVersion;
		}

		/// <summary>
		/// Each setter assigns one request field and ignores its keys.
		/// </summary>
		internal static void SetProcessorId(global::TelraRix.Definition.GetAppVersionHistoryRequest request, string processorId, int key1, int key2)
		{
			request.ProcessorId = processorId;
		}

		internal static void SetMacAddress(global::TelraRix.Definition.GetDefinitionRequest request, string mac, int key1, int key2)
		{
			request.Mac = mac;
		}

		internal static void SetSearchSiteId(global::TelraRix.Definition.ConnectRequest request, long searchSiteId, int key1, int key2)
		{
			request.SearchSiteId = searchSiteId;
		}

		/// <summary>
		/// The choice depends on key1 XOR key2. For example, 64 and 6 give 70, which returns
		/// ForceShutdown, while any other pair returns ShowUserLogin.
		/// </summary>
		internal static bool ShouldShowLogin(global::TelraRix.Definition.ConnectResponse response, int key1, int key2)
		{
			return (key1 ^ key2) == 70 ? response.ForceShutdown : response.ShowUserLogin;
		}
	}
}
