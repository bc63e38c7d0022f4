/*
 * Wraps one remote service operation, Message, for ping, connect, version history, definition
 * checks and downloads, subscription options, error emails and arbitrary method/message pairs. A
 * public entry builds a vars object with Pass 1 and either queues a Callback method on
 * SmallWorkerPool or runs it on the caller's thread. The Callback opens a client for that pass,
 * wraps a serialized request in an encrypted SendMessage envelope and calls Message, and an
 * Execute method decrypts and parses the reply. Error methods either raise Pass and re-enter the
 * Callback, or log an event and report failure; RunAgain and IsCommonProblem decide which.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Media;
using Amib.Threading;
using TelraRix.Extension;
using TelraRix.Definition;
using Views;

namespace TelraRix
{
	/// <summary>
	/// Has no fields; all shared state lives on the TelraRixApp instance and
	/// Properties.Settings.Default, which these methods read and write from worker threads as well
	/// as from the dispatcher.
	/// </summary>
	public static class Services
	{
		/// <summary>
		/// Returns true for a TimeoutException, for a message matching one of several fixed texts,
		/// for an EndpointNotFoundException with one of three further texts, for a WebException
		/// with one of six transport statuses, or for a lowercased message containing one of eight
		/// texts. Only the exception itself is examined, never its InnerException. RunAgain uses
		/// the result to allow retries, and every error handler passes its negation as the first
		/// flag to DispatchEvent.
		/// </summary>
		public static bool IsCommonProblem(Exception ex)
		{
			// RunAgain handles null before calling here, so a null reaches this method only from
			// an error handler's logging call, where !IsCommonProblem(null) becomes true.
			if (ex == null)
			{
				return false;
			}

			// This first group matches on message text or on TimeoutException alone, whatever the
			// exception's type.
			if (MainWindow5.ContainsText(ex.Message, TrackerData.DecryptString2(1140769378), true, 219, 224)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecryptString4(481312170), true, 653, 694)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString6(2142990075), true, 35, 24)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString5(30271992), true, 379, 320)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString3(361327554), true, 478, 485)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString4(1906302243), true, 943, 916)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecryptString(747579872), true, 973, 1014)
				|| ex is TimeoutException
				)
			{
				return true;
			}

			// EndpointNotFoundException derives from CommunicationException, so within the pass
			// limit RunAgain already retries it; in this file this branch only changes the flag
			// that error handlers pass to DispatchEvent.
			if (ex is EndpointNotFoundException
				&& (MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString4(1906302242), true, 528, 555)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString3(361327557), true, 692, 655)
				|| MainWindow5.ContainsText(ex.Message, TrackerData.DecodeString5(30271995), true, 526, 565)))
			{
				return true;
			}

			// Only these six WebExceptionStatus values count; any other status, such as
			// ProtocolError or NameResolutionFailure, falls through to the text checks below.
			if (ex is WebException
				&& (((WebException)ex).Status == WebExceptionStatus.Timeout
				|| ((WebException)ex).Status == WebExceptionStatus.ConnectionClosed
				|| ((WebException)ex).Status == WebExceptionStatus.RequestCanceled
				|| ((WebException)ex).Status == WebExceptionStatus.ConnectFailure
				|| ((WebException)ex).Status == WebExceptionStatus.ReceiveFailure
				|| ((WebException)ex).Status == WebExceptionStatus.SendFailure))
			{
				return true;
			}

			// The message is lowercased before each of the eight containment checks.
			if (ex.Message.SafeToLower().SafeContains(TrackerData.DecodeString3(361327556), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecryptString4(481312171), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecodeString2(306486577), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecodeString6(2142990074), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecryptString(747579873), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecryptString2(1140769379), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecodeString3(361327559), true)
				|| ex.Message.SafeToLower().SafeContains(TrackerData.DecodeString2(306486578), true)
				)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Decides whether the attempt numbered pass may be repeated. Retries are possible only
		/// while pass is below twice PassLimit: with PassLimit 3, passes 1 to 5 may retry and pass
		/// 6 is final, so at most six attempts are made. Within that window a null exception, which
		/// the Execute methods use for an empty or unreadable reply, and any CommunicationException
		/// always retry; other exceptions retry only when IsCommonProblem accepts them.
		/// </summary>
		public static bool RunAgain(Exception ex, int pass)
		{
			if (pass < Properties.Settings.Default.PassLimit * 2)
			{
				// Null is checked first because IsCommonProblem returns false for it;
				// EndpointNotFoundException and other CommunicationException subtypes also land
				// here.
				if (ex == null || ex is CommunicationException)
				{
					//the channel may be faulted; the channel factory must be recreated
					((TelraRixApp)Application.Current).ServiceChannelFactory = null;
					// The caller of RunAgain raises Pass and re-enters its Callback method, which
					// then calls CreateServiceClient with the factory reference already cleared.
					return true;
				}

				if (IsCommonProblem(ex))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Queues a ping at Highest priority and returns at once; there is no callback, so the
		/// caller never learns the outcome.
		/// </summary>
		public static void Ping()
		{
			((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackPing, new PingVars() { Pass = 1 }, WorkItemPriority.Highest);
		}

		/// <summary>
		/// Worker body for Ping and for each of its retries. Sends an envelope with a fixed method
		/// and message and sets no OperationTimeout, so the channel keeps the timeout
		/// CreateServiceClient gave it.
		/// </summary>
		static object CallbackPing(object obj)
		{
			PingVars v = (PingVars)obj;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecryptString2(1140769376));

			// The current pass number goes to CreateServiceClient, so each retry builds its client
			// with the incremented pass.
			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			// The as-cast yields null when the client is not an IClientChannel; the finally block
			// checks for that before disposing.
			IClientChannel channel = service as IClientChannel;

			try
			{
				string strMessage;
				string pingResult;

				SendMessage requestMessage = new SendMessage();
				requestMessage.Method = TrackerData.DecodeString(1703544260);
				requestMessage.Message = TrackerData.DecodeString2(306486579);

				// The envelope is serialized first and the whole string is then encrypted; replies
				// are decrypted with CryptoHelper.Decrypt in the Execute method.
				strMessage = requestMessage.SerializeToString();

				strMessage = CryptoHelper.Encrypt(strMessage);

				// Blocking call. The reply is handled before this method returns, and any retry
				// runs inside ExecutePingCallback on this same thread, so this channel is disposed
				// only after the whole retry sequence has ended.
				pingResult = service.Message(strMessage);

				ExecutePingCallback(pingResult, null, v);
			}
			catch (Exception ex)
			{
				// A failed call can leave the channel faulted, so it is aborted rather than closed
				// before the error is routed on for a possible retry.
				channel.Abort();
				ExecutePingCallback(null, ex, v);
			}
			finally
			{
				if (channel != null)
				{
					// Runs on success and on failure alike, after any nested retry has returned.
					channel.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// An exception goes to ErrorPing, and an empty reply ends silently with no retry.
		/// Otherwise the reply is decrypted only to show that it decrypts: the plaintext is
		/// discarded, and a decryption exception goes to ErrorPing.
		/// </summary>
		static void ExecutePingCallback(string result, Exception ex, PingVars v)
		{
			// Every Execute and Error method stops when Application.Current is null, so no retry,
			// event or callback happens once it is gone.
			if (Application.Current == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorPing(ex, v);
				return;
			}

			try
			{
				if (String.IsNullOrEmpty(result))
				{
					return;
				}

				CryptoHelper.Decrypt(result);
			}
			catch (Exception error)
			{
				ErrorPing(error, v);
			}
		}

		/// <summary>
		/// Retries by incrementing Pass on the shared PingVars and re-entering CallbackPing on the
		/// current thread; once RunAgain refuses, the failure is dropped with no event and no
		/// callback.
		/// </summary>
		static void ErrorPing(Exception ex, PingVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackPing(v);
			}
		}

		/// <summary>
		/// Sends a Connect with logOff true and no callback. Connect runs that case on the caller's
		/// thread, so this call blocks until the request and any retries are done.
		/// </summary>
		public static void LogOff()
		{
			Connect(false, true, false, null);
		}

		/// <summary>
		/// Method records a caller name from CaptureFirstMethodName(4) for the request. A log-off
		/// runs inline, so it is sent before the caller continues; every other connect is queued on
		/// SmallWorkerPool at Highest priority and returns at once.
		/// </summary>
		public static void Connect(bool isStartup, bool logOff, bool directAppUpdateCheck, ConnectCallback callback)
		{
			ConnectVars vars = new ConnectVars
			{
				IsStartup = isStartup,
				LogOff = logOff,
				Pass = 1,
				DirectAppUpdateCheck = directAppUpdateCheck,
				ConnectType = ConnectTypes.Connect,
				Method = AppActions.CaptureFirstMethodName(4),
				Callback = callback
			};

			if (vars.LogOff == true)
			{
				CallbackConnect(vars);
			}
			else
			{
				((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackConnect, vars, WorkItemPriority.Highest);
			}
		}

		/// <summary>
		/// Runs a Download-type connect for torrent on the caller's thread, not queued, and blocks
		/// until the reply and any retries are handled. IsStartup is false, so a failure gets only
		/// the retries RunAgain allows, not the extra startup attempts.
		/// </summary>
		public static void Download(TorrentData torrent, ConnectCallback callback)
		{
			ConnectVars vars = new ConnectVars
			{
				IsStartup = false,
				LogOff = false,
				Pass = 1,
				DirectAppUpdateCheck = false
			};

			vars.Torrent = torrent;
			vars.ConnectType = ConnectTypes.Download;

			vars.Method = AppActions.CaptureFirstMethodName(4);

			vars.Callback = callback;

		    CallbackConnect(vars);
		}

		/// <summary>
		/// Same as Download except that ConnectType is Details; for both types the value passed to
		/// Event.SetWantToUseFeature is true whenever a torrent is attached.
		/// </summary>
		public static void Details(TorrentData torrent, ConnectCallback callback)
		{
			ConnectVars vars = new ConnectVars
			{
				IsStartup = false,
				LogOff = false,
				Pass = 1,
				DirectAppUpdateCheck = false
			};

			vars.Torrent = torrent;

			vars.ConnectType = ConnectTypes.Details;

			vars.Method = AppActions.CaptureFirstMethodName(4);

			vars.Callback = callback;

			CallbackConnect(vars);
		}

		/// <summary>
		/// Builds and sends the ConnectRequest for every connect type and pass. Identity values
		/// come from app properties, together with the caller name, version info, a fixed text, the
		/// current culture and the local UTC offset; torrent details are added only when a torrent
		/// is present. The reply goes to ExecuteConnectCallback, whose error paths may call back
		/// into this method with a higher Pass on the same thread.
		/// </summary>
		static object CallbackConnect(object obj)
		{
			ConnectVars vars;
			SVC.IServices service;
			IClientChannel channel;
			string strMessage;
			string connectResult;
			TelraRixApp app = (TelraRixApp)Application.Current;

			vars = (ConnectVars)obj;

			// The log line appends one of two fixed texts depending on whether a torrent is
			// attached.
			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString(1703544261) + (vars.Torrent != null ? TrackerData.DecodeString2(306486580) : TrackerData.DecryptString4(481312168)));

			// LastSearchTime is stamped before the call, on every pass including retries.
			app.LastSearchTime = SubscriptionWindow.GetCurrentTime(949, 993);

			service = AppActions.CreateServiceClient(vars.Pass);

			channel = service as IClientChannel;

			try
			{
				// Sits outside the inner try, so an exception here never reaches
				// ExecuteConnectCallback or the retry handlers; it leaves the method after the
				// finally block disposes the channel.
				AppActions.GetSecondarySeparator();

				try
				{
					// The timeout is read from settings on each pass, so a changed
					// ServiceChannelTimeout takes effect on the next attempt.
					channel.OperationTimeout = TimeSpan.FromSeconds(Properties.Settings.Default.ServiceChannelTimeout);
					ConnectRequest cr = new ConnectRequest();
					LongToSizeConverter.SetHardwareId(cr, app.SearchQuery, 485, 468);
					MainWindow2.SetMobo(cr, app.FilterText, 964, 907);
					HoverBubble.SetOsSerial(cr, app.SavePath, 575, 561);
					LongToSizeConverter.SetHardwareId(cr, app.ProxyHost, 549, 535);
					LongToSizeConverter.SetHardwareId(cr, app.UserName, 548, 535);
					ScalingHost.SetMac(cr, app.UserEmail, 853, 860);
					MainWindow3.SetRequestFlag(cr, app.IsInitialized, 276, 323);
					ElementAccessors.AssignRequestField(cr, vars.Method, 339, 312);
					SearchEngineInfo.SetTrVersion(cr, AppActions.CreateVersionInfo(true), 863, 860);
					ElementAccessors.AssignRequestField(cr, TrackerData.DecryptString4(481312169), 542, 626);
					FilterItem.SetCultureCode(cr, Thread.CurrentThread.CurrentCulture.ToString(), 1010, 932);
					// Only the Offset part of this current time is put into the request.
					DateTimeOffset now = NullableBoolToVisibilityConverter.GetCurrentTime(135, 247);
					LongToSizeConverter.SetUtcOffset(cr, now.Offset, 656, 695);
					// True only for a Details or Download connect that carries a torrent.
					Event.SetWantToUseFeature(cr, (vars.ConnectType == ConnectTypes.Details || vars.ConnectType == ConnectTypes.Download) && vars.Torrent != null, 962, 955);
					MainWindow3.SetRequestFlag(cr, vars.LogOff, 608, 568);
					SVC.ServicesClient.SetConnectType(cr, vars.ConnectType, 74, 41);
					// A -1 value is set first; when a torrent is present, cr.SearchSiteId is then
					// assigned from the torrent's site below.
					PurchaseWindow.SetSearchSiteId(cr, -1L, 730, 642);

					// Torrent requests also dereference Torrent.Parent and Torrent.Site, and they
					// carry the current pass, PassLimit and the proxy and site-IP settings.
					if (vars.Torrent != null)
					{
						cr.GUID = vars.Torrent.GUID;
						cr.DownloadGUID = vars.Torrent.DownloadGUID;
						cr.Title = vars.Torrent.Title;
						cr.Hash = vars.Torrent.Hash;
						cr.SimpleSearch = vars.Torrent.Parent.SimpleSearch;
						cr.SearchSiteId = vars.Torrent.Site.SeriesId;
						cr.PassLimit = Properties.Settings.Default.PassLimit;
						cr.Pass = vars.Pass;
						cr.UseProxyIp = Properties.Settings.Default.UseProxyIp;
						cr.ProxySetting = Properties.Settings.Default.Proxy;
						cr.UserUseSiteIp = Properties.Settings.Default.UseSearchEngineIP;
					}

					SendMessage requestMessage = new SendMessage();
					requestMessage.Method = TrackerData.DecodeString5(30271994);
					requestMessage.Message = cr.SerializeToString();
					// The ConnectRequest is serialized into the envelope's Message, and the
					// envelope itself is then serialized and encrypted as one string.
					strMessage = requestMessage.SerializeToString();

					strMessage = CryptoHelper.Encrypt(strMessage);

					connectResult = service.Message(strMessage);

					// When the request's LogOff is set, the reply is neither parsed nor applied
					// and no callback runs; exceptions from a log-off still go through the catch
					// below.
					if (!cr.LogOff)
					{
						ExecuteConnectCallback(connectResult, null, vars);
					}
				}
				catch (Exception ex)
				{
					channel.Abort();
					ExecuteConnectCallback(null, ex, vars);
				}
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// Parses a connect reply on the thread that made the call. Transport exceptions go to
		/// ErrorConnect; empty, empty-after-decryption or unparsable replies go to
		/// ErrorConnectResponse. A good reply is copied into app properties and settings, settings
		/// are saved, the callback may run, and UI work is queued to ApplyConnectResponse. Any
		/// exception while copying also goes to ErrorConnectResponse, which may repeat the whole
		/// connect.
		/// </summary>
		private static void ExecuteConnectCallback(string result, Exception ex, ConnectVars v)
		{
			string connectResult;
			ConnectResponse cr;
			bool downloadable;
			bool shouldPrompt;
			bool isLogOff;
			bool forceLogIn;
			TelraRixApp app = (TelraRixApp)Application.Current;

			if (app == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorConnect(ex, v);
				return;
			}

			try
			{
				if (String.IsNullOrEmpty(result))
				{
					ErrorConnectResponse(null, v);
					return;
				}

				connectResult = CryptoHelper.Decrypt(result);

				if (String.IsNullOrEmpty(connectResult))
				{
					ErrorConnectResponse(null, v);
					return;
				}

				cr = null;

				try
				{
					// Caught separately and returned at once, so an unparsable payload is reported
					// with the deserializer's exception before any app state is touched.
					cr = connectResult.DeserializeFromString<ConnectResponse>();
				}
				catch (Exception ocex)
				{
					ErrorConnectResponse(ocex, v);
					return;
				}

				// From here on app state is updated field by field; an exception midway leaves the
				// earlier fields already changed when ErrorConnectResponse runs.
				app.ContentLength = cr.MachineId;

				// UpdateMessage holds a log-in state name and is taken from the response only when
				// this check against MachineLoggedIn passes. TotalBytes receives UserId only when
				// the state then equals MachineLoggedIn and UserId is 0 or more, so a UserId of -1
				// leaves TotalBytes unchanged.
				if (FilterItem.IsTextDifferent(app.UpdateMessage, LogInStates.MachineLoggedIn.ToString(), 816, 788))
				{
					app.UpdateMessage = RoverPanel.GetLogInState(cr, 507, 436).ToString();
				}

				if (FilterItem.AreStringsEqual(app.UpdateMessage, LogInStates.MachineLoggedIn.ToString(), 207, 130) && cr.UserId > -1)
				{
					app.TotalBytes = cr.UserId;
				}

				app.DownloadUrl = ScalingHost.GetUsername(cr, 214, 235);

				app.PreviousVersion = PurchaseWindow.SelectVersion(cr, 225, 217);

				app.UseProxy = PurchaseWindow.ShouldShowLogin(cr, 605, 536);

				app.CheckInterval = RegisterLogIn.GetTimeBeforePromotePopup(cr, 399, 462);

				app.RetryCount = SearchFilterWindow.GetDownloadsBeforePromotePopup(cr, 592, 581);

				app.AlertCount = LongToSizeConverter.GetTrialDownloads(cr, 502, 490);

				app.AlertDelay = Model.GetTrialLength(cr, 107, 121);

				// Each of the three Version2 values is built the same way: a version is taken from
				// the response four times and split into four parts, the last through
				// GetVersionType.
				app.CurrentVersion = new Version2(
					HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(PurchaseWindow.SelectVersion(cr, 692, 653), 873, 776), 463, 390),
					TimeSpanToStringConverter.GetMinorVersion(Alert.GetVersion(PurchaseWindow.SelectVersion(cr, 560, 521), 800, 833), 609, 570),
					HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(PurchaseWindow.SelectVersion(cr, 360, 337), 140, 237), 1009, 955),
					MainWindow2.GetVersionType(PurchaseWindow.SelectVersion(cr, 698, 643), 730, 684));

				app.LatestVersion = new Version2(
					HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(PurchaseWindow.GetLatestBeta(cr, 907, 928), 651, 746), 825, 880),
					TimeSpanToStringConverter.GetMinorVersion(Alert.GetVersion(PurchaseWindow.GetLatestBeta(cr, 447, 404), 306, 339), 639, 548),
					HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(PurchaseWindow.GetLatestBeta(cr, 828, 791), 878, 783), 851, 793),
					MainWindow2.GetVersionType(PurchaseWindow.GetLatestBeta(cr, 645, 686), 296, 350));

				app.MinimumVersion = new Version2(
					HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(TorrentData.GetResponseVersion(cr, 752, 736), 992, 897), 919, 990),
					TimeSpanToStringConverter.GetMinorVersion(Alert.GetVersion(TorrentData.GetResponseVersion(cr, 985, 969), 791, 886), 288, 379),
					HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(TorrentData.GetResponseVersion(cr, 245, 229), 402, 499), 552, 610),
					MainWindow2.GetVersionType(TorrentData.GetResponseVersion(cr, 121, 105), 624, 518));

				// downloadable and shouldPrompt go to the callback and to ApplyConnectResponse; a
				// false shouldPrompt later leads to the warning dialog and shutdown.
				downloadable = UpdateProgress.IsDownloadable(cr, 992, 986);

				shouldPrompt = SubscriptionWindow.IsVersionValid(cr, 159, 255);

				// Set from SubscriptionWindow.GetCurrentTime, the same call that stamps
				// LastSearchTime, not from a response field.
				app.ExpiryDate = SubscriptionWindow.GetCurrentTime(836, 784);

				app.CurrentSubscription = RegisterLogIn.GetSubscription(cr, 930, 1011);

				// isLogOff and IsUpdateEnabled come from the same accessor, as forceLogIn and
				// UseProxy do.
				isLogOff = PortableSettingsProvider.GetLogOff(cr, 321, 257);

				forceLogIn = PurchaseWindow.ShouldShowLogin(cr, 314, 380);

				app.IsUpdateEnabled = PortableSettingsProvider.GetLogOff(cr, 195, 130);

				app.ReleaseNotes = DefinitionManager.GetMachineGuid(cr, 63, 41);

				app.DownloadStartTime = TimeSpanToStringConverter.GetDateAdded(cr, 706, 746);

				app.MaxConnections = NullableBoolToVisibilityConverter.GetDownloadCount(cr, 233, 135);

				app.ActiveConnections = NullableBoolToVisibilityConverter.GetDownloadCount(cr, 224, 143);

				app.RetryLimit = cr.DownloadsThisMonth;

				app.TimeoutSeconds = cr.DownloadsThisYear;

				app.Priority = cr.Downloads;

				app.IsFirstRun = cr.HidePaymentStuff;

				app.ProxyAddress = cr.TitleEnding;

				// Server-supplied links and update switches overwrite the local settings on every
				// successful connect.
				Properties.Settings.Default.QuickStartUrl = cr.QuickStartVideoUrl;

				Properties.Settings.Default.AppIcon = cr.AppIcon;

				Properties.Settings.Default.HomePageUrl = cr.HomePageUrl;

				Properties.Settings.Default.ContactUrl = cr.ContactUrl;

				Properties.Settings.Default.ForumsUrl = cr.ForumsUrl;

				Properties.Settings.Default.HelpUrl = cr.HelpUrl;

				Properties.Settings.Default.TelraRix101Url = cr.Telrarix101Url;

				Properties.Settings.Default.FaqUrl = cr.FaqUrl;

				Properties.Settings.Default.VersionHistoryUrl = cr.VersionHistoryUrl;

				Properties.Settings.Default.BugReportUrl = cr.BugReportUrl;

				Properties.Settings.Default.FeatureRequestUrl = cr.FeatureRequestUrl;

				Properties.Settings.Default.FacebookUrl = cr.FacebookUrl;

				Properties.Settings.Default.TwitterUrl = cr.TwitterUrl;

				Properties.Settings.Default.YoutubeUrl = cr.YoutubeUrl;

				Properties.Settings.Default.AlternativeToUrl = cr.AlternativeToUrl;

				Properties.Settings.Default.PurchaseUrl = cr.PurchaseUrl;

				Properties.Settings.Default.RecoveryPurchaseUrl = cr.RecoveryPurchaseUrl;

				Properties.Settings.Default.DonateUrl = cr.DonateUrl;

				Properties.Settings.Default.UpdateBeta = cr.UpdateBeta;

				Properties.Settings.Default.UpdateStable = cr.UpdateStable;

				app.DisabledEventIds = cr.DisabledErrorCodes;

				// Service binding limits and both endpoint addresses also come from the response
				// and are persisted by SaveSettings below.
				Properties.Settings.Default.SvcContract = cr.SvcContract;

				Properties.Settings.Default.SvcMaxBufferPoolSize = cr.SvcMaxBufferPoolSize;

				Properties.Settings.Default.SvcMaxReceivedMessageSize = cr.SvcMaxReceivedMessageSize;

				Properties.Settings.Default.SvcMaxBufferSize = cr.SvcMaxBufferSize;

				Properties.Settings.Default.SvcMaxDepth = cr.SvcMaxDepth;

				Properties.Settings.Default.SvcMaxStringContentLength = cr.SvcMaxStringContentLength;

				Properties.Settings.Default.SvcMaxArrayLength = cr.SvcMaxArrayLength;

				Properties.Settings.Default.SvcMaxBytesPerRead = cr.SvcMaxBytesPerRead;

				Properties.Settings.Default.SvcEndpointAddressPrimary = cr.SvcEndpointAddressPrimary;

				Properties.Settings.Default.SvcEndpointAddressSecondary = cr.SvcEndpointAddressSecondary;

				// Saved before the callback and the UI work, so the settings are stored even if
				// either of those fails.
				AppActions.SaveSettings();

				app.LastLoginTime = DateTime.Now;

				AppActions.DispatchEvent(new Event(10001, TrackerData.DecodeString(1703544266), EventLevels.Debug, TrackerData.DecodeString5(30271989), TrackerData.DecodeString2(306486581), null, null, null, null, TrackerData.DecodeString(1703544267), null), false, false, true);

				// The callback runs on this worker thread only when shouldPrompt is true and no
				// log-in is forced, and an empty Urls string is passed as null; in other cases it
				// is not invoked for this connect. An exception from the callback is caught below
				// and can trigger a full retry, so the callback may run again.
				if (shouldPrompt && !forceLogIn && v.Callback != null)
				{
					v.Callback.Invoke(downloadable, !String.IsNullOrEmpty(cr.Urls) ? cr.Urls : null, null);
				}

				if (Application.Current != null)
				{
					// BeginInvoke queues the UI work and returns, so this method finishes before
					// ApplyConnectResponse runs; exceptions thrown there are not caught here.
					Application.Current.Dispatcher.BeginInvoke(
					new Action(() =>
					{
						ApplyConnectResponse(v, cr, shouldPrompt, isLogOff, forceLogIn);
					}));
				}
			}

			catch (Exception getex)
			{
				ErrorConnectResponse(getex, v);
			}
		}

		/// <summary>
		/// Runs on the UI thread after a good connect reply. A forced log-in logs an event and logs
		/// off; a false shouldPrompt stops refreshing, shows a Yes/No warning and starts shutdown.
		/// Otherwise open subscription and debug windows are refreshed, the main view is refreshed
		/// and LastSyncTime is set. The first two cases return early, so neither refreshes the view
		/// nor sets LastSyncTime.
		/// </summary>
		private static void ApplyConnectResponse(ConnectVars v, ConnectResponse response, bool shouldPrompt, bool isLogOff, bool forceLogIn)
		{
			TelraRixApp app = (TelraRixApp)Application.Current;

			// The MainWindow2 casts below need a main window, so nothing is updated without one.
			if (app == null || Application.Current.MainWindow == null)
			{
				return;
			}

			if (FilterItem.AreStringsEqual(app.UpdateMessage, LogInStates.MachineLoggedIn.ToString(), 966, 907))
			{
				// The title shows DownloadUrl, which ExecuteConnectCallback filled from
				// ScalingHost.GetUsername on the response.
				RegisterLogIn.SetTextBlockText(((MainWindow2)Application.Current.MainWindow).TitleTextBlock, app.DownloadUrl, 36, 39);
			}

			// Checked before shouldPrompt, so a forced log-in takes precedence even when
			// shouldPrompt is also false.
			if (forceLogIn)
			{
				AppActions.DispatchEvent(new Event(10028, TrackerData.DecryptString(747579878), EventLevels.Debug, TrackerData.DecodeString6(2142990055), TrackerData.DecodeString(1703544263), null, null, null, null, TrackerData.DecryptString(747579879), null), true, true, false);
				AppActions.LogOff(true);
				return;
			}

			if (!shouldPrompt)
			{
				AppActions.DispatchEvent(new Event(10018, TrackerData.DecryptString3(1354512519), EventLevels.Debug, TrackerData.DecodeString4(1906302318), TrackerData.DecryptString2(1140769380), null, null, null, null, TrackerData.DecryptString3(1354512531), null), false, false, true);

				// The refresh timer is stopped before the modal dialog, so no refresh runs while
				// the prompt is open. The program then shuts down through StartShutdownFlow.
				Debug.StopTimer(((MainWindow2)Application.Current.MainWindow).RefreshTimer, 159, 198);

				// Yes opens a fixed page in the browser; either answer then ends in
				// StartShutdownFlow.
				if (MessageWindow.ShowDialog(Application.Current.MainWindow, TrackerData.DecodeString3(361327555), TrackerData.DecryptString3(1354512518), MessageBoxImage.Warning, MessageBoxButton.YesNo, MessageBoxResult.Yes, null, null, null, false) == MessageResult.Yes)
				{
					AppActions.OpenPageInBrowser(TrackerData.DecryptString2(1140769381));
				}

				((MainWindow2)Application.Current.MainWindow).StartShutdownFlow(true, false);
				return;
			}

			// Every open window is scanned; a Debug window is given ContentLength, which
			// ExecuteConnectCallback set from MachineId.
			foreach (Window window in Application.Current.Windows)
			{
				if (window is SubscriptionWindow)
				{
					((SubscriptionWindow)window).RefreshSubscriptionDetails();
				}
				else if (window is Debug)
				{
					((Debug)window).OutputTextBox.Text = app.ContentLength.ToString();
				}
			}

			// RefreshMainView receives MachineId from this response rather than from app state.
			if (Application.Current.MainWindow != null)
			{
				(Application.Current.MainWindow as MainWindow2).RefreshMainView(v.IsStartup, isLogOff, response.MachineId, v.DirectAppUpdateCheck);
			}

			app.LastSyncTime = DateTime.Now;
		}

		/// <summary>
		/// Handles transport failures of a connect. RunAgain's retries come first; after that, a
		/// startup connect gets extra attempts while Pass is below 3, whatever the error. Example:
		/// with PassLimit 1 a non-retryable error at pass 1 still leads to passes 2 and 3 on
		/// startup. The final failure dispatches an error event whose flags depend on
		/// IsCommonProblem and IsStartup, then reports false with the exception.
		/// </summary>
		private static void ErrorConnect(Exception ex, ConnectVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				// Pass lives in the shared ConnectVars, so the increment is seen by the recursive
				// call and by every later handler in the sequence.
				v.Pass++;
				CallbackConnect(v);
				return;
			}

			if (v.IsStartup && v.Pass < 3)
			{
				v.Pass++;
				CallbackConnect(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10002, TrackerData.DecodeString3(361327558), EventLevels.Error, TrackerData.DecryptString2(1140769485), TrackerData.DecodeString4(1906302241), null, ex, null, null, TrackerData.DecodeString3(361327609), TrackerData.DecryptString3(1354512517) + v.IsStartup.ToString()), !IsCommonProblem(ex), v.IsStartup, !v.IsStartup);

			if (v.Callback != null)
			{
				v.Callback.Invoke(false, null, ex);
			}
		}

		/// <summary>
		/// Same retry rules as ErrorConnect, applied to bad replies; ex is null for an empty reply,
		/// and RunAgain always retries that within the pass limit. The final event uses its own id
		/// and texts.
		/// </summary>
		private static void ErrorConnectResponse(Exception ex, ConnectVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackConnect(v);
				return;
			}

			if (v.IsStartup && v.Pass < 3)
			{
				v.Pass++;
				CallbackConnect(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10003, TrackerData.DecodeString4(1906302240), EventLevels.Error, TrackerData.DecryptString4(481312166), TrackerData.DecryptString(747579874), null, ex, null, null, TrackerData.DecodeString4(1906302431), TrackerData.DecryptString2(1140769377) + v.IsStartup.ToString()), !IsCommonProblem(ex), v.IsStartup, !v.IsStartup);

			if (v.Callback != null)
			{
				v.Callback.Invoke(false, null, ex);
			}
		}

		/// <summary>
		/// Queues a version history request of the given type at Highest priority; the callback
		/// later receives the history or an exception on a worker thread.
		/// </summary>
		public static void GetAppVersionHistory(VersionHistoryTypes type, GetAppVersionHistoryCallback callback)
		{
			((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackGetAppVersionHistory, new GetAppVersionHistoryVars() { Type = type, Callback = callback, Pass = 1 }, WorkItemPriority.Highest);
		}

		/// <summary>
		/// The request carries identity values from app properties, version info, a fixed language
		/// text, the culture, the local UTC offset and the requested type.
		/// </summary>
		private static object CallbackGetAppVersionHistory(object obj)
		{
			GetAppVersionHistoryVars v = (GetAppVersionHistoryVars)obj;
			TelraRixApp app = (TelraRixApp)Application.Current;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString6(2142989829));

			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			IClientChannel channel = service as IClientChannel;

			try
			{
				string strMessage;
				string getAppVersionHistoryResult;

				channel.OperationTimeout = TimeSpan.FromSeconds(Properties.Settings.Default.ServiceChannelTimeout);

				GetAppVersionHistoryRequest request = new GetAppVersionHistoryRequest();

				MessageWindow.SetHardwareIds(request, app.SearchQuery, 989, 961);
				MessageWindow.SetHardwareIds(request, app.FilterText, 1022, 995);
				PurchaseWindow.SetProcessorId(request, app.ProxyHost, 591, 608);
				RoverSearch.SetOsSerial(request, app.SavePath, 26, 38);
				SearchFilterWindow.SetUuid(request, app.UserName, 673, 650);
				RoverWindow.SetMacAddress(request, app.UserEmail, 354, 361);
				SVC.ServicesClient.SetTrVersion(request, AppActions.CreateVersionInfo(true), 830, 817);
				SearchSiteIconConverter.SetLanguage(request, TrackerData.DecodeString2(306486582), 948, 1014);
				request.CultureCode = Thread.CurrentThread.CurrentCulture.ToString();
				request.UtcOffset = DateTimeOffset.Now.Offset;
				request.VersionHistoryType = v.Type;

				SendMessage requestMessage = new SendMessage();
				requestMessage.Method = TrackerData.DecodeString(1703544264);
				requestMessage.Message = request.SerializeToString();
				strMessage = requestMessage.SerializeToString();

				strMessage = CryptoHelper.Encrypt(strMessage);

				getAppVersionHistoryResult = service.Message(strMessage);

				ExecuteGetAppVersionHistoryCallback(getAppVersionHistoryResult, null, v);
			}
			catch (Exception ex)
			{
				channel.Abort();
				ExecuteGetAppVersionHistoryCallback(null, ex, v);
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// Decrypts and parses a GetAppVersionHistoryResponse, logs a debug event and passes the
		/// extracted history to the callback. Transport errors go to ErrorGetAppVersionHistory and
		/// bad replies to ErrorGetAppVersionHistoryResponse.
		/// </summary>
		private static void ExecuteGetAppVersionHistoryCallback(string result, Exception ex, GetAppVersionHistoryVars v)
		{
			string getAppVersionHistoryResult;
			GetAppVersionHistoryResponse cr;

			if (Application.Current == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorGetAppVersionHistory(ex, v);
				return;
			}

			try
			{
				if (String.IsNullOrEmpty(result))
				{
					ErrorGetAppVersionHistoryResponse(null, v);
					return;
				}

				getAppVersionHistoryResult = CryptoHelper.Decrypt(result);

				if (String.IsNullOrEmpty(getAppVersionHistoryResult))
				{
					ErrorGetAppVersionHistoryResponse(null, v);
					return;
				}

				cr = null;

				try
				{
					cr = getAppVersionHistoryResult.DeserializeFromString<GetAppVersionHistoryResponse>();
				}
				catch (Exception ocex)
				{
					ErrorGetAppVersionHistoryResponse(ocex, v);
					return;
				}

				AppActions.DispatchEvent(new Event(10015, TrackerData.DecodeString3(361327608), EventLevels.Debug, TrackerData.DecryptString2(1140769485), TrackerData.DecodeString4(1906302430), null, null, null, null, TrackerData.DecodeString3(361327609), null), false, false, true);

				if (v.Callback != null)
				{
					// An exception from the callback is caught below and treated as a bad reply,
					// so the request can be repeated and the callback invoked again.
					v.Callback.Invoke(TrackerData.GetVersionHistory(cr, 808, 780), null);
				}
			}

			catch (Exception getex)
			{
				ErrorGetAppVersionHistoryResponse(getex, v);
			}
		}

		/// <summary>
		/// There is no startup case here: only RunAgain decides retries, and the final failure
		/// calls back with a null history.
		/// </summary>
		private static void ErrorGetAppVersionHistory(Exception ex, GetAppVersionHistoryVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackGetAppVersionHistory(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10016, TrackerData.DecodeString6(2142989828), EventLevels.Error, TrackerData.DecodeString2(306486685), TrackerData.DecodeString5(30271988), null, ex, null, null, TrackerData.DecodeString6(2142989831), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback.Invoke(null, ex);
			}
		}

		/// <summary>
		/// Reached with a null exception for an empty reply, which RunAgain retries within the pass
		/// limit before the error event is logged.
		/// </summary>
		private static void ErrorGetAppVersionHistoryResponse(Exception ex, GetAppVersionHistoryVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackGetAppVersionHistory(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10017, TrackerData.DecodeString5(30271991), EventLevels.Error, TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327611), null, ex, null, null, TrackerData.DecodeString5(30271761), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback.Invoke(null, ex);
			}
		}

		/// <summary>
		/// Queues a definition update check; updates may be null or empty, and the worker adds
		/// entries for loaded definitions the caller did not list.
		/// </summary>
		public static void CheckForDefinitionUpdates(List<UpdateInfo> updates, CheckForDefinitionUpdatesCallback callback)
		{
			((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackCheckForDefinitionUpdates, new CheckForDefinitionUpdatesVars() { Callback = callback, Pass = 1, Updates = updates }, WorkItemPriority.Highest);
		}

		/// <summary>
		/// Builds the full list of definitions to check, then sends it. The caller's entries come
		/// first; for each loaded search site, format ending, plugin site and proxy site an entry
		/// is added unless one of the same type with the same SeriesId or name already exists.
		/// Example: given one SearchSite entry with SeriesId 5 and loaded sites 5 and 7, only site
		/// 7 is added. The list is rebuilt on every pass.
		/// </summary>
		private static object CallbackCheckForDefinitionUpdates(object obj)
		{
			CheckForDefinitionUpdatesVars v = (CheckForDefinitionUpdatesVars)obj;
			TelraRixApp app = (TelraRixApp)Application.Current;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString(1703544265));

			// LastBackupTime is stamped on every pass, before the request is built.
			app.LastBackupTime = SubscriptionWindow.GetCurrentTime(531, 583);

			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			IClientChannel channel = service as IClientChannel;

			try
			{
				// A new list is filled, so the caller's list is left unchanged by the additions
				// below.
				List<UpdateInfo> updates = new List<UpdateInfo>();

				if (v.Updates != null)
				{
					if (v.Updates.Count > 0)
					{
						updates.AddRange(v.Updates);
					}
				}

				foreach (SearchSite site in app.SearchSites)
				{
					// A count below 1 means no match. Added entries join the same list, so a later
					// loaded item with the same type and the same SeriesId or name is skipped as
					// well.
					if (updates.Where(x => x.DefinitionType == DefinitionTypes.SearchSite && (x.SeriesId == site.SeriesId || RoverWindow.GetUpdateName(x, 901, 946) == site.Name)).Count() < 1)
					{
						// New entries pass null for both Version2 arguments.
						updates.Add(new UpdateInfo(HowOftenToVisibilityConverter.GetDefinitionName(site, 89, 23), ElementAccessors.GetDefinitionVersion(site, 63, 37), site.SeriesId, DefinitionTypes.SearchSite, site.IsDeprecated, (Version2)null, (Version2)null));
					}
				}

				// Format endings are matched by their Format text instead of a Name.
				foreach (FormatEnding formatEnding in app.FormatEndings)
				{
					if (updates.Where(x => x.DefinitionType == DefinitionTypes.FormatEnding && (x.SeriesId == formatEnding.SeriesId || RoverWindow.GetUpdateName(x, 228, 211) == formatEnding.Format)).Count() < 1)
					{
						updates.Add(new UpdateInfo(RoverWindow.GetFormat(formatEnding, 219, 240), ElementAccessors.GetDefinitionVersion(formatEnding, 398, 404), formatEnding.SeriesId, DefinitionTypes.FormatEnding, formatEnding.IsDeprecated, (Version2)null, (Version2)null));
					}
				}

				foreach (PluginSite pluginSite in app.PluginSites)
				{
					if (updates.Where(x => x.DefinitionType == DefinitionTypes.PluginSite && (x.SeriesId == pluginSite.SeriesId || RoverWindow.GetUpdateName(x, 228, 211) == pluginSite.Name)).Count() < 1)
					{
						updates.Add(new UpdateInfo(HowOftenToVisibilityConverter.GetDefinitionName(pluginSite, 136, 198), ElementAccessors.GetDefinitionVersion(pluginSite, 959, 933), pluginSite.SeriesId, DefinitionTypes.PluginSite, pluginSite.IsDeprecated, (Version2)null, (Version2)null));
					}
				}

				foreach (ProxySite proxySite in app.ProxySites)
				{
					if (updates.Where(x => x.DefinitionType == DefinitionTypes.ProxySite && (x.SeriesId == proxySite.SeriesId || RoverWindow.GetUpdateName(x, 228, 211) == proxySite.Name)).Count() < 1)
					{
						updates.Add(new UpdateInfo(HowOftenToVisibilityConverter.GetDefinitionName(proxySite, 223, 145), ElementAccessors.GetDefinitionVersion(proxySite, 443, 417), proxySite.SeriesId, DefinitionTypes.ProxySite, proxySite.IsDeprecated, (Version2)null, (Version2)null));
					}
				}

				// Only this inner block routes exceptions to the Execute method; a failure while
				// building the list above bypasses the retry handlers and leaves through the
				// finally block.
				try
				{
					string strMessage;
					string getCheckForDefinitionUpdatesResult;

					channel.OperationTimeout = TimeSpan.FromSeconds(Properties.Settings.Default.ServiceChannelTimeout);

					CheckForDefinitionUpdatesRequest request = new CheckForDefinitionUpdatesRequest();

					CommentView.SetBios(request, app.SearchQuery, 373, 266);
					ChangePassword.SetMotherboard(request, app.FilterText, 694, 747);
					request.ProcessorId = app.ProxyHost;
					request.OsSerial = app.SavePath;
					request.Uuid = app.UserName;
					request.Mac = app.UserEmail;
					request.TRVersion = AppActions.CreateVersionInfo(true);
					request.Language = TrackerData.DecodeString6(2142989830);
					request.CultureCode = System.Threading.Thread.CurrentThread.CurrentCulture.ToString();
					request.UtcOffset = DateTimeOffset.Now.Offset;
					// WantToUseFeature is always true for this request.
					request.WantToUseFeature = true;
					request.Updates = updates;

					SendMessage requestMessage = new SendMessage();
					requestMessage.Method = TrackerData.DecodeString3(361327610);
					requestMessage.Message = request.SerializeToString();
					strMessage = requestMessage.SerializeToString();

					strMessage = CryptoHelper.Encrypt(strMessage);

					getCheckForDefinitionUpdatesResult = service.Message(strMessage);

					ExecuteCheckForDefinitionUpdatesCallback(getCheckForDefinitionUpdatesResult, null, v);
				}
				catch (Exception ex)
				{
					channel.Abort();
					ExecuteCheckForDefinitionUpdatesCallback(null, ex, v);
				}
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// Passes CanUpdateDefinitions and the response's Updates to the callback on the worker
		/// thread. Transport errors go to ErrorCheckForDefinitionUpdates; empty or unparsable
		/// replies go to ErrorInCheckDefUpdate.
		/// </summary>
		private static void ExecuteCheckForDefinitionUpdatesCallback(string result, Exception ex, CheckForDefinitionUpdatesVars v)
		{
			string checkForDefinitionUpdatesResult;
			CheckForDefinitionUpdatesResponse cr;

			if (Application.Current == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorCheckForDefinitionUpdates(ex, v);
				return;
			}

			try
			{
				if (String.IsNullOrEmpty(result))
				{
					ErrorInCheckDefUpdate(null, v);
					return;
				}

				checkForDefinitionUpdatesResult = CryptoHelper.Decrypt(result);

				if (String.IsNullOrEmpty(checkForDefinitionUpdatesResult))
				{
					ErrorInCheckDefUpdate(null, v);
					return;
				}

				cr = null;

				try
				{
					cr = checkForDefinitionUpdatesResult.DeserializeFromString<CheckForDefinitionUpdatesResponse>();
				}
				catch (Exception ocex)
				{
					ErrorInCheckDefUpdate(ocex, v);
					return;
				}

				AppActions.DispatchEvent(new Event(10004, TrackerData.DecryptString3(1354512516), EventLevels.Debug, TrackerData.DecodeString4(1906302318), TrackerData.DecryptString2(1140769390), null, null, null, null, TrackerData.DecryptString3(1354512531), null), false, false, true);

				if (v.Callback != null)
				{
					v.Callback.Invoke(SearchFilterWindow.CanUpdateDefinitions(cr, 992, 959), cr.Updates, null);
				}
			}

			catch (Exception getex)
			{
				ErrorInCheckDefUpdate(getex, v);
			}
		}

		/// <summary>
		/// The final failure reports false with no updates, alongside the exception.
		/// </summary>
		private static void ErrorCheckForDefinitionUpdates(Exception ex, CheckForDefinitionUpdatesVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackCheckForDefinitionUpdates(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10005, TrackerData.DecodeString(1703544270), EventLevels.Error, TrackerData.DecodeString5(30271989), TrackerData.DecodeString2(306486583), null, ex, null, null, TrackerData.DecodeString(1703544267), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback.Invoke(false, null, ex);
			}
		}

		/// <summary>
		/// Handles bad replies of the update check with RunAgain's rules, then logs its own event
		/// and reports false.
		/// </summary>
		private static void ErrorInCheckDefUpdate(Exception ex, CheckForDefinitionUpdatesVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackCheckForDefinitionUpdates(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10006, TrackerData.DecodeString2(306486536), EventLevels.Error, TrackerData.DecodeString3(361327463), TrackerData.DecryptString3(1354512523), null, ex, null, null, TrackerData.DecodeString2(306486537), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback.Invoke(false, null, ex);
			}
		}

		/// <summary>
		/// Queues the download of the one definition described by update; the callback receives
		/// null on success or the exception.
		/// </summary>
		public static void GetDefinition(UpdateInfo update, GetDefinitionCallback callback)
		{
			((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackGetDefinition, new GetDefinitionVars() { Update = update, Callback = callback, Pass = 1 }, WorkItemPriority.Highest);
		}

		/// <summary>
		/// Sends identity values, version info, culture, UTC offset and the UpdateInfo itself as
		/// given.
		/// </summary>
		private static object CallbackGetDefinition(object obj)
		{
			GetDefinitionVars v = (GetDefinitionVars)obj;
			TelraRixApp app = (TelraRixApp)Application.Current;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString6(2142989825));

			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			IClientChannel channel = service as IClientChannel;

			try
			{
				string strMessage;
				string getDefinitionResult;

				channel.OperationTimeout = TimeSpan.FromSeconds(Properties.Settings.Default.ServiceChannelTimeout);

				GetDefinitionRequest request = new GetDefinitionRequest();

				SearchSiteExtensions.SetRequestLocale(request, app.SearchQuery, 242, 159);
				PortableSettingsProvider.SetDefinitionRequestField(request, app.FilterText, 946, 953);
				SearchSiteExtensions.SetProcessorId(request, app.ProxyHost, 43, 43);
				PortableSettingsProvider.SetDefinitionRequestField(request, app.SavePath, 339, 351);
				EventLogWindow.SetRequestUuid(request, app.UserName, 595, 610);
				PurchaseWindow.SetMacAddress(request, app.UserEmail, 256, 289);
				DoubleToStringConverter.SetRequestVersion(request, AppActions.CreateVersionInfo(true), 0, 28);
				SearchSiteExtensions.SetRequestLocale(request, TrackerData.DecodeString2(306486582), 343, 313);
				SearchSiteExtensions.SetRequestLocale(request, Thread.CurrentThread.CurrentCulture.ToString(), 336, 319);
				request.UtcOffset = DateTimeOffset.Now.Offset;
				request.WantToUseFeature = true;
				request.Update = v.Update;

				SendMessage requestMessage = new SendMessage();
				requestMessage.Method = TrackerData.DecodeString4(1906302429);
				requestMessage.Message = request.SerializeToString();
				strMessage = requestMessage.SerializeToString();

				strMessage = CryptoHelper.Encrypt(strMessage);

				getDefinitionResult = service.Message(strMessage);

				ExecuteGetDefinitionCallback(getDefinitionResult, null, v);
			}
			catch (Exception ex)
			{
				channel.Abort();
				ExecuteGetDefinitionCallback(null, ex, v);
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// Failures before the definition is applied follow the usual retry handlers. Applying is
		/// then queued on the dispatcher, so the app's definition collections are changed on the UI
		/// thread; an exception while applying goes straight to the callback with no retry and no
		/// error event.
		/// </summary>
		private static void ExecuteGetDefinitionCallback(string result, Exception ex, GetDefinitionVars v)
		{
			string definition;
			GetDefinitionResponse cr;

			if (Application.Current == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorGetDefinition(ex, v);
				return;
			}

			try
			{
				if (String.IsNullOrEmpty(result))
				{
					ErrorInGetDef(null, v);
					return;
				}

				definition = CryptoHelper.Decrypt(result);

				if (String.IsNullOrEmpty(definition))
				{
					ErrorInGetDef(null, v);
					return;
				}

				cr = null;

				try
				{
					cr = definition.DeserializeFromString<GetDefinitionResponse>();
				}
				catch (Exception ocex)
				{
					ErrorInGetDef(ocex, v);
					return;
				}

				// The debug event text includes the update's name.
				AppActions.DispatchEvent(new Event(10007, TrackerData.DecodeString5(30271990), EventLevels.Debug, TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327613) + RoverWindow.GetUpdateName(v.Update, 606, 617) + TrackerData.DecryptString(747579875), null, null, null, null, TrackerData.DecryptString2(1140769409), null), false, false, true);

				if (Application.Current != null)
				{
					Application.Current.Dispatcher.BeginInvoke(
						new Action(() =>
						{
							try
							{
								ApplyDefinition(v, cr);
							}
							catch (Exception applyex)
							{
								if (v.Callback != null)
								{
									v.Callback.Invoke(applyex);
								}
							}
						}));
				}
			}

			catch (Exception getex)
			{
				ErrorInGetDef(getex, v);
			}
		}

		/// <summary>
		/// Merges a downloaded definition into the app collection chosen by DefinitionType. An
		/// update with no OrigVersion is treated as new and its deserialized definition is
		/// appended; otherwise the first item with the same SeriesId is replaced. Nothing changes
		/// when no item matches or deserialization yields null. The callback then gets null, also
		/// for a type handled by none of the branches.
		/// </summary>
		private static void ApplyDefinition(GetDefinitionVars v, GetDefinitionResponse response)
		{
			TelraRixApp app = (TelraRixApp)Application.Current;
			UpdateInfo update = v.Update;

			if (update.DefinitionType == DefinitionTypes.SearchSite)
			{
				if (update.OrigVersion == null)
				{
					// The deserialized result is appended as returned, without a null check.
					app.SearchSites.Add(response.SerializedDefinition.DeserializeFromString<SearchSite>());
				}
				else
				{
					// Stops at the first SeriesId match; any later item with the same SeriesId
					// keeps its old definition.
					for (int i = 0; i < app.SearchSites.Count; i++)
					{
						if (app.SearchSites[i].SeriesId == update.SeriesId)
						{
							SearchSite site = response.SerializedDefinition.DeserializeFromString<SearchSite>();

							if (site != null)
							{
								app.SearchSites[i] = site;
							}

							break;
						}
					}
				}
			}
			else if (update.DefinitionType == DefinitionTypes.FormatEnding)
			{
				if (update.OrigVersion == null)
				{
					app.FormatEndings.Add(response.SerializedDefinition.DeserializeFromString<FormatEnding>());
				}
				else
				{
					for (int i = 0; i < app.FormatEndings.Count; i++)
					{
						if (app.FormatEndings[i].SeriesId == update.SeriesId)
						{
							FormatEnding formatEnding = response.SerializedDefinition.DeserializeFromString<FormatEnding>();

							if (formatEnding != null)
							{
								app.FormatEndings[i] = formatEnding;
							}

							break;
						}
					}
				}
			}
			else if (update.DefinitionType == DefinitionTypes.PluginSite)
			{
				if (update.OrigVersion == null)
				{
					app.PluginSites.Add(response.SerializedDefinition.DeserializeFromString<PluginSite>());
				}
				else
				{
					for (int i = 0; i < app.PluginSites.Count; i++)
					{
						if (app.PluginSites[i].SeriesId == update.SeriesId)
						{
							PluginSite pluginSite = response.SerializedDefinition.DeserializeFromString<PluginSite>();

							if (pluginSite != null)
							{
								app.PluginSites[i] = pluginSite;
							}

							break;
						}
					}
				}
			}
			else if (update.DefinitionType == DefinitionTypes.ProxySite)
			{
				if (update.OrigVersion == null)
				{
					app.ProxySites.Add(response.SerializedDefinition.DeserializeFromString<ProxySite>());
				}
				else
				{
					for (int i = 0; i < app.ProxySites.Count; i++)
					{
						if (app.ProxySites[i].SeriesId == update.SeriesId)
						{
							ProxySite proxySite = response.SerializedDefinition.DeserializeFromString<ProxySite>();

							if (proxySite != null)
							{
								app.ProxySites[i] = proxySite;
							}

							break;
						}
					}
				}
			}

			if (v.Callback != null)
			{
				v.Callback.Invoke(null);
			}
		}

		/// <summary>
		/// Transport failure handler: retries per RunAgain, otherwise logs an error event and
		/// passes the exception to the callback.
		/// </summary>
		private static void ErrorGetDefinition(Exception ex, GetDefinitionVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackGetDefinition(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10008, TrackerData.DecodeString6(2142989824), EventLevels.Error, TrackerData.DecodeString2(306486685), TrackerData.DecodeString5(30271985), null, ex, null, null, TrackerData.DecodeString6(2142989831), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback.Invoke(ex);
			}
		}

		/// <summary>
		/// Bad-reply handler for GetDefinition, including the null exception used for empty
		/// replies.
		/// </summary>
		private static void ErrorInGetDef(Exception ex, GetDefinitionVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackGetDefinition(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10009, TrackerData.DecodeString5(30271984), EventLevels.Error, TrackerData.DecryptString3(1354512486), TrackerData.DecodeString3(361327612), null, ex, null, null, TrackerData.DecodeString5(30271761), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback.Invoke(ex);
			}
		}

		/// <summary>
		/// Queues a subscription options request at Highest priority; the callback gets the
		/// collection or an exception.
		/// </summary>
		public static void GetSubscriptionOptions(GetSubscriptionOptionsCallback callback)
		{
			((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackGetSubscriptionOptions, new GetSubscriptionOptionsVars { Callback = callback, Pass = 1 }, WorkItemPriority.Highest);
		}

		/// <summary>
		/// Reuses ConnectRequest as the request type, filled with identity values, version info, a
		/// fixed text, culture and UTC offset, but with no connect type or torrent data.
		/// </summary>
		private static object CallbackGetSubscriptionOptions(object obj)
		{
			GetSubscriptionOptionsVars v;
			TelraRixApp app = (TelraRixApp)Application.Current;

			v = (GetSubscriptionOptionsVars)obj;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString(1703544271));

			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			IClientChannel channel = service as IClientChannel;

			try
			{
				string strMessage;
				string getSubscriptionOptionsResult;

				channel.OperationTimeout = TimeSpan.FromSeconds(Properties.Settings.Default.ServiceChannelTimeout);

				ConnectRequest request = new ConnectRequest();

				LongToSizeConverter.SetHardwareId(request, app.SearchQuery, 269, 316);
				MainWindow2.SetMobo(request, app.FilterText, 944, 1023);
				HoverBubble.SetOsSerial(request, app.SavePath, 724, 730);
				LongToSizeConverter.SetHardwareId(request, app.ProxyHost, 976, 994);
				LongToSizeConverter.SetHardwareId(request, app.UserName, 17, 34);
				ScalingHost.SetMac(request, app.UserEmail, 291, 298);
				SearchEngineInfo.SetTrVersion(request, AppActions.CreateVersionInfo(true), 512, 515);
				ElementAccessors.AssignRequestField(request, TrackerData.DecodeString5(30271987), 46, 66);
				request.CultureCode = Thread.CurrentThread.CurrentCulture.ToString();
				request.UtcOffset = DateTimeOffset.Now.Offset;

				SendMessage requestMessage = new SendMessage();
				requestMessage.Method = TrackerData.DecodeString2(306486538);
				requestMessage.Message = request.SerializeToString();
				strMessage = requestMessage.SerializeToString();

				strMessage = CryptoHelper.Encrypt(strMessage);

				getSubscriptionOptionsResult = service.Message(strMessage);

				ExecuteGetSubscriptionOptionsCallback(getSubscriptionOptionsResult, null, v);
			}
			catch (Exception ex)
			{
				channel.Abort();
				ExecuteGetSubscriptionOptionsCallback(null, ex, v);
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}

			return null;
		}

		private static void ExecuteGetSubscriptionOptionsCallback(string result, Exception ex, GetSubscriptionOptionsVars v)
		{
			string userOptions;
			ObservableCollection<Subscription> cr;

			if (Application.Current == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorGetSubscriptionOptions(ex, v);

				return;
			}

			try
			{
				//no result
				if (String.IsNullOrEmpty(result))
				{
					ErrorInGetSubOptions(null, v);

					return;
				}

				userOptions = CryptoHelper.Decrypt(result);

				if (String.IsNullOrEmpty(userOptions))
				{
					ErrorInGetSubOptions(null, v);

					return;
				}

				cr = null;

				try
				{
					cr = userOptions.DeserializeFromString<ObservableCollection<Subscription>>();
				}
				catch (Exception ocex)
				{
					ErrorInGetSubOptions(ocex, v);
					return;
				}

				// An empty collection counts as a bad reply, and with a null exception RunAgain
				// retries it up to the pass limit. A null result throws here and reaches the catch
				// below.
				if (cr.Count < 1)
				{
					ErrorInGetSubOptions(null, v);
					return;
				}

				AppActions.DispatchEvent(new Event(10010, TrackerData.DecodeString(1703544268), EventLevels.Debug, TrackerData.DecodeString5(30271989), TrackerData.DecodeString2(306486539), null, null, null, null, TrackerData.DecodeString(1703544267), null), false, false, true);

				if (v.Callback != null)
				{
					v.Callback(cr, null);
				}
			}

			catch (Exception getex)
			{
				ErrorInGetSubOptions(getex, v);
			}
		}

		/// <summary>
		/// Logs its final event at Debug level with IsCommonProblem deciding the first flag, then
		/// calls back with null.
		/// </summary>
		private static void ErrorGetSubscriptionOptions(Exception ex, GetSubscriptionOptionsVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackGetSubscriptionOptions(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10011, TrackerData.DecodeString(1703544269), EventLevels.Debug, TrackerData.DecodeString5(30271989), TrackerData.DecodeString2(306486540), null, ex, null, null, TrackerData.DecodeString(1703544267), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback(null, ex);
			}
		}

		private static void ErrorInGetSubOptions(Exception ex, GetSubscriptionOptionsVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackGetSubscriptionOptions(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10012, TrackerData.DecodeString2(306486541), EventLevels.Debug, TrackerData.DecodeString3(361327463), TrackerData.DecryptString3(1354512522), null, ex, null, null, TrackerData.DecodeString2(306486537), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback(null, ex);
			}
		}

		/// <summary>
		/// Sends an email request through the service on the caller's thread, splitting it into
		/// pages when its encrypted form exceeds Statics.emailLength. Returns true only when every
		/// queued page reports success. Returns false when encryption fails, when the body cannot
		/// be cut into chunks of at least one character, or when any page fails; if no page got
		/// through, a fixed notice email is also attempted.
		/// </summary>
		public static bool SendErrorEmail(string subject, string body, string from, string to, bool isHtml, bool forced, bool crash, int lastId)
		{
			EmailRequest e;
			string errorResult = null;
			List<EmailRequest> queue;

			e = new EmailRequest();
			e.Subject = subject;
			e.Body = body;
			e.From = from;
			e.To = to;
			TrayNotification.SetIsHtml(e, isHtml, 467, 387);
			MainWindow5.SetCrashFlag(e, crash, 41, 22);
			FilterItem.SetIsForced(e, forced, 993, 1015);
			e.TRVersion = AppActions.CreateVersionInfo(true);
			e.LastId = lastId;

			// Encryption here only measures size: errorResult receives the encrypted text, and a
			// false return ends the method before anything is queued.
			if (AppActions.TryEncryptMessage(e.SerializeToString(), out errorResult, crash) == false)
			{
				return false;
			}

			queue = new List<EmailRequest>();

			//if the email is in one simple piece
			if (errorResult.Length <= Statics.emailLength)
			{
				// The unsplit request is sent as it is.
				queue.Add(e);
			}
			else
			{
				//else, break the email up into pages
				double pages = Math.Round((double)errorResult.Length / Statics.emailLength);
				// pages starts at the encrypted length divided by the limit, rounded by
				// Math.Round's default to-even rule; the length is over the limit, so it is at
				// least 1. Example: a limit of 1000 and 2600 encrypted characters give 3 pages.
				bool tooLong;

				// Each round clears the queue and re-splits the original body into pages chunks;
				// if any encrypted page is still over the limit, pages grows by one and the round
				// repeats.
				do
				{
					queue.Clear();

					string bodyLast = body;
					// chunkSize is the body length divided by pages, rounded and parsed back to an
					// int. Example: an 1800-character body with 3 pages gives 600-character
					// chunks, and after one overflow 4 pages give 450. A body no longer than half
					// the page count, such as 1 character with 3 pages, rounds to 0 and the method
					// returns false.
					double pageLength = Math.Round((double)bodyLast.Length / pages);
					int chunkSize = MainWindow3.ParseInt32(pageLength.ToString(), int.MinValue, 522, 558);

					if (chunkSize < 1)
					{
						return false;
					}
					List<string> l = new List<string>();

					//split big strings into small strings
					while (bodyLast.Length > 0)
					{
						// The last piece takes whatever remains, so there can be more pieces than
						// pages: a 1000-character body with 3 pages gives chunks of 333 and four
						// pieces, the last of 1 character.
						if (bodyLast.Length <= chunkSize)
						{
							l.Add(bodyLast);
							bodyLast = String.Empty;
						}
						else
						{
							l.Add(bodyLast.Substring(0, chunkSize));
							bodyLast = bodyLast.Substring(chunkSize);
						}
					}

					tooLong = false;
					// One batch id per round ties the pages together: each page body starts with
					// it and a fixed separator, and each subject starts with the page index,
					// counting from 0.
					string batchId = Guid.NewGuid().ToString();

					for (int i = 0; i < l.Count; i++)
					{
						errorResult = null;

						EmailRequest page = new EmailRequest();
						page.Subject = i.ToString() + subject;
						page.Body = batchId + TrackerData.DecryptString4(481312167) + l[i];
						page.From = from;
						page.To = to;
						TrayNotification.SetIsHtml(page, isHtml, 716, 668);
						page.TRVersion = AppActions.CreateVersionInfo(true);
						FilterItem.SetIsForced(page, forced, 721, 711);
						MainWindow5.SetCrashFlag(page, crash, 971, 1012);
						page.LastId = lastId;

						// e now holds the page; in this branch the full original request is never
						// sent.
						e = page;

						if (AppActions.TryEncryptMessage(e.SerializeToString(), out errorResult, crash) == false)
						{
							return false;
						}

						// The size check uses the whole encrypted page, including subject, batch
						// id and other fields, so a page can overflow even though its body chunk
						// is below the limit.
						if (errorResult.Length > Statics.emailLength)
						{
							tooLong = true;
							break;
						}

						//enqueue the email
						queue.Add(e);
					}

					if (tooLong)
					{
						pages++;
					}
				}
				while (tooLong);
			}

			bool problem = false,
				sent = false;

			// Pages are sent one after another on this thread. SendEmail completes before
			// returning, so pageSent is already set when it is read; if Application.Current is
			// null the callback never runs and the page counts as failed.
			foreach (EmailRequest email in queue)
			{
				try
				{
					bool pageSent = false;
					SendEmail(email, (success, error) => { pageSent = success; });

					if (pageSent)
					{
						sent = true;
					}
					else
					{
						problem = true;
					}
				}
				catch
				{
					problem = true;
				}
			}

			if (!problem)
			{
				return true;
			}

			// The notice is sent only when no page got through; with partial delivery the method
			// simply returns false. The notice has no callback, and its exceptions are swallowed.
			if (!sent)
			{
				try
				{
					EmailRequest notice = new EmailRequest();
					notice.Subject = TrackerData.DecodeString3(361327615);
					notice.Body = TrackerData.DecryptString(747579900);
					notice.From = TrackerData.DecodeString2(306486542);
					notice.To = TrackerData.DecryptString2(1140769391);
					notice.TRVersion = AppActions.CreateVersionInfo(true);
					notice.LastId = lastId;

					SendEmail(notice, null);
				}
				catch
				{
				}
			}

			return false;
		}

		/// <summary>
		/// Runs the send synchronously, unlike the queued operations, starting at pass 1.
		/// </summary>
		static void SendEmail(EmailRequest emailInfo, SendEmailCallback callback)
		{
			CallbackSendEmail(new SendEmailVars() { EmailInfo = emailInfo, Callback = callback, Pass = 1 });
		}

		/// <summary>
		/// Sends the email envelope and ignores the reply text; a call that completes without an
		/// exception counts as success.
		/// </summary>
		static void CallbackSendEmail(object obj)
		{
			SendEmailVars v = (SendEmailVars)obj;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString5(30271986));
			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			IClientChannel channel = service as IClientChannel;

			try
			{
				string strMessage;

				SendMessage requestMessage = new SendMessage();
				requestMessage.Method = TrackerData.DecryptString2(1140769388);
				requestMessage.Message = v.EmailInfo.SerializeToString();
				strMessage = requestMessage.SerializeToString();

				strMessage = CryptoHelper.Encrypt(strMessage);

				service.Message(strMessage);

				ExecuteSendEmailCallback(null, v);
			}
			catch (Exception ex)
			{
				channel.Abort();
				ExecuteSendEmailCallback(ex, v);
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}
		}

		/// <summary>
		/// Success logs a debug event and reports true; when Application.Current is null the
		/// callback is never called.
		/// </summary>
		static void ExecuteSendEmailCallback(Exception ex, SendEmailVars v)
		{
		    if (Application.Current == null)
		    {
		        return;
		    }

		    if (ex != null)
			{
				ErrorSendEmail(ex, v);
				return;
			}

			AppActions.DispatchEvent(new Event(10013, TrackerData.DecryptString2(1140769389), EventLevels.Debug, TrackerData.DecryptString(747579901), TrackerData.DecryptString4(481312164), null, null, null, null, TrackerData.DecryptString2(1140769409), null), false, false, true);

			if (v.Callback != null)
			{
				v.Callback(true, null);
			}
		}

		/// <summary>
		/// Retries while RunAgain allows; the final failure is logged at Debug level and reported
		/// as false.
		/// </summary>
		static void ErrorSendEmail(Exception ex, SendEmailVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackSendEmail(v);
				return;
			}

			AppActions.DispatchEvent(new Event(10014, TrackerData.DecodeString6(2142989827), EventLevels.Debug, TrackerData.DecodeString2(306486685), TrackerData.DecodeString5(30271981), null, ex, null, null, TrackerData.DecodeString6(2142989831), null), !IsCommonProblem(ex), false, true);

			if (v.Callback != null)
			{
				v.Callback(false, ex);
			}
		}

		/// <summary>
		/// Queues an arbitrary method/message pair at Normal priority, below the Highest used by
		/// the other queued operations; the callback gets the decrypted reply text or an exception.
		/// </summary>
		public static void SendMessage(string method, string message, SendMessageCallback callback)
		{
			((TelraRixApp)Application.Current).SmallWorkerPool.QueueWorkItem(CallbackSendMessage, new SendMessageVars() { Pass = 1, Callback = callback, Method = method, Message = message }, WorkItemPriority.Normal);
		}

		/// <summary>
		/// The message is placed into the envelope exactly as given, and only the envelope is
		/// serialized and encrypted.
		/// </summary>
		static object CallbackSendMessage(object obj)
		{
			SendMessageVars v = (SendMessageVars)obj;

			AppActions.LogTypedEvent(LogTypes.serverEvent, TrackerData.DecodeString(1703544274) + v.Method);

			SVC.IServices service = AppActions.CreateServiceClient(v.Pass);

			IClientChannel channel = service as IClientChannel;

			try
			{
				string strMessage;
				string messageResult;

				SendMessage requestMessage = new SendMessage();
				requestMessage.Method = v.Method;
				requestMessage.Message = v.Message;
				strMessage = requestMessage.SerializeToString();

				strMessage = CryptoHelper.Encrypt(strMessage);

				messageResult = service.Message(strMessage);

				ExecuteSendMessageCallback(messageResult, null, v);
			}
			catch (Exception ex)
			{
				channel.Abort();
				ExecuteSendMessageCallback(null, ex, v);
			}
			finally
			{
				if (channel != null)
				{
					channel.Dispose();
				}
			}

			return null;
		}

		/// <summary>
		/// An empty reply ends without a callback or a retry, and a decryption exception goes to
		/// ErrorSend. None of the SendMessage handlers dispatches an event.
		/// </summary>
		static void ExecuteSendMessageCallback(string result, Exception ex, SendMessageVars v)
		{
			string messageResultFinal;

			if (Application.Current == null)
			{
				return;
			}

			if (ex != null)
			{
				ErrorSendMessage(ex, v);
				return;
			}

			try
			{
				if (String.IsNullOrEmpty(result))
				{
					return;
				}

				messageResultFinal = CryptoHelper.Decrypt(result);

				if (v.Callback != null)
				{
					v.Callback(messageResultFinal, null);
				}
			}
			catch (Exception geterr)
			{
				ErrorSend(geterr, v);
			}
		}

		/// <summary>
		/// Transport failures: retry per RunAgain, otherwise call back with null and the exception.
		/// </summary>
		static void ErrorSendMessage(Exception ex, SendMessageVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackSendMessage(v);
				return;
			}

			if (v.Callback != null)
			{
				v.Callback(null, ex);
			}
		}

		/// <summary>
		/// Same as ErrorSendMessage but reached from reply handling, including exceptions thrown by
		/// the callback itself, so a message can be sent again after the callback has already run.
		/// </summary>
		static void ErrorSend(Exception ex, SendMessageVars v)
		{
			if (Application.Current == null)
			{
				return;
			}

			if (RunAgain(ex, v.Pass) == true)
			{
				v.Pass++;
				CallbackSendMessage(v);
				return;
			}

			if (v.Callback != null)
			{
				v.Callback(null, ex);
			}
		}

		/// <summary>
		/// Returns Delegate.Combine(first, second) once key1 XOR key2 equals 100, for example key1
		/// 6 and key2 98; the loop has no body, so with any other pair the call never returns.
		/// </summary>
		internal static Delegate CombineDelegates(Delegate first, Delegate second, int key1, int key2)
		{
			while ((key2 ^ key1) != 100)
			{
			}

			return Delegate.Combine(first, second);
		}

		/// <summary>
		/// Chooses by key1 XOR key2: 70 gives Green and 71 gives Transparent; any other value keeps
		/// the while(true) loop running and the method never returns.
		/// </summary>
		internal static SolidColorBrush GetStatusBrush(int key1, int key2)
		{
			while (true)
			{
				switch (key2 ^ key1)
				{
					case 70:
						return Brushes.Green;
					case 71:
						return Brushes.Transparent;
				}
			}
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 91. EndsWith(string) compares using the current culture.
		/// </summary>
		internal static bool EndsWithText(string text, string ending, int key1, int key2)
		{
			while ((key2 ^ key1) != 91)
			{
			}

			return text.EndsWith(ending);
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 112 before the setting's Name is returned.
		/// </summary>
		internal static string GetSettingName(System.Configuration.SettingsPropertyValue value, int key1, int key2)
		{
			while ((key2 ^ key1) != 112)
			{
			}

			return value.Name;
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 121; Math.Abs keeps NaN as NaN.
		/// </summary>
		internal static double GetAbsoluteValue(double value, int key1, int key2)
		{
			while ((key2 ^ key1) != 121)
			{
			}

			return Math.Abs(value);
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 14 before returning Blue.
		/// </summary>
		internal static SolidColorBrush GetFallbackBrush(int key1, int key2)
		{
			while ((key2 ^ key1) != 14)
			{
			}

			return Brushes.Blue;
		}

		/// <summary>
		/// Also needs key1 XOR key2 to be 14; returns the definition's IsDeprecated flag.
		/// </summary>
		internal static bool IsDeprecatedDefinition(DefinitionBase definition, int key1, int key2)
		{
			while ((key2 ^ key1) != 14)
			{
			}

			return definition.IsDeprecated;
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 109 before the InputField is read.
		/// </summary>
		internal static InputFields GetInputField(DefinitionPropertyInfo info, int key1, int key2)
		{
			while ((key2 ^ key1) != 109)
			{
			}

			return info.InputField;
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 106 before the Stretch is assigned.
		/// </summary>
		internal static void SetImageStretch(System.Windows.Controls.Image image, Stretch stretch, int key1, int key2)
		{
			while ((key2 ^ key1) != 106)
			{
			}

			image.Stretch = stretch;
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 83. Convert.ToDateTime parses with the current culture,
		/// returns DateTime.MinValue for a null string and throws FormatException for text it
		/// cannot read.
		/// </summary>
		internal static DateTime ParseDateTime(string text, int key1, int key2)
		{
			while ((key2 ^ key1) != 83)
			{
			}

			return Convert.ToDateTime(text);
		}

		/// <summary>
		/// key1 XOR key2 of 19 returns MachineId and 20 returns UserId; any other value loops
		/// without returning.
		/// </summary>
		internal static long GetConnectId(ConnectResponse response, int key1, int key2)
		{
			while (true)
			{
				switch (key2 ^ key1)
				{
					case 19:
						return response.MachineId;
					case 20:
						return response.UserId;
				}
			}
		}

		/// <summary>
		/// Needs key1 XOR key2 to be 58; EndConnect completes the pending connect and throws if the
		/// connection failed.
		/// </summary>
		internal static void EndSocketConnect(System.Net.Sockets.Socket socket, IAsyncResult result, int key1, int key2)
		{
			while ((key2 ^ key1) != 58)
			{
			}

			socket.EndConnect(result);
		}
	}
}
