/*
 * Turns a downloaded comments page into CommentData rows in a details window, using a
 * site-specific regular expression whose named groups supply each field. It then decides whether
 * to fetch another page, start a further pass, or settle the comment count and tab state.
 * ParseComments fills the window's observable collection. When a page yields no matches and
 * IsWithinPassLimit allows, it asks FetchCommentsPage for the next page; otherwise it hands over
 * to RefreshCommentView, which compares the list size with torrentData.NumOfComments and with the
 * count recorded before parsing. BuildRecoveryUrl separately appends encrypted purchase details to
 * a URL and opens it in a browser.
 */
using System;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using TelraRix;
using TelraRix.Extension;

namespace Views
{
    public static partial class AppActions
    {
        #region Methods (3) 

        // Public Methods (2) 

        public static void ParseComments(TorrentData torrentData, DetailsWindow detailsWindow, string html, int page, int pass, string errorReference)
        {
            // A site without a comment pattern is skipped entirely: no rows, no further fetch and
            // no tab update.
            if (String.IsNullOrEmpty(torrentData.Site.RgxComment))
            {
                return;
            }

            // With IgnorePatternWhitespace, literal spaces in the site pattern are ignored, so a
            // pattern must escape any whitespace it needs to match.
            Regex regex = new Regex(torrentData.Site.RgxComment, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace | RegexOptions.CultureInvariant);
            MatchCollection matchs = regex.Matches(html);

            // Taken before rows are added so that RefreshCommentView can tell whether this page
            // contributed anything.
            int previousCount = detailsWindow.CommentsList.Items.Count;

            if (matchs != null && matchs.Count > 0)
            {
                foreach (Match match in matchs)
                {
                    // One row per match. Each field is set only when the pattern defines that
                    // named group (GroupNumberFromName gives -1 otherwise) and the capture is
                    // non-empty, so absent fields keep their defaults.
                    CommentData cd = new CommentData();
                    cd.Parent = torrentData;

                    if (regex.GroupNumberFromName(Statics.Comments.SearchCommentData) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchCommentData)].Value))
                        cd.Username = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchCommentData)].Value.SafeClean();
                    if (regex.GroupNumberFromName(Statics.Comments.SearchAvatar) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAvatar)].Value))
                    {
                        cd.Avatar = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAvatar)].Value;
                        // An avatar starting with this prefix is treated as site-relative: its
                        // first character is dropped and the site's home page URL is prepended.
                        if (cd.Avatar.StartsWith("<unreadable>"))
                            cd.Avatar = cd.Parent.Site.HomePageURL + cd.Avatar.Substring(1);
                    }
                    if (regex.GroupNumberFromName(Statics.Comments.SearchLocation) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchLocation)].Value))
                        cd.Location = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchLocation)].Value.SafeClean().SafeFixEscapeCharacter();
                    if (regex.GroupNumberFromName(Statics.Comments.SearchStatus) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchStatus)].Value))
                        cd.Status = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchStatus)].Value.SafeClean().SafeFixEscapeCharacter();
                    if (regex.GroupNumberFromName(Statics.Comments.SearchReputation) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchReputation)].Value))
                        cd.Reputation = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchReputation)].Value.SafeClean();
                    // Age and posted date are exclusive: a non-empty age capture wins, and
                    // PostedDate is then not set from this match.
                    if (regex.GroupNumberFromName(Statics.Comments.SearchAge) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAge)].Value))
                        cd.Age = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAge)].Value.SafeClean().Trim();
                    else if (regex.GroupNumberFromName(Statics.Comments.SearchPostedDate) != -1 && !String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchPostedDate)].Value))
                    {
                        // default(DateTime) serves as the failed-parse value, so a date that
                        // ParseDate cannot read falls back to reading the age capture as a
                        // relative age.
                        cd.PostedDate = torrentData.Site.ParseDate(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchPostedDate)].Value.SafeClean());
                        if (cd.PostedDate == default(DateTime))
                        {
                            cd.PostedDate = torrentData.Site.ParseAgeToDate(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAge)].Value.SafeClean());

                            if (cd.PostedDate == default(DateTime))
                            {
                                // Both parsers failed, so a debug event records the site's date
                                // and age formats and the raw captures; the row is still added,
                                // with an unset date.
                                DispatchEvent(new Event(9058, NotificationService.SystemTaskChannel, EventLevels.Debug, System.Reflection.MethodBase.GetCurrentMethod().Name, TelraRix.Properties.Resources.Error_Site_Grab_Parse,
                                  null, null, torrentData.Site, torrentData.Format, errorReference,
                                  "" + torrentData.Site.RgxDateFormat + " OR " + torrentData.Site.RgxAgeFormat + "\n\nParse To: " + match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchPostedDate)].Value + " OR " + match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAge)].Value.SafeClean() + "\n\nMatch:\n"), true, false, true);
                            }
                        }

                        // A date in the future is taken to have been given without a year. For
                        // example, "Dec 30" parsed in January lands next December, so one year is
                        // subtracted.
                        if (cd.PostedDate > DateTime.Now)
                            cd.PostedDate = cd.PostedDate.AddYears(-1);

                        // A date still in the future after that shift is reset to the default
                        // value and reported, rather than kept.
                        if (cd.PostedDate > DateTime.Now)
                        {
                            cd.PostedDate = default(DateTime);
                            DispatchEvent(new Event(9094, NotificationService.SystemTaskChannel, EventLevels.Debug, System.Reflection.MethodBase.GetCurrentMethod().Name, TelraRix.Properties.Resources.Event_Site_Parsed_Date_after_current_Date,
                                null, null, torrentData.Site, torrentData.Format, errorReference,
                                TelraRix.Properties.Resources.Event_Site_Parsed_Date_after_current_Date_Desc + "\n\nParse: " + torrentData.Site.RgxDateFormat + " OR " + torrentData.Site.RgxAgeFormat + "\n\nParse To: " + match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchPostedDate)].Value + "\n" + match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchAge)].Value.SafeClean() + "\n\nMatch:\n"),
                                true, false, true);
                        }
                    }

                    if (regex.GroupNumberFromName(Statics.Comments.SearchScore) != -1)
                    {
                        // int.MinValue is passed as the fallback value for the conversion.
                        if (!String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchScore)].Value))
                            cd.Score = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchScore)].Value.SafeToInt32(int.MinValue);
                    }

                    if (regex.GroupNumberFromName(Statics.Comments.SearchComment) != -1)
                    {
                        // The comment text goes through SafeTrim, not the SafeClean used on the
                        // other text fields.
                        if (!String.IsNullOrEmpty(match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchComment)].Value))
                            cd.Comment = match.Groups[regex.GroupNumberFromName(Statics.Comments.SearchComment)].Value.SafeTrim().SafeFixEscapeCharacter();
                    }

                    ((ObservableCollection<CommentData>)detailsWindow.CommentsList.ItemsSource).Add(cd);
                }

                // Once the list holds any row, the filter control is collapsed.
                if (detailsWindow.CommentsList.Items.Count > 0)
                    detailsWindow.CommentsFilter.Visibility = Visibility.Collapsed;
            }
            else if (IsWithinPassLimit(page))
            {
                // An empty page within the pass limit moves on to the next page in the same pass.
                // Returning here skips RefreshCommentView, so the view is not settled on an empty
                // result.
                FetchCommentsPage(torrentData, detailsWindow, page + 1, pass);
                return;
            }

            // Reached after a page with matches, or after an empty page once the pass limit is
            // exceeded.
            RefreshCommentView(torrentData, detailsWindow, html, page, pass, previousCount, errorReference);
        }

        public static void BuildRecoveryUrl(PaymentSites paySite, bool isRecovery, bool isDonation, long purchaseId, string method, string paySign)
        {
            // The settings URL is the target unless isRecovery replaces it with a fixed one.
            string targetUrl = TelraRix.Properties.Settings.Default.RecoveryPurchaseUrl;

            if (isRecovery)
            {
                targetUrl = "<unreadable>";
            }

            // Joins, in fixed order and with the same separator: the app's ContentLength, version
            // info, payment site, donation flag, purchase id, method and signature. The joined
            // string is encrypted and appended after the query delimiter, so the receiving side
            // must split fields in this order.
            targetUrl = targetUrl + Limiters.Question + CryptoHelper.Encrypt(String.Concat(((TelraRixApp)Application.Current).ContentLength, Statics.Separators[1], CreateVersionInfo(true), Statics.Separators[1], paySite.ToString(), Statics.Separators[1], isDonation.ToString(Statics.culture), Statics.Separators[1], purchaseId.ToString(), Statics.Separators[1], method, Statics.Separators[1], paySign));
            OpenPageInBrowser(targetUrl);
        }

        // Private Methods (1) 

        private static void RefreshCommentView(TorrentData torrentData, DetailsWindow detailsWindow, string html, int page, int pass, int previousCount, string errorReference)
        {
            // The loaded rows meet or exceed the expected count.
            if (torrentData.NumOfComments <= detailsWindow.CommentsList.Items.Count)
            {
                if (detailsWindow.CommentsList.Items.Count > torrentData.NumOfComments)
                {
                    // More rows than expected: the expected count is raised to the actual count.
                    torrentData.NumOfComments = detailsWindow.CommentsList.Items.Count;
                    return;
                }

                // Equal and non-zero means loading is complete. Equal at zero falls through,
                // disabling the tab and re-initialising the window if that tab is selected.
                if (detailsWindow.CommentsList.Items.Count > 0)
                    return;

                detailsWindow.TrackersTab.IsEnabled = false;
                if (detailsWindow.MainTabs.SelectedItem == detailsWindow.TrackersTab)
                    detailsWindow.QueueInitialization();
                return;
            }

            // When the site's comments URL pattern contains this fixed substring, a later pass
            // that added rows restarts from page 1 with the pass number incremented.
            if (torrentData.Site.CommentsURLPattern.IndexOf("<unreadable>", StringComparison.OrdinalIgnoreCase) >= 0 && pass > 0 && previousCount != detailsWindow.CommentsList.Items.Count)
            {
                FetchCommentsPage(torrentData, detailsWindow, 1, pass + 1);
                return;
            }

            // Some rows were loaded, but fewer than expected, and no further pass is started; the
            // header text is replaced.
            if (detailsWindow.CommentsList.Items.Count > 0)
            {
                (detailsWindow.TrackersTab.Header as FilterItem).Text = "<unreadable>";
                // The debug event is dispatched only when the directory part of the site name
                // equals this fixed string.
                if (System.IO.Path.GetDirectoryName(torrentData.Site.Name) == "<unreadable>")
                {
                    DispatchEvent(new Event(9044, NotificationService.SystemTaskChannel, EventLevels.Debug, System.Reflection.MethodBase.GetCurrentMethod().Name, null,
                        null, null, torrentData.Site, torrentData.Format, errorReference, null), true, false, true);
                }
                return;
            }

            (detailsWindow.TrackersTab.Header as FilterItem).Text = "<unreadable>";
            // No rows at all: after the header change, a debug event is dispatched, then the tab
            // is disabled as in the zero-comment case above.
            DispatchEvent(new Event(9045, NotificationService.SystemTaskChannel, EventLevels.Debug, System.Reflection.MethodBase.GetCurrentMethod().Name, null,
                null, null, torrentData.Site, torrentData.Format, errorReference, null), true, false, true);

            detailsWindow.TrackersTab.IsEnabled = false;
            if (detailsWindow.MainTabs.SelectedItem == detailsWindow.TrackersTab)
                detailsWindow.QueueInitialization();
        }

        #endregion Methods 
    }
}
