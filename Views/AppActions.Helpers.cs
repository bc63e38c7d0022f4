using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Amib.Threading;
using Ookii.Dialogs.Wpf;
using TelraRix;
using TelraRix.Extension;

// ReSharper disable once CheckNamespace
namespace Views
{
    public static partial class AppActions
    {
        /// <summary>
        /// The base address comes from settings, or is replaced outright (not extended) by a stored
        /// string when useAlternateUrl is true. A stored suffix is then appended, followed by one
        /// encrypted payload, and the finished address is handed to OpenPageInBrowser.
        /// </summary>
        public static void OpenDonatePage(TelraRix.PaymentSites site, bool useAlternateUrl, bool flag)
        {
            string url = TelraRix.Properties.Settings.Default.DonateUrl;
            if (useAlternateUrl)
                url = TelraRix.TrackerData.DecodeString3(361327551);
            // The payload joins the app's ContentLength, CreateVersionInfo(true), the text form of
            // site and flag in that fixed order, with Separators[1] between each pair. The whole
            // joined string is encrypted as one value, so changing the order or the separator
            // changes the encrypted result.
            url += TelraRix.TrackerData.DecryptString4(481312236) + CryptoHelper.Encrypt(SubscriptionWindow.ConcatValues(new object[]{((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(60, 34)).ContentLength, TelraRix.Statics.Separators[1], CreateVersionInfo(true), TelraRix.Statics.Separators[1], DetailsWindow.ToText(site, 284, 356), TelraRix.Statics.Separators[1], flag.ToString()}, 35, 74)); OpenPageInBrowser(url);
        }

        /// <summary>
        /// Input that IsStringEmpty reports as empty is returned as given. Otherwise the parent
        /// directory of location is tested for a stored prefix, and a stored string is prepended to
        /// location only when that test fails.
        /// </summary>
        public static string NormalizeLocation(string location)
        {
            if (TelraRix.Properties.Resources.IsStringEmpty(location, 421, 409))
                return location;
            // Only the assignment belongs to the if; the return that shares its line runs in both
            // cases.
            if (!DateTimeToStringConverter.IsPrefixMatch(SubscriptionDialog.GetParentDirectory(location, 608, 631), TelraRix.TrackerData.DecodeString(1703544128), 891, 868))
                location = TelraRix.TrackerData.DecryptString3(1354512584) + location; return location;
        }

        /// <summary>
        /// Prefers the application's tray icon frame and falls back to a bitmap loaded from a
        /// relative resource URI. It returns null only when the tray frame is unavailable or throws
        /// and the resource load also fails.
        /// </summary>
        public static ImageSource LoadDefaultImage()
        {
            ImageSource image = null;
            // GetTrayIconFrame is called twice, once for the null test and again for the value; a
            // throw on the second call is swallowed and control drops to the resource fallback.
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(1007, 1009)).GetTrayIconFrame() != null)
            {
                try
                {
                    image = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(397, 403)).GetTrayIconFrame();
                    return image;
                }
                catch {}
            }

            try
            {
                image = LoadBitmapFrame(new Uri(TelraRix.TrackerData.DecryptString2(1140769393), UriKind.Relative), true);
            }
            catch (Exception ex)
            {
                // Load failures are only logged as Debug event 9066 with the exception attached,
                // so callers must handle a null image rather than an exception.
                DispatchEvent(new TelraRix.Event(9066, TelraRix.TrackerData.DecryptString(747579835), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecodeString6(2142989952), null, null, ex, null, null, null, null), true, false, true);
                image = null;
            }

