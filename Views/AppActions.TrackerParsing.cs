/*
 * Turns a page source into tracker rows for the details window, using the tracker regex from the
 * torrent's site definition. Each regex match becomes a TrackerData linked to the torrent. Its
 * fields come from named groups in the match, and a fixed TrackerData value is used when a group
 * is missing or empty. The rows are appended to the grid's bound collection. If exactly one row
 * ends up in the grid and its tracker equals one specific value, all its text fields are
 * overwritten. With no matches, the files tab is disabled instead, and the trackers filter overlay
 * is collapsed afterwards unless the method returned early.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows.Media;

using TelraRix;

using System.Collections.ObjectModel;

using TelraRix.Extension;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// TrackersGrid.ItemsSource must already be an ObservableCollection&lt;TrackerData&gt;, or
        /// the cast in the add step throws. Rows are appended, never cleared, so a second call adds
        /// duplicates. An invalid pattern makes the Regex constructor throw. An empty RgxTracker
        /// leaves the overlay visible.
        /// </summary>
        public static void ParseTrackers(TorrentData torrent, DetailsWindow details, string source)
        {
            // Check That We Are Implementing A Tracker Request

            if (string.IsNullOrEmpty(torrent.Site.RgxTracker))
                return;

            // Create The Tracker Regex From The Site Definition

            var regex = new Regex(torrent.Site.RgxTracker, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace);

            // Search For Match Collections

            var matches = regex.Matches(source);

            // Do A Check For Null Objects And Any Found Matches

            if (matches != null && matches.Count > 0)
            {
                // Make The Tab Visible

                details.FilesTab.Visibility = System.Windows.Visibility.Visible;

                // Create An Integer To Iterate The List

                int index;

                // Create The Link Collection In Order To Iterate Properly

                for (index = 0; index < matches.Count; index++)
                {
                    // Instantiate A New Tracker Class

                    TrackerData tracker = new TrackerData();

                    // Parent keeps a reference back to the torrent this row was parsed for.
                    tracker.Parent = torrent;

                    // Determine The Indexers Of The Results

                    if (regex.GroupNumberFromName(TrackerData.DecodeString3(361327494)) != -1 && !string.IsNullOrEmpty(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecryptString2(1140769321))].Value))
                    {
                        // Set Last Checked Value

                        tracker.LastChecked = Regex.Replace(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecryptString4(481312242))].Value.SafeClean(), TrackerData.DecryptString(747579837), TrackerData.DecryptString4(481312243));
                    }
                    else
                    {
                        // The fallback applies in two cases: GroupNumberFromName returned -1
                        // because the pattern has no such group, or the group took part in the
                        // match but captured an empty string.
                        tracker.LastChecked = TrackerData.DecryptString3(1354512420);
                    }

                    // Each field repeats the same two-part test. The group must exist in the
                    // pattern, and this match must have captured non-empty text for it. An
                    // optional group that did not participate yields "" and so falls to the else
                    // branch.
                    if (regex.GroupNumberFromName(TrackerData.DecryptString2(1140769425)) != -1 && !string.IsNullOrEmpty(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecryptString(747579838))].Value))
                    {
                        // SafeClean is applied to every captured value before it is stored.
                        tracker.Seeders = matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString(1703544094))].Value.SafeClean();
                    }
                    else
                    {
                        // Like every other fallback, this stores a fixed TrackerData value rather
                        // than leaving the property unset.
                        tracker.Seeders = TrackerData.DecryptString2(1140769473);
                    }

                    if (regex.GroupNumberFromName(TrackerData.DecryptString4(481312184)) != -1 && !string.IsNullOrEmpty(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString(1703544065))].Value))
                    {
                        // Leechers follows the same path as Seeders: captured text is cleaned and
                        // stored as a string, with no numeric parsing.
                        tracker.Leechers = matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString2(306486758))].Value.SafeClean();
                    }
                    else
                    {
                        tracker.Leechers = TrackerData.DecryptString4(481312010);
                    }

                    if (regex.GroupNumberFromName(TrackerData.DecodeString6(2142989881)) != -1 && !string.IsNullOrEmpty(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString2(306486605))].Value))
                    {
                        // Downloads, like the other counts, is kept as text, so any cleaned
                        // capture is accepted.
                        tracker.Downloads = matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecryptString3(1354512577))].Value.SafeClean();
                    }
                    else
                    {
                        tracker.Downloads = TrackerData.DecodeString6(2142989994);
                    }

                    if (regex.GroupNumberFromName(TrackerData.DecodeString5(30271790)) != -1 && !string.IsNullOrEmpty(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecryptString3(1354512576))].Value))
                    {
                        // The tracker text read here is what the single-row check after the loop
                        // compares against.
                        tracker.Tracker = matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecryptString2(1140769334))].Value.SafeClean();
                    }
                    else
                    {
                        tracker.Tracker = TrackerData.DecodeString5(30271930);
                    }

                    // This field has no else branch. When the group is missing or empty,
                    // ForegroundColor keeps whatever TrackerData starts with.
                    if (regex.GroupNumberFromName(TrackerData.DecodeString3(361327545)) != -1 && !string.IsNullOrEmpty(matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString5(30271925))].Value))
                    {
                        // The cleaned, lowercased capture is compared to one value for Green, then
                        // to another for Red. Anything else gives Black, so a capture matching
                        // neither is shown in black.
                        tracker.ForegroundColor = matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString(1703544204))].Value.SafeClean().SafeToLower() == TrackerData.DecodeString(1703544205) ? Colors.Green : matches[index].Groups[regex.GroupNumberFromName(TrackerData.DecodeString6(2142989880))].Value.SafeClean().SafeToLower() == TrackerData.DecodeString6(2142989883) ? Colors.Red : Colors.Black;
                    }

                    // Add The Tracker To The Collection

                    ((ObservableCollection<TrackerData>)details.TrackersGrid.ItemsSource).Add(tracker);
                }

                // Finish Implementing The Tracker Results Into The Main Window

                if (details.TrackersGrid.Items != null)
                {
                    // Determine If Result Is Valid

                    if (details.TrackersGrid.Items.Count == 1)
                    {
                        // Items mirrors the bound collection, so the count of one includes rows
                        // left from earlier calls, not just this parse.
                        if ((details.TrackersGrid.Items[0] as TrackerData).Tracker == TrackerData.DecryptString4(481312240))
                        {
                            // Modify The Tracker And Download Link

                            (details.TrackersGrid.Items[0] as TrackerData).Tracker = TrackerData.DecodeString2(306486606);
                            (details.TrackersGrid.Items[0] as TrackerData).Downloads = TrackerData.DecryptString2(1140769473);
                            (details.TrackersGrid.Items[0] as TrackerData).LastChecked = TrackerData.DecodeString6(2142989994);
                            (details.TrackersGrid.Items[0] as TrackerData).Leechers = TrackerData.DecodeString3(361327412);
                            (details.TrackersGrid.Items[0] as TrackerData).Seeders = TrackerData.DecryptString(747579736);
                        }
                    }
                }
            }
            else
            {
                // The tab is disabled rather than hidden. The match branch sets only Visibility
                // and never IsEnabled.
                details.FilesTab.IsEnabled = false;

                if (details.MainTabs.SelectedItem == details.FilesTab)
                {
                    // Initialization is queued only while the user is on the tab that was just
                    // disabled.
                    details.QueueInitialization();
                }
            }

            // Hide The Semi-Transparency

            details.TrackersFilter.Visibility = System.Windows.Visibility.Collapsed;
        }
    }
}
