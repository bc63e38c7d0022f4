/*
 * Saves the torrent grid's column layout into the application settings. When IsLoading is set,
 * each column's actual width is stored in a per-column setting chosen by its header text. The
 * grid's selected index is then always copied into the application model. On the final pass, the
 * column display order is rebuilt as a separator-joined list of headers. Settings are persisted
 * only after every step succeeds. Any exception along the way is turned into a debug-level event
 * rather than propagating to the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Microsoft.Windows.Controls;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Properties;

namespace Views {

    public partial class MainWindow2 : MainWindow5, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Each of the four static helpers here returns or assigns exactly one member of its first
        /// argument. The result depends on nothing else.
        /// </summary>
        internal static bool IsPropertyHidden(DefinitionPropertyInfo info, int key1, int key2) {
            return info.IsHidden;
        }

        internal static void SetMobo(ConnectRequest request, string mobo, int key1, int key2) {
            request.Mobo = mobo;
        }

        internal static VersionTypes GetVersionType(Version2 version, int key1, int key2) {
            return version.VersionType;
        }

        internal static int GetStringLength(string text, int key1, int key2) {
            return text.Length;
        }

        /// <summary>
        /// The caller fills in Owner and the two flags before calling SaveColumnSettings. A null
        /// Owner makes the first grid access throw inside the try block, so it ends up as a
        /// reported event rather than a crash.
        /// </summary>
        private sealed class ColumnSaveState {
            public MainWindow2 Owner;
            public bool IsLoading;
            public bool IsFinalPass;

            /// <summary>
            /// The method is a no-op when there is no current application or no main window.
            /// Otherwise its work runs inside one try block, so a failure at any point skips all
            /// later steps, including the final save.
            /// </summary>
            public void SaveColumnSettings() {
                // Both checks return silently, leaving every setting untouched.
                if ((object)DoubleToStringConverter.GetCurrentApplication(645, 667) == null) {
                    return;
                }
                if ((object)SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(103, 121), 660, 678) == null) {
                    return;
                }
                // Values already assigned to Settings.Default before a failure stay changed in
                // memory. They are simply not written out by SaveSettings, because that call comes
                // last.
                try {
                    // Widths are captured only when this flag is true. The selected index and the
                    // column order below do not depend on it.
                    if (IsLoading) {
                        foreach (DataGridColumn column in this.Owner.TorrentGrid.Columns) {
                            string header = (string)RoverPanel.GetHeader(column, 142, 151);
                            // A column whose header is not a string makes GetHeader's result null
                            // here. That aborts the entire save.
                            if (header == null) {
                                throw new Exception(TrackerData.DecryptString(747579803));
                            }
                            // The header-to-id map is built once and cached in a static field, so
                            // every instance shares it. It is assigned only after all 19 entries
                            // are added, so a half-filled map is never cached.
                            if (ElementAccessors.CodeMapTwo == null) {
                                Dictionary<string, int> map = new Dictionary<string, int>(19);
                                map.Add(TrackerData.DecryptString(747579800), 0);
                                map.Add(TrackerData.DecodeString2(306486615), 1);
                                map.Add(TrackerData.DecryptString2(1140769303), 2);
                                map.Add(TrackerData.DecodeString6(2142989917), 3);
                                map.Add(TrackerData.DecodeString3(361327198), 4);
                                map.Add(TrackerData.DecryptString(747579801), 5);
                                map.Add(TrackerData.DecodeString2(306486440), 6);
                                map.Add(TrackerData.DecryptString2(1140769300), 7);
                                map.Add(TrackerData.DecodeString6(2142990020), 8);
                                map.Add(TrackerData.DecodeString3(361327185), 9);
                                map.Add(TrackerData.DecodeString(1703544094), 10);
                                map.Add(TrackerData.DecryptString2(1140769438), 11);
                                map.Add(TrackerData.DecodeString5(30271900), 12);
                                map.Add(TrackerData.DecryptString(747579802), 13);
                                map.Add(TrackerData.DecryptString3(1354512618), 14);
                                map.Add(TrackerData.DecodeString6(2142989916), 15);
                                map.Add(TrackerData.DecodeString4(1906302346), 16);
                                map.Add(TrackerData.DecodeString2(306486441), 17);
                                map.Add(TrackerData.DecryptString4(481312219), 18);
                                ElementAccessors.CodeMapTwo = map;
                            }
                            int id;
                            // A header that is not one of the 19 keys throws. Adding a column with
                            // a new header therefore needs a matching map entry and switch case.
                            if (!ElementAccessors.CodeMapTwo.TryGetValue(header, out id)) {
                                throw new Exception(TrackerData.DecryptString(747579803));
                            }
                            switch (id) {
                            case 0:
                                Settings.Default.lvTSite = HoverBubbleAdorner.GetActualWidth(column, 337, 332);
                                break;
                            case 1:
                                Settings.Default.lvTFormat = HoverBubbleAdorner.GetActualWidth(column, 837, 856);
                                break;
                            case 2:
                                Settings.Default.lvTRank = HoverBubbleAdorner.GetActualWidth(column, 513, 540);
                                break;
                            case 3:
                                Settings.Default.lvTTitle = HoverBubbleAdorner.GetActualWidth(column, 543, 514);
                                break;
                            // Ids 4 and 5 both write lvTIsBest. If the grid has both columns, the
                            // one later in Columns order overwrites the earlier width.
                            case 4:
                            case 5:
                                Settings.Default.lvTIsBest = HoverBubbleAdorner.GetActualWidth(column, 1018, 999);
                                break;
                            case 6:
                                Settings.Default.lvTPoints = HoverBubbleAdorner.GetActualWidth(column, 233, 244);
                                break;
                            case 7:
                                Settings.Default.lvTCategory = HoverBubbleAdorner.GetActualWidth(column, 345, 324);
                                break;
                            case 8:
                                Settings.Default.lvTAge = HoverBubbleAdorner.GetActualWidth(column, 37, 56);
                                break;
                            case 9:
                                Settings.Default.lvTSize = HoverBubbleAdorner.GetActualWidth(column, 916, 905);
                                break;
                            case 10:
                                Settings.Default.lvTSeeders = HoverBubbleAdorner.GetActualWidth(column, 733, 704);
                                break;
                            case 11:
                                Settings.Default.lvTLeechers = HoverBubbleAdorner.GetActualWidth(column, 909, 912);
                                break;
                            case 12:
                                Settings.Default.lvTRating = HoverBubbleAdorner.GetActualWidth(column, 76, 81);
                                break;
                            case 13:
                                Settings.Default.lvTVerified = HoverBubbleAdorner.GetActualWidth(column, 154, 135);
                                break;
                            case 14:
                                Settings.Default.lvTComments = HoverBubbleAdorner.GetActualWidth(column, 169, 180);
                                break;
                            case 15:
                                Settings.Default.lvTFiles = HoverBubbleAdorner.GetActualWidth(column, 249, 228);
                                break;
                            case 16:
                                Settings.Default.lvTSLRatio = HoverBubbleAdorner.GetActualWidth(column, 931, 958);
                                break;
                            case 17:
                                Settings.Default.lvTUploaded = HoverBubbleAdorner.GetActualWidth(column, 546, 575);
                                break;
                            case 18:
                                Settings.Default.lvTFinished = HoverBubbleAdorner.GetActualWidth(column, 359, 378);
                                break;
                            // Map values run from 0 to 18 and all are handled above. This branch
                            // only guards against a map entry without a case.
                            default:
                                throw new Exception(TrackerData.DecryptString(747579803));
                            }
                        }
                    }

                    ((TelraRixApp)(object)DoubleToStringConverter.GetCurrentApplication(975, 977)).model.lvTorrentsSelectedIndex = DateTimeToStringConverter2.GetSelectedIndex(this.Owner.TorrentGrid, 138, 177);

                    // The order string is rebuilt from empty. For each position from 0 to Count-1,
                    // the inner loop finds the column whose DisplayIndex equals that position.
                    // Example: columns Size, Title, Age with display indexes 2, 0, 1. Position 0
                    // picks Title, 1 picks Age and 2 picks Size, giving Title, Age, Size, each
                    // followed by the separator. The scan is quadratic in the column count.
                    if (this.IsFinalPass) {
                        Settings.Default.lvTColumnOrder = string.Empty;
                        for (int position = 0; position < this.Owner.TorrentGrid.Columns.Count; position++) {
                            foreach (DataGridColumn column in this.Owner.TorrentGrid.Columns) {
                                // The break keeps only the first column matching a position. A
                                // position with no matching column adds nothing.
                                if (HowOftenToVisibilityConverter.GetDisplayIndex(column, 267, 363) == position) {
                                    Settings settings = Settings.Default;
                                    // Header is cast directly to string here. A non-string header
                                    // throws and is reported through the catch.
                                    settings.lvTColumnOrder = string.Concat(settings.lvTColumnOrder, (string)column.Header, TrackerData.DecodeString5(30271903));
                                    break;
                                }
                            }
                        }
                        // When nothing was appended, the string is empty and Substring would be
                        // given a negative length. Otherwise this drops the last character of the
                        // trailing separator.
                        if (!string.IsNullOrEmpty(Settings.Default.lvTColumnOrder)) {
                            Settings.Default.lvTColumnOrder = Settings.Default.lvTColumnOrder.Substring(0, Settings.Default.lvTColumnOrder.Length - 1);
                        }
                    }

                    // Reached only when every earlier step succeeded.
                    AppActions.SaveSettings();
                } catch (Exception ex) {
                    // Failures are reported as a debug-level event with code 2015 and the caught
                    // exception attached. They are not rethrown.
                    AppActions.DispatchEvent(new Event(2015, TrackerData.DecodeString2(306486553), EventLevels.Debug, TrackerData.DecodeString3(361327184), null, null, ex, null, null, null, null), true, false, false);
                }
            }
        }

        private sealed partial class ColumnLoadState {
            /// <summary>
            /// All three fields are public with no initializer, so the two flags start false and
            /// Owner starts null until set by whoever creates the instance.
            /// </summary>
            public MainWindow2 Owner;
            public bool IsInitialized;
            public bool IsCancelled;
        }
    }
}
