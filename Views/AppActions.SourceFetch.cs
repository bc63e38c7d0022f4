/*
 * Downloads the page at an address and passes its text to a callback, reading every input from the
 * state object. Empty bodies, and pages that the proxy or the site flags as errors, each raise a
 * debug event and call the callback with nulls. If the body contains a certain marker, the site is
 * switched to IP addressing and the same request is queued again, unless the site was already
 * using IP. Otherwise, for matching addresses or proxies, some regex matches are replaced with a
 * prefix plus their base64-decoded text before the callback gets the source. Exceptions go to
 * OnGetSourceFailed instead.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text.RegularExpressions;
using System.Windows;
using TelraRix.Extension;

namespace Views {
	public static partial class AppActions {
		/// <summary>
		/// Returns null on every path. Results reach the caller only through the callback or
		/// OnGetSourceFailed.
		/// </summary>
		private static Object FetchSource(Object state) {
			// With no running WPF Application, nothing is fetched and the callback is never
			// called.
			if(Application.Current == null)
				return null;

			// The cast is outside the try, so a state of the wrong type throws to the caller
			// rather than reaching OnGetSourceFailed.
			TelraRix.GetSourceStruct getSourceStruct = (TelraRix.GetSourceStruct)state;

			String address = getSourceStruct.Address;
			TelraRix.Definition.ProxySite proxySite = getSourceStruct.Proxy;
			TelraRix.Definition.SearchSite site = getSourceStruct.Site;
			Boolean multiPass = getSourceStruct.MultiPass;
			Int32 pass = getSourceStruct.Pass;
			TelraRix.ThreadPoolTypes threadType = getSourceStruct.ThreadPoolType;
			TelraRix.PostGetSource callback = getSourceStruct.Callback;

			String result = null;

			try {
				HttpWebRequest httpWebRequest = (HttpWebRequest)WebRequest.Create(address);
				httpWebRequest.KeepAlive = false;
				httpWebRequest.ProtocolVersion = HttpVersion.Version10;
				httpWebRequest.Referer = address;
				httpWebRequest.AllowAutoRedirect = true;
				httpWebRequest.MaximumAutomaticRedirections = 10;
				httpWebRequest.UserAgent = TelraRix.TrackerData.DecryptString(747579843);
				httpWebRequest.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
				httpWebRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;

				// Both settings are in seconds. For example, SearchTimeout 20 plus
				// SearchTimeoutAddSeconds 10 gives 30000 ms for proxied or matching addresses, and
				// 20000 ms otherwise.
				if(MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(address, 700, 683), TelraRix.TrackerData.DecryptString3(1354512572), true, 1008, 971)
					|| MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(address, 590, 601), TelraRix.TrackerData.DecodeString3(361327513), true, 960, 1019)
					|| proxySite != null) {
					httpWebRequest.Timeout = TelraRix.Properties.Settings.Default.SearchTimeout * 1000 + TelraRix.Properties.Settings.Default.SearchTimeoutAddSeconds * 1000;
				}
				else {
					httpWebRequest.Timeout = TelraRix.Properties.Settings.Default.SearchTimeout * 1000;
				}

				// StreamReader detects the encoding from byte order marks and falls back to UTF-8.
				// The whole body is held in memory.
				using(WebResponse webResponse = httpWebRequest.GetResponse()) {
					using(Stream stream = webResponse.GetResponseStream()) {
						using(StreamReader streamReader = new StreamReader(stream)) {
							result = streamReader.ReadToEnd();
						}
					}
				}

				if(String.IsNullOrEmpty(result)) {
					DispatchEvent(new TelraRix.Event(9098, TelraRix.TrackerData.DecodeString(1703544298), TelraRix.EventLevels.Debug, HowOftenToVisibilityConverter.GetDefinitionName(site, 817, 895), TelraRix.TrackerData.DecodeString4(1906302404), null, null, site, null, address, null), true, false, true);
					if(callback != null) {
						callback(null, null);
					}
					return null;
				}

				// The proxy check runs before the site check, so a proxy error page is reported as
				// a proxy event, not as a site error.
				if(proxySite != null && TelraRix.DefinitionManager.HasError(proxySite, result, 33, 41)) {
					DispatchEvent(new TelraRix.Event(9199, TelraRix.TrackerData.DecryptString4(481312146), TelraRix.EventLevels.Debug, HowOftenToVisibilityConverter.GetDefinitionName(site, 216, 150), TelraRix.TrackerData.DecryptString3(1354512547), null, null, site, null, address, null), true, false, true);
					if(callback != null) {
						callback(null, null);
					}
					return null;
				}

				if(site != null && NullableBoolToIntConverter.SiteContainsError(site, result, 19, 8)) {
					DispatchEvent(new TelraRix.Event(9099, TelraRix.TrackerData.DecodeString(1703544298), TelraRix.EventLevels.Debug, HowOftenToVisibilityConverter.GetDefinitionName(site, 855, 793), TelraRix.TrackerData.DecodeString4(1906302403), null, null, site, null, address, null), true, false, true);
					if(callback != null) {
						callback(null, null);
					}
					return null;
				}

				if(site != null && MainWindow5.ContainsText(result, TelraRix.TrackerData.DecodeString(1703544299), true, 738, 729)) {
					// If the site already uses IP, the marker means the retry also failed, so the
					// request ends here instead of looping.
					if(TelraRix.Debug.GetUseIP(site, 211, 239)) {
						DispatchEvent(new TelraRix.Event(9097, TelraRix.TrackerData.DecryptString4(481312146), TelraRix.EventLevels.Debug, HowOftenToVisibilityConverter.GetDefinitionName(site, 266, 324), TelraRix.TrackerData.DecryptString3(1354512546), null, null, site, null, address, null), true, false, true);
						if(callback != null) {
							callback(null, null);
						}
					}
					else {
						// The flag is set before the request is queued again, so a second hit on
						// the marker takes the branch above rather than requeueing forever.
						MainWindow3.SetUseIP(site, true, 926, 908);
						address = TelraRix.SearchSiteExtensions.PerformURLToIP(site, address);
						QueueSourceRequest(address, proxySite, site, multiPass, pass, threadType, callback);
					}
					return null;
				}

				String source = result;

				// Edits go into the copy in source, while the matches are read from result.
				if((proxySite != null && MainWindow5.ContainsText(SubscriptionDialog.GetParentDirectory(HowOftenToVisibilityConverter.GetDefinitionName(proxySite, 762, 692), 96, 119), TelraRix.TrackerData.DecryptString4(481312147), true, 526, 565))
					|| MainWindow3.ContainsOrMatch(address.ToLower(), TelraRix.TrackerData.DecryptString(747579868), 297, 300)) {
					Regex flashVars = new Regex(TelraRix.TrackerData.DecryptString4(481312144), RegexOptions.Multiline | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
					MatchCollection matchCollection = flashVars.Matches(result);

					if(matchCollection != null && matchCollection.Count > 0) {
						// Match indices refer to result. Walking from the last match to the first
						// keeps the earlier indices valid after later spans change length.
						for(Int32 i = matchCollection.Count - 1; i >= 0; i--) {
							String flashVarsRaw = matchCollection[i].Groups[flashVars.GroupNumberFromName(TelraRix.TrackerData.DecryptString4(481312145))].Value.URLDecodeHttp();
							String flashVarsDecode = flashVarsRaw.SafeReplace(TelraRix.TrackerData.DecryptString2(1140769354), TelraRix.TrackerData.DecodeString4(1906302402), true).SafeReplace(TelraRix.TrackerData.DecryptString(747579869), TelraRix.TrackerData.DecryptString4(481312097), true).SafeReplace(TelraRix.TrackerData.DecodeString6(2142989860), TelraRix.TrackerData.DecodeString(1703544126), true);

							// Matches whose decoded text fails this pattern stay unchanged in
							// source.
							if(!Regex.IsMatch(flashVarsDecode, TelraRix.TrackerData.DecodeString6(2142989863), RegexOptions.CultureInvariant)) {
								continue;
							}

							String encodedVars = TelraRix.TrackerData.DecodeString2(306486624) + flashVarsDecode.FromBase64();
							source = source.Remove(matchCollection[i].Index, matchCollection[i].Length);
							// The inserted text goes at the match's start position, in place of
							// the removed span.
							source = source.Insert(matchCollection[i].Index, encodedVars);
						}
					}
				}

				// The callback gets the possibly rewritten source. The second argument is null on
				// this success path.
				if(callback != null) {
					callback(source, null);
				}
			}
			catch(Exception e) {
				// Network, timeout, HTTP error and decoding failures all end here with the
				// original struct, and the callback is not called.
				OnGetSourceFailed(getSourceStruct, e);
			}

			return null;
		}
	}
}
