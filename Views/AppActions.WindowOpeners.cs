/*
 * Decides when to show a purchase prompt, an extension window or a host-unreachable prompt, and
 * brings up single-instance windows. TryHandlePurchase checks the current application and its
 * subscription for a given reason, then hands off to DispatchPurchase, which runs the opener at
 * once on the dispatcher thread or queues it there. ShowWindowIfEligible checks subscription and
 * timing fields on the application before calling ShowExtensionWindow. The Show methods share one
 * pattern: scan the application's windows, activate the first one of the wanted type, or create
 * and show a new one. ShouldUseProxy turns the Proxy setting and the attempt number into a yes or
 * no.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;
using TelraRix.SVC;

namespace Views
{
	public static partial class AppActions
	{
		/// <summary>
		/// Returns true when a purchase window was dispatched and false when the caller may go on.
		/// Manual always dispatches; a first run or a Pro subscription never does; every other
		/// reason tests its own feature, and an unlisted reason returns false.
		/// </summary>
		public static bool TryHandlePurchase(PurchaseReason reason, Window owner)
		{
			if (reason == PurchaseReason.Manual)
			{
				DispatchPurchase(reason, owner);
				return true;
			}
			TelraRixApp app = (TelraRixApp)DoubleToStringConverter.GetCurrentApplication(859, 837);
			if (app.IsFirstRun)
			{
				return false;
			}
			var subscription = app.CurrentSubscription;
			if (subscription != null && RoverWindow.GetSubscriptionType(subscription, 777, 888) == SubscriptionTypes.Pro)
			{
				return false;
			}
			bool allowed;
			// Matches the enum's default value, which is checked against IsAdvancedSearch.
			if (reason == default(PurchaseReason))
			{
				allowed = subscription != null && MainWindow5.IsAdvancedSearch(subscription, 404, 427);
			}
			else if (reason == PurchaseReason.Automation)
			{
				allowed = subscription != null && HoverBubble.GetAutomation(subscription, 507, 428);
			}
			else if (reason == PurchaseReason.Details)
			{
				allowed = subscription != null && NullableBoolToIntConverter.IsDetailsEnabled(subscription, 531, 514);
			}
			else if (reason == PurchaseReason.DetailsLink)
			{
				allowed = subscription != null && NullableBoolToIntConverter.IsDetailsEnabled(subscription, 921, 907);
			}
			else if (reason == PurchaseReason.DownloadLimit)
			{
				// A limit of zero or less counts as unlimited. With DownloadLimit 10 and
				// DownloadsLeft 0 this is false, so the prompt is dispatched.
				allowed = subscription != null && (subscription.DownloadLimit <= 0 || subscription.DownloadsLeft >= 1);
			}
			else if (reason == PurchaseReason.RoversPerFile)
			{
				// With RoversPerFile 3, SelectedIndex 2 is allowed, but SelectedIndex 3 fails 3 <
				// 3 and triggers the prompt.
				allowed = subscription != null && (subscription.RoversPerFile <= 0 || app.SelectedIndex < subscription.RoversPerFile);
			}
			else
			{
				return false;
			}
			// An allowed feature needs no prompt, so nothing is shown.
			if (allowed)
			{
				return false;
			}
			DispatchPurchase(reason, owner);
			return true;
		}

		/// <summary>
		/// The opener keeps reason and owner for Run. If there is no current application, nothing
		/// is shown.
		/// </summary>
		public static void DispatchPurchase(PurchaseReason reason, Window owner)
		{
			PurchaseWindowOpener opener = new PurchaseWindowOpener();
			opener.reason = reason;
			opener.owner = owner;
			Action action = new Action(opener.Run);
			if (DoubleToStringConverter.GetCurrentApplication(109, 115) == null)
			{
				return;
			}
			if (UpdateProgress.IsOnDispatcherThread(IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(357, 379), 590, 601), 452, 477))
			{
				action();
				return;
			}
			// BeginInvoke queues the opener at Loaded priority, so this returns before the window
			// opens.
			System.Windows.Application.Current.Dispatcher.BeginInvoke(action, DispatcherPriority.Loaded, new object[0]);
		}

		/// <summary>
		/// A subscription with a type other than default goes on only if it is Free and has a
		/// positive download limit; a null subscription or default type goes straight to the timing
		/// checks.
		/// </summary>
		public static void ShowWindowIfEligible()
		{
			TelraRixApp app = (TelraRixApp)DoubleToStringConverter.GetCurrentApplication(842, 852);
			var subscription = app.CurrentSubscription;
			if (subscription != null && RoverWindow.GetSubscriptionType(subscription, 954, 971) != default(SubscriptionTypes))
			{
				if (RoverWindow.GetSubscriptionType(subscription, 911, 1022) != SubscriptionTypes.Free)
				{
					return;
				}
				if (RoverPanel2.GetDownloadLimit(subscription, 43, 113) <= 0)
				{
					return;
				}
			}
			// Stops when TimeSpansDiffer reports CheckInterval as not differing from a zero
			// TimeSpan.
			if (!TorrentData.TimeSpansDiffer(app.CheckInterval, default(TimeSpan), 450, 452))
			{
				return;
			}
			// An unset NextCheckTime passes. Otherwise more than CheckInterval must have passed
			// since it: with a one-hour interval and NextCheckTime thirty minutes ago, this
			// returns.
			if (app.NextCheckTime != default(DateTime) && !(DateTime.Now - app.NextCheckTime > app.CheckInterval))
			{
				return;
			}
			if (app.MaxConnections < app.RetryCount)
			{
				return;
			}
			ShowExtensionWindow();
		}

		/// <summary>
		/// The finally disposes the enumerator when it is disposable, as a foreach would. A new
		/// MainWindow3 is shown with a null owner.
		/// </summary>
		public static void ShowExtensionWindow()
		{
			bool found = false;
			IEnumerator windows = ElementAccessors.EnumerateWindows(ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(109, 115), 323, 326), 171, 231);
			try
			{
				while (windows.MoveNext())
				{
					Window window = (Window)windows.Current;
					if (window is MainWindow3)
					{
						found = true;
						HowOftenToVisibilityConverter.ActivateWindow(window, 405, 488);
						break;
					}
				}
			}
			finally
			{
				IDisposable disposable = windows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (!found)
			{
				WindowExtension.Show(new MainWindow3(), null);
			}
		}

		/// <summary>
		/// Returns false when there is no active proxy. The Proxy setting is compared with five
		/// decoded strings in turn.
		/// </summary>
		public static bool ShouldUseProxy(SearchSite site, int attempt)
		{
			if (GetActiveProxy() == null)
			{
				return false;
			}
			string mode = Settings.Default.Proxy;
			if (mode != null)
			{
				if (FilterItem.AreStringsEqual(mode, TrackerData.DecodeString3(361327499), 889, 820))
				{
					return true;
				}
				if (FilterItem.AreStringsEqual(mode, TrackerData.DecodeString(1703544319), 87, 26))
				{
					// Integer division picks the early attempts: with PassLimit 3, (3+1)/1 = 4 and
					// 4/2 = 2 pass, but 4/3 = 1 fails. An attempt of zero throws
					// DivideByZeroException here.
					return (Settings.Default.PassLimit + 1) / attempt >= 2;
				}
				if (FilterItem.AreStringsEqual(mode, TrackerData.DecryptString2(1140769318), 297, 356))
				{
					// The site flag chooses between the early-attempts rule and its opposite.
					if (IntValueConverter.GetSiteFlag(site, 961, 998))
					{
						return (Settings.Default.PassLimit + 1) / attempt >= 2;
					}
					return (Settings.Default.PassLimit + 1) / attempt < 2;
				}
				if (FilterItem.AreStringsEqual(mode, TrackerData.DecodeString5(30271937), 301, 352))
				{
					return (Settings.Default.PassLimit + 1) / attempt < 2;
				}
				if (FilterItem.AreStringsEqual(mode, TrackerData.DecryptString(747579820), 867, 814))
				{
					return false;
				}
			}
			// Reached when the setting is null or matches none of the strings.
			throw new Exception(TrackerData.DecryptString(747579821));
		}

		/// <summary>
		/// Returns false when the host is reachable or there is no current application. Otherwise
		/// it shows the prompt on the dispatcher thread and returns true.
		/// </summary>
		public static bool PromptIfHostUnreachable(bool facebookConnected)
		{
			FacebookPrompt prompt = new FacebookPrompt();
			prompt.facebookConnected = facebookConnected;
			if (IsHostReachable(TrackerData.DecryptString4(481312128)))
			{
				return false;
			}
			CallbackRunner runner = new CallbackRunner();
			runner.prompt = prompt;
			runner.callback = new Action(prompt.Show);
			if (DoubleToStringConverter.GetCurrentApplication(213, 203) == null)
			{
				return false;
			}
			if (UpdateProgress.IsOnDispatcherThread(IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(327, 345), 75, 92), 380, 357))
			{
				// On the dispatcher thread the prompt's Show runs directly through
				// CryptoHelper.RunAction.
				CryptoHelper.RunAction(runner.callback, 548, 578);
				return true;
			}
			Dispatcher dispatcher = ((DispatcherObject)DoubleToStringConverter.GetCurrentApplication(219, 197)).Dispatcher;
			// Invoke at Send priority blocks until the prompt has been shown, so true is returned
			// only after that.
			dispatcher.Invoke(new Action(runner.Invoke), DispatcherPriority.Send, new object[0]);
			return true;
		}

		/// <summary>
		/// Activates an open DefinitionManager, or shows a new one with a null owner.
		/// </summary>
		public static void ShowDefinitionManager()
		{
			bool found = false;
			IEnumerator windows = ElementAccessors.EnumerateWindows(ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(603, 581), 857, 860), 768, 844);
			try
			{
				while (windows.MoveNext())
				{
					Window window = (Window)windows.Current;
					if (window is DefinitionManager)
					{
						found = true;
						HowOftenToVisibilityConverter.ActivateWindow(window, 938, 983);
						break;
					}
				}
			}
			finally
			{
				IDisposable disposable = windows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (!found)
			{
				WindowExtension.Show(new DefinitionManager(), null);
			}
		}

		/// <summary>
		/// An open RegisterLogIn is activated and its authTabs switched to tabIndex; a new one gets
		/// tabIndex through its constructor.
		/// </summary>
		public static void ShowLogInWindow(int tabIndex)
		{
			bool found = false;
			IEnumerator windows = ElementAccessors.EnumerateWindows(ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(976, 974), 88, 93), 343, 283);
			try
			{
				while (windows.MoveNext())
				{
					Window window = (Window)windows.Current;
					if (window is RegisterLogIn)
					{
						found = true;
						HowOftenToVisibilityConverter.ActivateWindow(window, 714, 695);
						PortableSettingsProvider.SetSelectedIndex(((RegisterLogIn)window).authTabs, tabIndex, 681, 677);
						break;
					}
				}
			}
			finally
			{
				IDisposable disposable = windows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (!found)
			{
				WindowExtension.Show(new RegisterLogIn(tabIndex), null);
			}
		}

		/// <summary>
		/// Activates an open ChangePassword window, or shows a new one with a null owner.
		/// </summary>
		public static void ShowChangePassword()
		{
			bool found = false;
			IEnumerator windows = ElementAccessors.EnumerateWindows(ServicesClient.GetWindows(DoubleToStringConverter.GetCurrentApplication(813, 819), 792, 797), 64, 12);
			try
			{
				while (windows.MoveNext())
				{
					Window window = (Window)windows.Current;
					if (window is ChangePassword)
					{
						found = true;
						HowOftenToVisibilityConverter.ActivateWindow(window, 672, 733);
						break;
					}
				}
			}
			finally
			{
				IDisposable disposable = windows as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			if (!found)
			{
				WindowExtension.Show(new ChangePassword(), null);
			}
		}
	}
}