            return image;
        }

        /// <summary>
        /// When fromResource is true, the URI is resolved to a resource stream and decoded into a
        /// frame; otherwise SubscriptionWindow loads the URI directly. Any exception is logged as
        /// Debug event 9067 and turned into a null return.
        /// </summary>
        public static BitmapFrame LoadBitmapFrame(Uri uri, bool fromResource)
        {
            BitmapFrame frame = null;
            try
            {
                if (fromResource)
                    frame = DateTimeToStringConverter2.CreateBitmapFrame(MessageWindow.GetStream(TelraRix.TrackerData.GetResourceStream(uri, 759, 667), 675, 717), 339, 277);

                else frame = SubscriptionWindow.LoadBitmapFrame(uri, 688, 690);
            } catch (Exception ex)
            {
                DispatchEvent(new TelraRix.Event(9067, TelraRix.TrackerData.DecryptString2(1140769328), TelraRix.EventLevels.Debug, TelraRix.TrackerData.DecryptString(747579751), null, null, ex, null, null, null, null), true, false, true);
                frame = null;
            }

            return frame;
        }

        /// <summary>
        /// The work item carries no state, so UpdateRoverSearches starts with its ranking pass and
        /// then chains into the torrent pass on the same worker thread.
        /// </summary>
        public static void QueueBackgroundUpdate() => ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(8, 22)).WorkerPool.QueueWorkItem(new WorkItemCallback(UpdateRoverSearches), WorkItemPriority.BelowNormal);

        /// <summary>
        /// The method runs in two passes over every rover's searches: ranks and highlights first,
        /// then torrent updates. It stops early if the application disappears or the active name
        /// changes mid-run, and always returns null to satisfy the WorkItemCallback signature.
        /// </summary>
        public static object UpdateRoverSearches(object state)
        {
            if (DoubleToStringConverter.GetCurrentApplication(405, 395) == null)
                return null;
            // A null state means the ranking pass; a non-null state must be a boxed bool, or the
            // cast throws.
            bool updateTorrents = state == null ? false : (bool)state;
            // This snapshot is compared before each item is processed, so switching the active
            // name abandons the remaining work.
            string activeTrf = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(295, 313)).GetActiveTrfName();
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(11, 21)).model.Rovers == null)
                return null;
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(630, 616)).model.Rovers.Count <= 0)
                return null;

            // The cached count is used to detect rovers being added or removed while the loop runs
            // on a background thread.
            int roverCount = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(608, 638)).model.Rovers.Count;
            for (int roverIndex = 0; roverIndex < roverCount; roverIndex++)
            {
                if (DoubleToStringConverter.GetCurrentApplication(305, 303) == null)
                    return null;
                if (TelraRix.FilterItem.IsTextDifferent(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(540, 514)).GetActiveTrfName(), activeTrf, 18, 54))
                    return null;
                // If the list shrank, the index moves back by the number of removed items so
                // shifted entries are not skipped. For example, with a count of 5 and index 3, a
                // new count of 3 gives index 1. A negative result ends the whole update, and
                // growth only refreshes the count.
                if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(906, 916)).model.Rovers.Count != roverCount)
                {
                    if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(881, 879)).model.Rovers.Count < roverCount)
                    {
                        roverIndex -= roverCount - ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(827, 805)).model.Rovers.Count;
                        if (roverIndex < 0)
                            return null;
                    }
                    roverCount = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(840, 854)).model.Rovers.Count;
                }

                RoverData rover = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(651, 661)).model.Rovers[roverIndex];
                // The inner loop repeats the same shrink adjustment for searches, but its bound
                // reads the live Count. A negative index here only breaks out of this rover's
                // searches.
                int searchCount = rover.RoverSearches.Count;
                for (int searchIndex = 0; searchIndex < rover.RoverSearches.Count; searchIndex++)
                {
                    if (DoubleToStringConverter.GetCurrentApplication(524, 530) == null)
                        return null;
                    if (TelraRix.FilterItem.IsTextDifferent(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(45, 51)).GetActiveTrfName(), activeTrf, 22, 50))
                        return null;
                    if (rover.RoverSearches.Count != searchCount)
                    {
                        if (rover.RoverSearches.Count < searchCount)
                        {
                            // For example, with searchCount 4 and searchIndex 2, a new Count of 2
                            // moves the index to 0.
                            searchIndex -= searchCount - rover.RoverSearches.Count;
                            if (searchIndex < 0)
                                break;
                        }
                        searchCount = rover.RoverSearches.Count;
                    }

                    RoverSearch search = rover.RoverSearches[searchIndex];
                    if (updateTorrents)
                    {
                        // A search is skipped only when its parent is not stopped, it is the
                        // parent's LastRoverSearch, and the parent's next run is already due.
                        if (search.Parent.Status == SearchStatus.Stopped || search.Parent.LastRoverSearch != search || search.Parent.DateNextRun > DateTime.Now)
                            search.UpdateTorrents(false, false, false, WorkItemPriority.BelowNormal, search.IsBack, null, false);
                    }
                    else
                    {
                        // Ranks are set before highlighting, and highlighting is called with null.
                        search.SetTorrentRanks();
                        search.SetTorrentHighlight(null);
                    }
                }
            }

            // Only the ranking pass recurses, and the torrent pass never does, so at most two
            // passes run. An early return in the first pass skips the second.
            if (!updateTorrents)
                UpdateRoverSearches(true);
            return null;
        }

        /// <summary>
        /// The method returns the chosen file name, or the original path when the dialog is
        /// cancelled or a failed check is declined. Pressing OK on a warning reopens the whole
        /// dialog recursively.
        /// </summary>
        public static string PromptSaveFile(string path, string title)
        {
            VistaSaveFileDialog dialog = new VistaSaveFileDialog();
            // An empty title falls back to a stored default.
            TelraRix.DefinitionManager.SetDialogTitle(dialog, TelraRix.Properties.Resources.IsStringEmpty(title, 802, 798) ? TelraRix.TrackerData.DecodeString3(361327550) : title, 221, 228);
            EventLogWindow.SetDialogOption(dialog, true, 109, 37);
            TelraRix.Event.SetCreatePrompt(dialog, false, 270, 316);
            TelraRix.ChangePassword.SetFileDialogFilter(dialog, TelraRix.TrackerData.DecryptString3(1354512591), 61, 95);
            TelraRix.ChangePassword.SetFileDialogFilter(dialog, TelraRix.TrackerData.DecryptString2(1140769329), 487, 390);
            ScalingHost.SetOverwritePrompt(dialog, true, 638, 536);
            MessageWindow.SetValidateNames(dialog, true, 410, 453);

            // A usable path whose folder exists seeds the dialog with that folder. The file name
            // is then taken from the text after the last separator: from path itself if the file
            // exists, otherwise from BuildUniqueFileName(path, 2).
            if (!TelraRix.Properties.Resources.IsStringEmpty(path, 1002, 982)
                && !TelraRix.Properties.Resources.IsStringEmpty(ResolveFolderPath(path), 282, 294)
                && RoverPanel.DirectoryExists(ResolveFolderPath(path), 702, 666))
            {
                DateTimeToStringConverter2.SetDialogPath(dialog, ResolveFolderPath(path), 880, 769);
                if (MainWindow2.FileExists(path, 741, 745))
                {
                    DateTimeToStringConverter2.SetDialogPath(dialog, SearchSiteIconConverter.SubstringFrom(path, RoverPanel.FindLastIndexOf(path, TelraRix.TrackerData.DecryptString4(481312237), 988, 995) + 1, 28, 43), 858, 808);
                }
                else
                {
                    string uniquePath = BuildUniqueFileName(path, 2);
                    DateTimeToStringConverter2.SetDialogPath(dialog, SearchSiteIconConverter.SubstringFrom(uniquePath, RoverPanel.FindLastIndexOf(uniquePath, TelraRix.TrackerData.DecryptString3(1354512590), 845, 882) + 1, 782, 825), 516, 630);
                }
            }
            else
            {
                // Without a usable path, a subfolder of the default directory is used. It is
                // created first when missing, then seeded with a unique name.
                string defaultDirectory = GetDefaultDirectory();
                if (RoverPanel.DirectoryExists(TelraRix.ChangePassword.ConcatStrings(defaultDirectory, TelraRix.TrackerData.DecodeString5(30271922), 316, 334), 138, 174))
                {
                    DateTimeToStringConverter2.SetDialogPath(dialog, TelraRix.ChangePassword.ConcatStrings(defaultDirectory, TelraRix.TrackerData.DecodeString6(2142989894), 923, 1001), 732, 685);
                    // GetInitialDirectory reads back the folder just set, so the unique name is
                    // built inside it.
                    string uniquePath = BuildUniqueFileName(TelraRix.ChangePassword.ConcatStrings(LongToSizeConverter.GetInitialDirectory(dialog, 764, 728), TelraRix.TrackerData.DecodeString5(30271917), 346, 296), 2);
                    DateTimeToStringConverter2.SetDialogPath(dialog, SearchSiteIconConverter.SubstringFrom(uniquePath, RoverPanel.FindLastIndexOf(uniquePath, TelraRix.TrackerData.DecodeString5(30271956), 224, 223) + 1, 338, 357), 572, 590);
                }
                else
                {
                    TelraRix.Debug.EnsureDirectory(TelraRix.ChangePassword.ConcatStrings(defaultDirectory, TelraRix.TrackerData.DecodeString2(306486594), 479, 429), 554, 518);
                    EnsureDirectory(TelraRix.ChangePassword.ConcatStrings(defaultDirectory, TelraRix.TrackerData.DecodeString4(1906302366), 464, 418));
                    DateTimeToStringConverter2.SetDialogPath(dialog, TelraRix.ChangePassword.ConcatStrings(defaultDirectory, TelraRix.TrackerData.DecodeString5(30271922), 877, 799), 4, 117);
                    string uniquePath = BuildUniqueFileName(TelraRix.ChangePassword.ConcatStrings(LongToSizeConverter.GetInitialDirectory(dialog, 202, 238), TelraRix.TrackerData.DecodeString3(361327537), 599, 549), 2);
                    DateTimeToStringConverter2.SetDialogPath(dialog, SearchSiteIconConverter.SubstringFrom(uniquePath, RoverPanel.FindLastIndexOf(uniquePath, TelraRix.TrackerData.DecodeString(1703544283), 645, 698) + 1, 305, 262), 636, 526);
                }
            }

            // Cancelling or closing the dialog returns the original path unchanged.
            if (dialog.ShowDialog() != true)
                return path;

            // Permissions are checked on the folder of the chosen file, not on the file itself.
            if (!CheckFilePermissions(ResolveFolderPath(TelraRix.TorrentData.GetDialogFileName(dialog, 824, 823)), false, true, true))
            {
                if (MessageWindow.ShowDialog(Application.Current.MainWindow, TelraRix.TrackerData.DecodeString6(2142989889), TelraRix.TrackerData.DecodeString(1703544208), MessageBoxImage.Warning, MessageBoxButton.OKCancel, MessageBoxResult.OK, null, null, null, false) == TelraRix.MessageResult.Ok)
                    return PromptSaveFile(path, title);
                return path;
            }

            // A file name that already appears in LoadOpenList is refused.
            if (StringExtension.SafeContains(LoadOpenList(), dialog.FileName, false))
            {
                if (MessageWindow.ShowDialog(Application.Current.MainWindow, TelraRix.TrackerData.DecodeString2(306486595), TelraRix.TrackerData.DecodeString5(30271916), MessageBoxImage.Warning, MessageBoxButton.OKCancel, MessageBoxResult.OK, null, null, null, false) == TelraRix.MessageResult.Ok)
                    return PromptSaveFile(path, title);
                return path;
            }

            // Names longer than 247 characters are refused, and the warning shows both the actual
            // length and the limit.
            if (dialog.FileName.Length > 247)
            {
                string message = string.Concat(TelraRix.TrackerData.DecodeString(1703544209), dialog.FileName.Length.ToString(), TelraRix.TrackerData.DecryptString2(1140769342), 247.ToString(), TelraRix.TrackerData.DecodeString(1703544214));
                if (MessageWindow.ShowDialog(Application.Current.MainWindow, message, TelraRix.TrackerData.DecryptString2(1140769343), MessageBoxImage.Warning, MessageBoxButton.OKCancel, MessageBoxResult.OK, null, null, null, false) == TelraRix.MessageResult.Ok)
                    return PromptSaveFile(path, title);
                return path;
            }

            // This line is reached only when all three checks pass.
            return dialog.FileName;
        }
    }
}
