/*
 * Maps torrent titles to category labels and decides whether two titles name the same item, using
 * string helpers and encoded constants from the TelraRix code. ToCategoryLabel runs an ordered
 * chain of text tests and returns the label of the first rule that matches. TitlesMatch normalizes
 * both titles and accepts exact, prefix or near-prefix matches within fixed length limits; any
 * exception is reported as a debug event and counts as no match.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using TelraRix;

namespace Views
{   public static partial class AppActions
{
    /// <summary>
    /// Rule order decides the label, since each test returns at once and later rules only see
    /// titles that failed every earlier one.
    /// </summary>
    private static string ToCategoryLabel(string title, TelraRix.TorrentData torrent, bool flag)
        {   string word = default(string), match = default(string);

            // A title that is already one of the known labels is returned unchanged, before any
            // reduction.
            if(TelraRix.Extension.StringExtension.SafeContains(CategoryLabels, title, true))
            {   return title;
            }
            // From here on title holds the reduced form, so every later test and the fallback work
            // on it rather than on the caller's string.
            title = SubscriptionDialog.GetParentDirectory(title, 978, 965);
            if(TelraRix.Extension.StringExtension.SafeContains(CategoryLabels, title, false))
            {   foreach(var item in CategoryLabels)
                {   word = item;
                    // Each label is reduced the same way and compared with the reduced title; the
                    // first label whose reduced form is equal wins, so duplicates resolve to the
                    // earliest in CategoryLabels.
                    if(FilterItem.AreStringsEqual(SubscriptionDialog.GetParentDirectory(word, 75, 92), title, 435, 510))
                    {   match = word;
                        return match;
            }   }   }
            // Needs two texts present and a third absent; a title failing only the exclusion falls
            // through to the later rules.
            if(MainWindow5.ContainsText(title, TrackerData.DecodeString2(306486644), true, 383, 324) && MainWindow5.ContainsText(title, TrackerData.DecodeString6(2142989875), true, 826, 769) && !MainWindow5.ContainsText(title, TrackerData.DecryptString(747579814), true, 503, 460))
            {   return TrackerData.DecryptString3(1354512525);
            }
            if(FilterItem.AreStringsEqual(title, TrackerData.DecryptString(747579815), 992, 941) && !MainWindow5.ContainsText(title, TrackerData.DecryptString3(1354512596), true, 539, 544))
            {   return TrackerData.DecodeString6(2142989874);
            }
            if(DateTimeToStringConverter.IsPrefixMatch(title, TrackerData.DecryptString3(1354512603), 384, 415) || MainWindow5.ContainsText(title, TrackerData.DecodeString6(2142989885), true, 491, 464))
            {   return TrackerData.DecodeString4(1906302443);
            }
            if(MainWindow5.ContainsText(title, TrackerData.DecodeString6(2142989884), true, 72, 115) || (MainWindow5.ContainsText(title, TrackerData.DecryptString(747579808), true, 174, 149) && !MainWindow5.ContainsText(title, TrackerData.DecryptString2(1140769325), true, 682, 657)))
            {   return TrackerData.DecodeString5(30271938);
            }
            // Titles reaching this test with this text lack the first text of the rule above,
            // which had excluded this text only in its second branch.
            if(MainWindow5.ContainsText(title, TrackerData.DecryptString2(1140769325), true, 814, 789))
            {   return TrackerData.DecodeString5(30271933);
            }
            if(MainWindow5.ContainsText(title, TrackerData.DecryptString2(1140769322), true, 116, 79) || FilterItem.AreStringsEqual(title, TrackerData.DecodeString3(361327489), 191, 242) || MainWindow5.ContainsText(title, TrackerData.DecodeString(1703544195), true, 85, 110))
            {   return TrackerData.DecryptString2(1140769502);
            }
            if(MainWindow5.ContainsText(title, TrackerData.DecodeString(1703544192), true, 658, 681) || MainWindow5.ContainsText(title, TrackerData.DecryptString4(481312253), true, 427, 400))
            {   return TrackerData.DecodeString3(361327488);
            }
            if(MainWindow5.ContainsText(title, TrackerData.DecryptString4(481312250), true, 461, 502) || MainWindow5.ContainsText(title, TrackerData.DecodeString4(1906302442), true, 383, 324) || MainWindow5.ContainsText(title, TrackerData.DecryptString3(1354512602), true, 894, 837) || MainWindow5.ContainsText(title, TrackerData.DecodeString5(30271932), true, 150, 173))
            {   return TrackerData.DecryptString(747579809);
            }
            if(MainWindow5.ContainsText(title, TrackerData.DecodeString5(30271935), true, 215, 236))
            {   return TrackerData.DecryptString(747579894);
            }
            if(FilterItem.AreStringsEqual(title, TrackerData.DecodeString5(30271934), 264, 325))
            {   return TrackerData.DecodeString4(1906302305);
            }
            if(DateTimeToStringConverter.IsPrefixMatch(title, TrackerData.DecodeString6(2142989887), 125, 98) && !MainWindow5.ContainsText(title, TrackerData.DecodeString4(1906302441), true, 763, 704))
            {   return TrackerData.DecodeString2(306486677);
            }
            // This rule and the next both return the same label through different pairs of
            // required texts.
            if(MainWindow5.ContainsText(title, TrackerData.DecodeString4(1906302440), true, 826, 769) && MainWindow5.ContainsText(title, TrackerData.DecryptString3(1354512601), true, 792, 803))
            {   return TrackerData.DecryptString2(1140769407);
            }
            if(MainWindow5.ContainsText(title, TrackerData.DecodeString5(30271929), true, 390, 445) && TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecodeString(1703544193), true))
            {   return TrackerData.DecryptString2(1140769407);
            }
            if(title == TrackerData.DecodeString(1703544198) || TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecryptString2(1140769323), true) || TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecodeString3(361327491), true))
            {   return TrackerData.DecodeString(1703544199);
            }
            // Titles containing the text tested in the next rule are kept out here, so that rule
            // can give them its own label.
            if((title == TrackerData.DecodeString3(361327490) || TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecodeString(1703544196), true) || TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecryptString4(481312251), true)) && !TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecodeString4(1906302441), true))
            {   return TrackerData.DecodeString2(306486645);
            }
            if(TelraRix.Extension.StringExtension.SafeContains(title, TrackerData.DecodeString4(1906302441), true))
            {   return TrackerData.DecodeString2(306486646);
            }
            if(title == TrackerData.DecodeString4(1906302439) || title == TrackerData.DecodeString2(306486647) || TelraRix.Extension.StringExtension.SafeStartsWith(title, TrackerData.DecryptString4(481312248)))
            {   return TrackerData.DecodeString5(30271997);
            }
            // Fallback label for titles that no rule matched.
            return TrackerData.DecryptString3(1354512454);
        }
        /// <summary>
        /// Returns true when one normalized title equals or begins the other, or when both share
        /// all but their last 8 characters and differ in length by at most 8.
        /// </summary>
        public static bool TitlesMatch(string first, string second)
        {   var result = false;
            // Both titles are rewritten by the shared separator pattern, so comparisons ignore
            // differences in separators.
            var normalizedFirst = UpdateProgress.RegexReplace(first, TelraRix.Statics.regexSeparator, TrackerData.DecryptString3(1354512414), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, 703, 746);
            var normalizedSecond = UpdateProgress.RegexReplace(second, TelraRix.Statics.regexSeparator, TrackerData.DecryptString4(481312062), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant, 875, 830);

            // A blank normalized title never matches, even against another blank one.
            try
            {   if(TelraRix.Properties.Resources.IsStringEmpty(normalizedFirst, 474, 486) || TelraRix.Properties.Resources.IsStringEmpty(normalizedSecond, 312, 260))
                {   return false;
                }
                // Either title may be the prefix, so the test runs in both directions.
                if(DateTimeToStringConverter.IsPrefixMatch(normalizedFirst, normalizedSecond, 858, 836) || DateTimeToStringConverter.IsPrefixMatch(normalizedSecond, normalizedFirst, 61, 35) || FilterItem.AreStringsEqual(normalizedFirst, normalizedSecond, 627, 574))
                {   return true;
                }
                // Same 8-character trim and under-9 length gap as the checks below, but here the
                // trimmed second title is tested against the first.
                if(DoubleToStringConverter.GetStringLength(normalizedSecond, 356, 376) >= 8
                    && DateTimeToStringConverter.IsPrefixMatch(normalizedFirst, FilterItem.GetSubstring(normalizedSecond, 0, DoubleToStringConverter.GetStringLength(normalizedSecond, 799, 771) - 8, 840, 779), 126, 96)
                    && MainWindow4.GetAbsolute(DoubleToStringConverter.GetStringLength(normalizedFirst, 152, 132) - DoubleToStringConverter.GetStringLength(normalizedSecond, 157, 129), 404, 510) < 9)
                {   return true;
                }
                // Titles shorter than 8 characters leave nothing to trim, so only the exact and
                // prefix tests above can match them.
                if(DoubleToStringConverter.GetStringLength(normalizedFirst, 91, 71) < 8)
                {   return false;
                }
                // Example: first "abcdefghijkl" (12 chars) trims to "abcd"; second "abcdwxyzwxyzw"
                // starts with it, so the check passes.
                if(!(normalizedSecond.StartsWith(normalizedFirst.Substring(0, DoubleToStringConverter.GetStringLength(normalizedFirst, 175, 179) - 8))))
                {   return false;
                }
                // Continuing the example, lengths 12 and 13 differ by 1, below 9, so the titles
                // match; a gap of 9 or more rejects them.
                if(Math.Abs(normalizedFirst.Length - normalizedSecond.Length) >= 9)
                {   return false;
                }
                // Reached only when every trimmed-prefix condition held; the catch block never
                // sets result, so a failure leaves it false.
                result = true;
            }   catch
            {   AppActions.DispatchEvent(new Event(9102, TrackerData.DecryptString(747579810), EventLevels.Debug, TrackerData.DecodeString6(2142989952), TrackerData.DecodeString(1703544197), null, null, null, null, null, TrackerData.DecodeString(1703544202) + first + TrackerData.DecodeString5(30271928) + second), true, false, true);
            }
            // Returns false after any exception, once the debug event carrying both raw titles has
            // been dispatched.
            return result;
}   }   }
