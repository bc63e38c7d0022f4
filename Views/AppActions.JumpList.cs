/*
 * Builds the application's Windows jump list from user settings, and supplies helpers for version
 * labels, category ids, a pass limit and event reporting. BuildJumpList removes existing items
 * whose custom category matches a fixed string. It then optionally adds three link tasks and sets
 * the recent and frequent flags before applying. A failure in that final Apply is reported through
 * DispatchEvent, which records the event in app.events on the dispatcher thread and may pass it on
 * to QueueErrorReport. BuildLabelText builds on CreateVersionInfo, and categoryIds is a cache that
 * LookupCategoryId fills on its first call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Threading;

using Amib.Threading;

using Microsoft.Windows.Shell;

using TelraRix;

namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// Filled on the first LookupCategoryId call with a non-null key and reused after that; it
        /// maps 24 keys to ids 1 through 12, and several keys share one id.
        /// </summary>
        private static Dictionary<string, int> categoryIds;

        #region BuildJumpList()
        public static void BuildJumpList()
        {
            // Without a current application or a main window there is nothing to attach a jump
            // list to, so the method stops.
            if (Application.Current == null || SubscriptionWindow.GetMainWindow(Application.Current, 993, 979) == null)
            {
                return;
            }

            if (!TelraRix.Properties.Settings.Default.ShowQuickLinkInJumpList
                && !TelraRix.Properties.Settings.Default.ShowRecentTRFsInJumpList
                && !TelraRix.Properties.Settings.Default.ShowFrequentTRFsInJumpList)
            {
                // With all three settings off, null is passed as the jump list and nothing else is
                // built.
                MainWindow3.SetAppJumpList(Application.Current, null, 925, 967);
                return;
            }

            JumpList jumpList = MainWindow5.GetJumpList(Application.Current, 1023, 902);
            if (jumpList == null)
            {
                return;
            }

            if (jumpList.JumpItems != null && jumpList.JumpItems.Count > 0)
            {
                int i;
                // After a removal, i is decremented so the item that shifted into slot i is
                // checked next; without this, a matching item directly after another would be
                // skipped.
                for (i = 0; i < jumpList.JumpItems.Count; i++)
                {
                    if (FilterItem.AreStringsEqual(HoverBubbleAdorner.GetCustomCategory(jumpList.JumpItems[i], 368, 369), TrackerData.DecryptString4(481312148), 56, 117))
                    {
                        jumpList.JumpItems.Remove(jumpList.JumpItems[i]);
                        i--;
                    }
                }
            }

            if (TelraRix.Properties.Settings.Default.ShowQuickLinkInJumpList)
            {
                // Each task is given a URL from settings as its application path, plus a title, a
                // description, a shared custom category and icon index 0.
                JumpTask roverTask = new JumpTask();
                SearchEngineInfo.SetApplicationPath(roverTask, TelraRix.Properties.Settings.Default.TelraRix101Url, 821, 783);
                Debug.SetJumpTaskTitle(roverTask, TrackerData.DecodeString(1703544294), 118, 85);
                SizeRestoringWindow.SetJumpTaskDescription(roverTask, TrackerData.DecodeString2(306486634), 552, 635);
                RoverData.SetCustomCategory(roverTask, TrackerData.DecryptString3(1354512575), 541, 610);
                SizeRestoringWindow.SetJumpTaskDescription(roverTask, SearchFilterWindow.GetAssemblyLocation(TelraRixApp.LoadedAssembly, 369, 270), 671, 715);
                MainWindow4.SetIconIndex(roverTask, 0, 703, 721);

                JumpTask faqTask = new JumpTask();
                SearchEngineInfo.SetApplicationPath(faqTask, TelraRix.Properties.Settings.Default.FaqUrl, 83, 105);
                Debug.SetJumpTaskTitle(faqTask, TrackerData.DecodeString4(1906302407), 808, 779);
                SizeRestoringWindow.SetJumpTaskDescription(faqTask, TrackerData.DecryptString(747579845), 361, 314);
                RoverData.SetCustomCategory(faqTask, TrackerData.DecodeString(1703544295), 286, 353);
                SizeRestoringWindow.SetJumpTaskDescription(faqTask, SearchFilterWindow.GetAssemblyLocation(TelraRixApp.LoadedAssembly, 118, 9), 28, 72);
                MainWindow4.SetIconIndex(faqTask, 0, 395, 485);

                // This task uses the JumpTask properties directly rather than the helper calls
                // used for the two tasks above.
                JumpTask helpTask = new JumpTask();
                helpTask.ApplicationPath = TelraRix.Properties.Settings.Default.HelpUrl;
                helpTask.Title = TrackerData.DecryptString(747579846);
                helpTask.Description = TrackerData.DecodeString2(306486635);
                helpTask.CustomCategory = TrackerData.DecryptString2(1140769358);
                helpTask.IconResourcePath = TelraRixApp.LoadedAssembly.Location;

                // The three tasks are added and applied here. The recent and frequent flags are
                // set only afterwards, and jumpList is applied again below.
                JumpList quickLinks = JumpList.GetJumpList(Application.Current);
                quickLinks.JumpItems.Add(roverTask);
                quickLinks.JumpItems.Add(faqTask);
                quickLinks.JumpItems.Add(helpTask);
                quickLinks.Apply();
            }

            // Both flags are copied from settings on every call, so turning a setting off hides
            // that category the next time the list is built.
            jumpList.ShowRecentCategory = TelraRix.Properties.Settings.Default.ShowRecentTRFsInJumpList;
            jumpList.ShowFrequentCategory = TelraRix.Properties.Settings.Default.ShowFrequentTRFsInJumpList;
            try
            {
                // Apply can throw. The exception is reported as event 9121 with AddToPoolLoop and
                // ExtraOnly set, and is not rethrown, so BuildJumpList itself does not fail.
                jumpList.Apply();
            }
            catch (Exception ex)
            {
                DispatchEvent(new Event(9121, TrackerData.DecodeString5(30271959), EventLevels.Debug, TrackerData.DecryptString3(1354512433), TrackerData.DecodeString3(361327587), null, ex, null, null, null, null), true, false, true);
            }
        }
        #endregion

        #region CaptureFirstMethodName()
        /// <summary>
        /// Returns the app's LastError. When it is empty, it is first set to the name of the first
        /// entry from GetMethods on the type that GetObjectType returns, so later calls return that
        /// stored name.
        /// </summary>
        public static string CaptureFirstMethodName(int value)
        {
            if (TelraRix.Properties.Resources.IsStringEmpty(((TelraRixApp)Application.Current).LastError, 114, 78))
            {
                Type type = IntValueConverter.GetObjectType(Application.Current, 945, 901);
                MethodInfo methodInfo = type.GetMethods()[0];
                ((TelraRixApp)Application.Current).LastError = methodInfo.Name;
            }
            return ((TelraRixApp)Application.Current).LastError;
        }
        #endregion

        #region CreateVersionInfo()
        /// <summary>
        /// Builds a Version2 from text derived from the loaded assembly's name and version. Unless
        /// keepAssemblyVersion is true, Version is replaced by a three-part System.Version, so its
        /// Revision is left undefined (-1).
        /// </summary>
        public static TelraRix.Definition.Version2 CreateVersionInfo(bool keepAssemblyVersion)
        {
            TelraRix.Definition.Version2 version2 = new TelraRix.Definition.Version2(
                DetailsWindow.ToText(MainPanel.GetVersion(SubscriptionWindow.GetAssemblyName(TelraRixApp.LoadedAssembly, 285, 279), 145, 213), 744, 656));

            if (!keepAssemblyVersion)
            {
                version2.Version = new System.Version(
                    HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(version2, 371, 274), 786, 859),
                    TimeSpanToStringConverter.GetMinorVersion(Alert.GetVersion(version2, 618, 523), 255, 164),
                    HoverBubbleAdorner.GetVersionPart(Alert.GetVersion(version2, 868, 773), 443, 497));
            }

            TelraRixApp app = (TelraRixApp)Application.Current;
            // VersionType is taken from the previous version when there is one; otherwise it keeps
            // whatever the Version2 constructor set.
            if (app.PreviousVersion != null)
            {
                version2.VersionType = app.PreviousVersion.VersionType;
            }
            return version2;
        }
        #endregion

        #region BuildLabelText()
        /// <summary>
        /// Starts from a base string, adds one more segment once the app is initialized, then a
        /// separator and text derived from CreateVersionInfo. Finally it either appends the
        /// subscription type or trims a regex match from the end.
        /// </summary>
        public static string BuildLabelText(bool includeSubscription = true, bool keepAssemblyVersion = false)
        {
            TelraRixApp app = (TelraRixApp)Application.Current;
            string labelText = TrackerData.DecodeString2(306486693);
            if (app.IsInitialized)
            {
                labelText = ChangePassword.ConcatStrings(labelText, TrackerData.DecodeString6(2142989854), 972, 958);
            }
            labelText = MainPanel.JoinThree(labelText, TrackerData.DecodeString3(361327586), SubscriptionDialog.GetParentDirectory(DetailsWindow.ToText(CreateVersionInfo(keepAssemblyVersion), 481, 409), 216, 207), 347, 258);

            if (includeSubscription)
            {
                // The subscription type is appended only when there is a subscription and its type
                // is non-zero.
                if (app.CurrentSubscription != null && RoverWindow.GetSubscriptionType(app.CurrentSubscription, 381, 268) != 0)
                {
                    labelText = labelText + TrackerData.DecodeString3(361327589) + RoverWindow.GetSubscriptionType(app.CurrentSubscription, 484, 405).ToString();
                }
            }
            else
            {
                // With includeSubscription false, a regex is matched against the label to find a
                // trailing part to remove.
                Regex regex = new Regex(TrackerData.DecodeString(1703544292), RegexOptions.CultureInvariant);
                Match match = regex.Match(labelText);
                if (match != null && match.Success)
                {
                    // Removes as many characters from the end as the match is long, wherever the
                    // match was found. For example, a 20-character label with a 4-character match
                    // keeps its first 16 characters.
                    labelText = labelText.Substring(0, labelText.Length - match.Length);
                }
            }
            return labelText;
        }
        #endregion

        #region LookupCategoryId()
        /// <summary>
        /// Normalizes the category with GetParentDirectory. A null key and a key not in the table
        /// both give 0.
        /// </summary>
        public static int LookupCategoryId(string category)
        {
            string key = SubscriptionDialog.GetParentDirectory(category, 560, 551);
            if (key == null)
            {
                return 0;
            }

            if (categoryIds == null)
            {
                // Capacity 24 equals the number of entries added. Add throws on a duplicate key,
                // and categoryIds is assigned only after all adds succeed, so a failed build
                // leaves it null.
                Dictionary<string, int> ids = new Dictionary<string, int>(24);
                ids.Add(TrackerData.DecodeString6(2142989849), 1);
                ids.Add(TrackerData.DecodeString3(361327588), 1);
                ids.Add(TrackerData.DecryptString(747579847), 2);
                ids.Add(TrackerData.DecodeString2(306486636), 2);
                ids.Add(TrackerData.DecryptString2(1140769359), 3);
                ids.Add(TrackerData.DecodeString6(2142989848), 3);
                ids.Add(TrackerData.DecodeString3(361327591), 4);
                ids.Add(TrackerData.DecryptString(747579840), 4);
                ids.Add(TrackerData.DecodeString2(306486637), 5);
                ids.Add(TrackerData.DecryptString2(1140769356), 6);
                ids.Add(TrackerData.DecodeString5(30271958), 6);
                ids.Add(TrackerData.DecryptString(747579841), 7);
                ids.Add(TrackerData.DecryptString3(1354512574), 7);
                ids.Add(TrackerData.DecodeString6(2142989851), 8);
                ids.Add(TrackerData.DecodeString4(1906302406), 8);
                ids.Add(TrackerData.DecodeString2(306486638), 9);
                ids.Add(TrackerData.DecryptString4(481312149), 9);
                ids.Add(TrackerData.DecodeString3(361327590), 9);
                ids.Add(TrackerData.DecodeString(1703544293), 10);
                ids.Add(TrackerData.DecryptString2(1140769357), 10);
                ids.Add(TrackerData.DecodeString5(30271953), 11);
                ids.Add(TrackerData.DecryptString(747579842), 11);
                ids.Add(TrackerData.DecryptString3(1354512573), 12);
                ids.Add(TrackerData.DecodeString6(2142989850), 12);
                categoryIds = ids;
            }

            int id;
            // Uses the dictionary's default string comparer, so matching is ordinal and
            // case-sensitive.
            if (categoryIds.TryGetValue(key, out id))
            {
                return id;
            }
            return 0;
        }
        #endregion

        #region IsWithinPassLimit()
        public static bool IsWithinPassLimit(int passCount)
        {
            // The limit is inclusive: with PassLimit 3, a count of 3 returns true and 4 returns
            // false.
            return passCount <= TelraRix.Properties.Settings.Default.PassLimit;
        }
        #endregion

        #region DispatchEvent(Event Event, bool AddToPoolLoop, bool AlertOnly, bool ExtraOnly)
        /// <summary>
        /// Add new event to list and alert the user.
        /// </summary>
        public static bool DispatchEvent(TelraRix.Event Event, bool AddToPoolLoop, bool AlertOnly, bool ExtraOnly)
        {
            // The event is wrapped so that AddEvent can be passed to the dispatcher as a
            // parameterless Action.
            EventHolder _Data = new EventHolder();
            _Data.eventItem = Event;

            TelraRixApp app = (TelraRixApp)Application.Current;
            if (app == null)
            {
                return false;
            }
            if (_Data.eventItem == null)
            {
                return false;
            }

            // Only events without an Error get a stack trace attached to Extra. If capturing the
            // trace throws, a fixed string is used instead.
            if (TelraRix.Properties.Resources.IsStringEmpty(_Data.eventItem.Error, 90, 102))
            {
                string WF = null;
                try
                {
                    WF = FilterItem.GetStackTrace(21, 80);
                }
                catch (Exception)
                {
                    WF = TrackerData.DecodeString6(2142989861);
                }

                // An empty Extra becomes a prefix followed by the trace; otherwise the trace is
                // joined after the existing Extra with a separator.
                _Data.eventItem.Extra = TelraRix.Properties.Resources.IsStringEmpty(_Data.eventItem.Extra, 115, 79)
                    ? ChangePassword.ConcatStrings(TrackerData.DecodeString2(306486639), WF, 738, 656)
                    : MainPanel.JoinThree(_Data.eventItem.Extra, TrackerData.DecodeString4(1906302405), WF, 650, 723);
            }

            // app.events is changed directly only on the dispatcher thread; from any other thread
            // the add is sent to the dispatcher at Send priority.
            if (UpdateProgress.IsOnDispatcherThread(IntToStringConverter2.GetDispatcher(app, 520, 543), 646, 671))
            {
                app.events.Add(_Data.eventItem);
            }
            else
            {
                DefinitionManager.InvokeOnDispatcher(IntToStringConverter2.GetDispatcher(app, 572, 555), new Action(_Data.AddEvent), DispatcherPriority.Send, new object[0], 96, 65);
            }

            // Without AddToPoolLoop, the event is only recorded and the method reports success.
            if (!AddToPoolLoop)
            {
                return true;
            }

            // add in order
            bool isAdded = true;
            int id = _Data.eventItem.Id;
            // Ids 1000 to 1099 and 10000 to 10999 skip the duplicate check. Any other id is
            // suppressed when a different event instance with the same id is already marked sent.
            // For example, a second 9121 event is recorded but not reported.
            if (!((id >= 1000 && id < 1100) || (id >= 10000 && id < 11000)))
            {
                int x;
                for (x = app.events.Count - 1; x >= 0; x--)
                {
                    if ((object)app.events[x] != (object)_Data.eventItem
                        && app.events[x].Id == _Data.eventItem.Id
                        && app.events[x].IsSent)
                    {
                        isAdded = false;
                    }
                }
            }

            if (!isAdded)
            {
                return true;
            }

            // Marking the event as sent before queuing it lets later events with the same id be
            // recognised as duplicates. The method returns QueueErrorReport's result.
            _Data.eventItem.IsSent = true;
            return QueueErrorReport(_Data.eventItem, AlertOnly, ExtraOnly, false, false);
        }
        #endregion

        #region StartBackgroundWork(bool useWorkerPool)
        public static void StartBackgroundWork(bool useWorkerPool)
        {
            TelraRixApp app = (TelraRixApp)Application.Current;
            if (app == null)
            {
                return;
            }
            if (useWorkerPool)
            {
                // On the worker pool the connectivity check is queued at BelowNormal priority and
                // the method returns at once.
                app.WorkerPool.QueueWorkItem(new WorkItemCallback(CheckSiteConnectivity), WorkItemPriority.BelowNormal);
                return;
            }
            // Otherwise the check runs on the calling thread with null as its state.
            CheckSiteConnectivity(null);
        }
        #endregion
    }
}
