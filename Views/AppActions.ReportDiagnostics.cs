using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.Properties;
using TelraRix.SVC;

namespace Views
{
    public static partial class AppActions
    {
        // Created once on first use, then reused.
        private static Action onDialogClosed;

        private static string BuildDiagnostics(bool flag, bool brief)
        {
            // A fixed date printed with the current culture, so reports from different machines
            // can be compared on how the same moment is formatted.
            DateTime sampleDate = new DateTime(2012, 5, 21, 20, 21, 22);
            // Settings are saved before the proxy values are read from Settings.Default further
            // down.
            TrySaveSettings();
            StringBuilder builder = new StringBuilder();
            // The heading differs between the brief and the full form. Every later AppendText call
            // adds one entry to this builder in order.
            HoverBubble.AppendText(builder, brief ? TrackerData.DecryptString(747579825) : TrackerData.DecryptString3(1354512414), 10, 44);

            string[] parts = new string[5];
            parts[0] = TrackerData.DecryptString3(1354512629);
            parts[1] = SubscriptionWindow.GetCurrentTime(458, 414).ToString(Statics.culture);
            parts[2] = TrackerData.DecryptString4(481312098);
            // Elapsed time between the two clocks read here. The TimeSpan is printed with its
            // default format, so it is not affected by the culture.
            TimeSpan elapsed = EventLogWindow.SubtractDates(IntValueConverter.GetCurrentTimeZone(54, 58), SubscriptionWindow.GetCurrentTime(556, 632), 424, 389);
            parts[3] = elapsed.ToString();
            parts[4] = TrackerData.DecodeString3(361327540);
            HoverBubble.AppendText(builder, ShuttingDown.JoinStrings(parts, 137, 143), 209, 247);

            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString3(361327543), flag.ToString(Statics.culture), 270, 380), 100, 66);
            // The full form asks CreateVersionInfo for more detail (!brief). The error email below
            // always asks for it with true.
            HoverBubble.AppendText(builder, RegisterLogIn.ConcatStrings(TrackerData.DecodeString5(30271918), CreateVersionInfo(!brief), 927, 941), 131, 165);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString3(1354512628), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(292, 314)).IsInitialized.ToString(), 989, 943), 613, 579);

            // A ContentLength of -1 or lower is left out completely. Zero and above produce an
            // entry.
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(361, 375)).ContentLength > -1)
            {
                HoverBubble.AppendText(builder, brief ? TrackerData.DecryptString2(1140769476) : RegisterLogIn.ConcatStrings(TrackerData.DecodeString2(306486597), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(961, 991)).ContentLength, 529, 547), 910, 936);
            }

            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString6(2142989901), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(157, 131)).DownloadStartTime.ToString(Statics.culture), 762, 648), 711, 737);

            // Both subscription entries appear only when a subscription exists. In the brief form
            // they are replaced by fixed text, so its details stay out of the report.
            if (((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(759, 745)).CurrentSubscription != null)
            {
                HoverBubble.AppendText(builder, brief ? TrackerData.DecryptString(747579745) : ChangePassword.ConcatStrings(TrackerData.DecodeString3(361327542), DetailsWindow.ToText(RoverWindow.GetSubscriptionType(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(573, 547)).CurrentSubscription, 916, 997), 195, 187), 631, 517), 942, 904);
                string lengthText;
                if (!brief)
                {
                    TimeSpan length = SearchEngineInfo.GetSubscriptionLength(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(600, 582)).CurrentSubscription, 223, 155);
                    lengthText = ChangePassword.ConcatStrings(TrackerData.DecryptString4(481312233), length.ToString(), 970, 952);
                }
                else
                {
                    lengthText = TrackerData.DecodeString2(306486722);
                }
                HoverBubble.AppendText(builder, lengthText, 964, 994);
            }

            HoverBubble.AppendText(builder, brief ? TrackerData.DecryptString2(1140769476) : ChangePassword.ConcatStrings(TrackerData.DecodeString5(30271913), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(973, 979)).IsFirstRun.ToString(Statics.culture), 79, 61), 873, 847);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString6(2142989900), Settings.Default.ProxySite, 280, 362), 951, 913);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString3(1354512635), Settings.Default.Proxy, 443, 457), 730, 764);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString(747579826), FindInstalledPath(), 955, 969), 761, 735);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString2(306486598), FindExecutablePath(), 455, 437), 358, 320);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString2(1140769341), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(696, 678)).events.Count.ToString(Statics.culture), 177, 195), 405, 435);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString4(481312230), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(508, 482)).LastSearchTime.ToString(Statics.culture), 72, 58), 953, 927);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString5(30271912), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(899, 925)).LastLoginTime.ToString(Statics.culture), 191, 205), 361, 335);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString4(1906302363), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(366, 368)).LastSyncTime.ToString(Statics.culture), 821, 839), 942, 904);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString(1703544218), ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(934, 952)).LastBackupTime.ToString(Statics.culture), 168, 218), 817, 791);

            // From here the text is added with Append directly instead of AppendText.
            builder.Append(TrackerData.DecryptString3(1354512634) + ((TelraRixApp)Application.Current).LastReportTime.ToString(Statics.culture));
            builder.Append(TrackerData.DecryptString4(481312231) + ((TelraRixApp)Application.Current).LastPingTime.ToString(Statics.culture));
            // The culture is recorded by name and by English name. The parsing checks below depend
            // on it.
            builder.Append(TrackerData.DecodeString3(361327529) + Thread.CurrentThread.CurrentCulture.ToString() + TrackerData.DecodeString6(2142989903) + Thread.CurrentThread.CurrentCulture.EnglishName + TrackerData.DecryptString2(1140769410));
            builder.Append(TrackerData.DecryptString2(1140769338) + Thread.CurrentThread.CurrentCulture.DateTimeFormat.NativeCalendarName);
            builder.Append(TrackerData.DecodeString(1703544219) + sampleDate.ToString(CultureInfo.CurrentCulture));
            builder.Append(TrackerData.DecryptString(747579827) + Thread.CurrentThread.CurrentCulture.DateTimeFormat.ShortDatePattern + TrackerData.DecryptString4(481312098) + Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern);

            string dateText = TrackerData.DecodeString(1703544216);
            DateTime parsedDate = default(DateTime);
            // The same text is parsed with the thread's current culture first. Only if that fails
            // is it tried with Statics.culture, so the report shows which culture can read it.
            if (DateTime.TryParse(dateText, out parsedDate))
            {
                builder.Append(TrackerData.DecodeString6(2142989902));
            }
            else
            {
                builder.Append(TrackerData.DecryptString(747579788));
                if (DateTime.TryParse(dateText, Statics.culture, DateTimeStyles.None, out parsedDate))
                {
                    builder.Append(TrackerData.DecodeString3(361327528));
                }
                else
                {
                    builder.Append(TrackerData.DecodeString2(306486599));
                }
            }

            string numberText = TrackerData.DecryptString3(1354512633);
            double parsedNumber = 0;
            // The same two-step check as the date: current culture first, then Statics.culture
            // with NumberStyles.Any.
            if (double.TryParse(numberText, out parsedNumber))
            {
                builder.Append(TrackerData.DecryptString3(1354512632));
            }
            else
            {
                builder.Append(TrackerData.DecodeString5(30271915));
                if (double.TryParse(numberText, NumberStyles.Any, Statics.culture, out parsedNumber))
                {
                    builder.Append(TrackerData.DecryptString(747579789));
                }
                else
                {
                    builder.Append(TrackerData.DecryptString2(1140769339));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Lists up to count events, newest first. With a null target the list starts at the newest
        /// event. With a target it starts at that event, and one line reports how many newer events
        /// were passed over. If target is not in the list, or count is zero or less, the result is
        /// empty.
        /// </summary>
        private static string BuildEventList(Event target, int count)
        {
            StringBuilder builder = new StringBuilder();
            if (target != null && !((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(218, 196)).events.Contains(target))
            {
                return builder.ToString();
            }

            int skipped = 0;
            // A null target counts as already found, so the walk never skips anything.
            bool found = target == null;
            int index = ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(632, 614)).events.Count - 1;
            // Example: 10 events, target at index 6, count 3. Indices 9, 8 and 7 are skipped
            // (skipped = 3), one summary line is written, then 6, 5 and 4 are listed.
            while (index >= 0 && count > 0)
            {
                if (!found && ((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(305, 303)).events[index] == target)
                {
                    found = true;
                    // The summary line is written only when something was actually skipped. A
                    // target that is the newest event produces no such line.
                    if (skipped > 0)
                    {
                        HoverBubble.AppendText(builder, MainPanel.JoinThree(TrackerData.DecodeString3(361327531), skipped.ToString(), TrackerData.DecryptString(747579790), 521, 592), 382, 344);
                    }
                }

                if (found)
                {
                    HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString(747579659), DescribeEvent(((TelraRixApp)DoubleToStringConverter.GetCurrentApplication(932, 954)).events[index]), 345, 299), 25, 63);
                    // Only events that are listed use up count. Skipped ones do not.
                    count--;
                }
                else
                {
                    skipped++;
                }

                index--;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Builds one event's text. Optional fields that are null or empty are left out, so entries
        /// can differ in length.
        /// </summary>
        private static string DescribeEvent(Event item)
        {
            StringBuilder builder = new StringBuilder();
            // A null event returns fixed text instead of an empty string.
            if (item == null)
            {
                return TrackerData.DecodeString5(30271823);
            }

            // The date is written only when CompareDates against default(DateTime) returns true.
            if (LongToSizeConverter.CompareDates(item.Date, default(DateTime), 663, 668))
            {
                HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString3(1354512639), item.Date.ToString(Statics.culture), 282, 360), 88, 126);
            }

            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString4(1906302362), item.Id.ToString(), 248, 138), 983, 1009);
            HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecryptString(747579791), DetailsWindow.ToText(item.Level, 738, 666), 31, 109), 779, 813);

            if (!Resources.IsStringEmpty(item.Source, 1021, 961))
            {
                HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString6(2142989897), item.Source, 118, 4), 557, 523);
            }

            if (!Resources.IsStringEmpty(item.Location, 522, 566))
            {
                HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString2(306486616), item.Location, 454, 436), 536, 574);
            }

            if (!Resources.IsStringEmpty(item.StatusMessage, 91, 103))
            {
                HoverBubble.AppendText(builder, ChangePassword.ConcatStrings(TrackerData.DecodeString3(361327530), item.StatusMessage, 916, 998), 673, 647);
            }

            if (item.Site != null)
            {
                builder.Append(TrackerData.DecodeString4(1906302361) + DetailsWindow.ToText(item.Site, 669, 741));
            }

            if (item.Format != null)
            {
                builder.Append(TrackerData.DecryptString4(481312228) + item.Format.ToString());
            }

            if (!string.IsNullOrEmpty(item.Url))
            {
                builder.Append(TrackerData.DecodeString6(2142989896) + item.Url);
            }

            if (!string.IsNullOrEmpty(item.Extra))
            {
                builder.Append(TrackerData.DecodeString2(306486617) + item.Extra);
            }

            if (item.Error != null)
            {
                builder.Append(TrackerData.DecryptString3(1354512638) + item.Error);
            }

            return builder.ToString();
        }

        // Set while the email about a failed encryption is being sent: that email is encrypted
        // too, and a second failure is not reported again.
        [ThreadStatic]
        private static bool reportingEncryptFailure;

        /// <summary>
        /// Encrypts plainText into encrypted, as every outgoing message is, and returns true. An
        /// email is sent only when encryption throws. In that case encrypted is null and the
        /// result is false, whether or not the email goes out.
        /// </summary>
        public static bool TryEncryptMessage(string plainText, out string encrypted, bool isCrash)
        {
            bool succeeded;
            try
            {
                encrypted = CryptoHelper.Encrypt(plainText);
                succeeded = true;
            }
            catch (Exception error)
            {
                // The user is notified only for a CryptographicException whose message contains
                // the checked text. Other errors go straight to the email.
                if (error is CryptographicException && MainWindow5.ContainsText(TrackerData.GetExceptionMessage(error, 31, 112), TrackerData.DecryptString3(1354512637), true, 609, 602))
                {
                    ActionRunner runner = new ActionRunner();
                    // The callback delegate is created once and reused on later failures.
                    if (onDialogClosed == null)
                    {
                        onDialogClosed = new Action(ShowStartupDisabled);
                    }
                    runner.Callback = onDialogClosed;

                    // On the dispatcher thread the callback runs at once. From another thread it
                    // is queued with BeginInvoke, and only when both the application and its main
                    // window exist. Otherwise no notification is shown.
                    if (UpdateProgress.IsOnDispatcherThread(IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(597, 587), 151, 128), 160, 185))
                    {
                        CryptoHelper.RunAction(runner.Callback, 962, 932);
                    }
                    else if (DoubleToStringConverter.GetCurrentApplication(112, 110) != null && SubscriptionWindow.GetMainWindow(DoubleToStringConverter.GetCurrentApplication(133, 155), 224, 210) != null)
                    {
                        DoubleToStringConverter.BeginInvokeOnDispatcher(IntToStringConverter2.GetDispatcher(DoubleToStringConverter.GetCurrentApplication(97, 127), 650, 669), new Action(runner.Run), new object[0], 239, 164);
                    }
                }

                // Any failure while sending is swallowed. Encryption failure is still reported
                // through the return value.
                if (!reportingEncryptFailure)
                {
                    reportingEncryptFailure = true;
                    try
                    {
                        EmailRequest request = new EmailRequest();
                        ServicesClient.SetSubject(request, TrackerData.DecodeString5(30271914), 73, 73);
                        SearchEngineInfo.SetEmailBody(request, DetailsWindow.ToText(error, 449, 441), 351, 313);
                        TrayNotification.SetFrom(request, TrackerData.DecryptString(747579828), 152, 251);
                        request.To = TrackerData.DecodeString(1703544217);
                        request.IsCrash = isCrash;
                        request.TRVersion = CreateVersionInfo(true);
                        // LastId is always 0 here.
                        request.LastId = 0;
                        TelraRix.Services.SendErrorEmail(request.Subject, request.Body, request.From, request.To, request.IsHtml, request.IsForced, request.IsCrash, request.LastId);
                    }
                    catch
                    {
                    }
                    finally
                    {
                        reportingEncryptFailure = false;
                    }
                }

                encrypted = null;
                succeeded = false;
            }

            return succeeded;
        }
    }
}
