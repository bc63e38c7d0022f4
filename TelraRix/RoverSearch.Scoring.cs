/*
 * Gives each torrent in this search's Torrents list an integer score and returns the torrent and
 * score pairs in list order. The score starts at zero and is built by a fixed sequence of rules:
 * rating, category, how well the title matches the search terms and episode, signs of fakes, swarm
 * ratio against age and size, upload date against the previous weekly result, verification, file
 * counts, title keywords and swarm health. Scoring stops early and returns what it has whenever
 * the torrent list changes size, the WPF application is gone, or this search or its rover has been
 * removed. An exception also ends it with the partial list, and negative totals are stored as
 * zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using TelraRix.Definition;
using TelraRix.Extension;
using Views;

namespace TelraRix
{
    public partial class RoverSearch : INotifyPropertyChanged
    {
        #region SelectScoredTorrents
        /// <summary>
        /// Returns one entry per scored torrent, in the order of Torrents; a shorter list means
        /// scoring was cut off by one of the validity checks or by an exception.
        /// </summary>
        private List<GetTorrentPointStruct> SelectScoredTorrents()
        {
            TorrentData sii;
            long maxSeeders, maxLeechers;
            // The largest seeder and leecher counts are fetched once, before the loop, and serve
            // as the denominators of the health bonuses at its end.
            this.GetMaxSeedersAndLeechers(out maxSeeders, out maxLeechers);
            List<GetTorrentPointStruct> gts = new List<GetTorrentPointStruct>();
            int index = 0;
            // Snapshot of the list size; a change, seen at the top of each pass or inside the
            // duplicate scan, ends scoring with the entries built so far.
            int torrentsCount = Torrents.Count;
            // The parent rover is captured once, so the membership checks compare against the
            // rover this search started under.
            RoverData parentR = this.Parent;

            #region GetPoints
            try
            {
                // Torrents.Count is read again on each pass, but the snapshot check just below
                // returns before a changed count is used.
                while (index < Torrents.Count)
                {
                    #region StillValid
                    if (torrentsCount != Torrents.Count)
                        return gts;
                    // Application.Current is null once the WPF application has shut down; the next
                    // check casts it, so this test has to come first.
                    if (System.Windows.Application.Current == null)
                        return gts;
                    // Stops if the rover is no longer in the app model's Rovers, or this search is
                    // no longer in the rover's RoverSearches; the caller then gets a partial list.
                    if (!((TelraRixApp)System.Windows.Application.Current).model.Rovers.Contains(parentR))
                        return gts;
                    if (!parentR.RoverSearches.Contains(this))
                        return gts;
                    #endregion

                    #region StandardValues
                    sii = Torrents[index];
                    // The format's string form drives both the search terms and the choice of
                    // episode pattern below.
                    FormatEnding format = sii.Format;
                    // Running total for this torrent; every rule below adds to it or subtracts
                    // from it in order, and only the final value is clamped at zero.
                    int points = 0;
                    #endregion

                    #region DeadTorrents
                    // Torrents with no seeders get 0 points at once and skip every other rule;
                    // they are still listed, so the result keeps one entry per torrent.
                    if (sii.Seeders < 1)
                    {
                        gts.Add(new GetTorrentPointStruct() { Torrent = sii, Points = 0 });
                        index++;
                        continue;
                    }
                    #endregion

                    #region NegativeRating
                    // int.MinValue marks an unknown rating. A negative rating costs 50 points per
                    // rounded unit, capped at three units: -1.6 rounds to 2 and costs 100, -4
                    // costs 150, and -0.4 rounds to 0 and costs nothing. Math.Round rounds
                    // midpoints to even, so -2.5 costs 100.
                    if (sii.Rating < 0.0 && sii.Rating != int.MinValue)
                        points -= 50 * Math.Min(3, Math.Round(Math.Abs(sii.Rating)).ToString().SafeToInt32(int.MinValue));
                    #endregion

                    #region Category
                    // Applies only when the rover's category and the torrent's category both
                    // contain the tested substrings; an exact category match then earns 9 points
                    // and any other category loses 5.
                    if (this.Parent.Category.Contains(TrackerData.DecryptString2(1140769454))
                        && sii.Category.Contains(TrackerData.DecryptString3(1354512454)))
                    {
                        if (sii.Category == this.Parent.Category)
                            points += 9;
                        else
                            points -= 5;
                    }
                    #endregion

                    #region Structure

                    // Each search term is looked up in the title together with its neighbours, and
                    // the last term may instead be satisfied by a season and episode match.
                    List<string> splitTitle = GetSearchTerms(format.ToString());
                    int searchCount = 0;
                    bool episodeMissing = false;
                    bool episodeMismatch = false;
                    for (int i = 0; i < splitTitle.Count; i++)
                    {
                        // Blank terms are skipped without being counted, yet they remain in
                        // splitTitle.Count, so the full-match bonus below cannot be reached while
                        // one is present.
                        if (string.IsNullOrEmpty(splitTitle[i].Trim()))
                            continue;

                        // Neighbouring terms are passed to IsWithin; the first term has no
                        // previous term and the last has no next one, so null is passed for those.
                        string previous = i == 0 ? null : splitTitle[i - 1];
                        string next = i == splitTitle.Count - 1 ? null : splitTitle[i + 1];

                        if (sii.Title.IsWithin(splitTitle[i], previous, next))
                        {
                            searchCount++;
                        }
                        else if (i == splitTitle.Count - 1 && this.Parent.HowOften != HowOftens.Once)
                        {
                            // Only the last term, and only for rovers that do not run once, may
                            // fall back to an episode pattern. The pattern is picked by which pair
                            // of substrings the format string contains, tested in order with case
                            // ignored; a format matching none of the pairs leaves the term
                            // unmatched without setting either episode flag.
                            Regex rx;
                            if (format.ToString().SafeContains(TrackerData.DecryptString3(1354512453), true)
                                && format.ToString().SafeContains(TrackerData.DecryptString3(1354512452), true))
                                rx = new Regex(TrackerData.DecodeString6(2142990017), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                            else if (format.ToString().SafeContains(TrackerData.DecryptString4(481312111), true)
                                && format.ToString().SafeContains(TrackerData.DecryptString4(481312108), true))
                                rx = new Regex(TrackerData.DecodeString3(361327374), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                            else if (format.ToString().SafeContains(TrackerData.DecryptString2(1140769455), true)
                                && format.ToString().SafeContains(TrackerData.DecryptString2(1140769452), true))
                                rx = new Regex(TrackerData.DecodeString5(30271800), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                            else if (format.ToString().SafeContains(TrackerData.DecryptString3(1354512459), true)
                                && format.ToString().SafeContains(TrackerData.DecodeString6(2142990016), true))
                                rx = new Regex(TrackerData.DecodeString2(306486778), RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
                            else
                                continue;

                            Match m = rx.Match(sii.Title);
                            // No match, or an empty match, means the title carries no episode
                            // marker at all, which the total below treats more gently than a wrong
                            // episode.
                            if (!m.Success || string.IsNullOrEmpty(m.Value))
                            {
                                episodeMissing = true;
                            }
                            else
                            {
                                // Season and episode come from named groups of the chosen pattern;
                                // text that does not parse becomes int.MinValue.
                                int fileSeason = m.Groups[rx.GroupNumberFromName(TrackerData.DecryptString(747579701))].Value.SafeToInt32(int.MinValue);
                                int fileEpisode = m.Groups[rx.GroupNumberFromName(TrackerData.DecodeString(1703544074))].Value.SafeToInt32(int.MinValue);
                                // Both must equal this search's Season and Episode for the term to
                                // count; any difference flags a mismatch instead.
                                if (fileSeason == this.Season && fileEpisode == this.Episode)
                                    searchCount++;
                                else
                                    episodeMismatch = true;
                            }
                        }
                    }

                    // Title score from the number of matched terms. All matched earns 30, which
                    // also covers an empty term list. None matched loses the larger of 7 per term
                    // plus 5, or 30: three terms give 26, so 30 is lost, while five terms lose 40.
                    // One short because of a wrong episode loses 50, one short because no episode
                    // marker was found gains 15, and otherwise each unmatched term costs 20, so 2
                    // of 4 matched loses 40.
                    if (searchCount == splitTitle.Count)
                        points += 30;
                    else if (searchCount == 0)
                        points -= Math.Max(7 * (splitTitle.Count - searchCount) + 5, 30);
                    else if (searchCount == splitTitle.Count - 1 && episodeMismatch)
                        points -= 50;
                    else if (searchCount == splitTitle.Count - 1 && episodeMissing)
                        points += 15;
                    else
                        points -= 20 * (splitTitle.Count - searchCount);
                    #endregion

                    #region Fakes
                    // Ratings below 1, which include the int.MinValue unknown value, together with
                    // very large and lopsided swarms are penalised: over 5000 seeders at a ratio
                    // above 15 loses 25, otherwise over 2500 seeders at a ratio above 10 loses 9.
                    if (sii.Rating < 1.0)
                    {
                        if (sii.Seeders > 5000 && sii.SeedsToLeechersRatio > 15.0)
                            points -= 25;
                        else if (sii.Seeders > 2500 && sii.SeedsToLeechersRatio > 10.0)
                            points -= 9;
                    }
                    #endregion

                    #region AgeAgainstSize
                    // For busy swarms, the seed-to-leech ratio is weighed against how new the
                    // torrent is for its size. Each age limit scales with the size in MiB (bytes /
                    // 1048576): 700 MiB gives 4 × 700 / 350 = 8 hours for the first tier, 24 hours
                    // for the second, 5 × 700 / 2000 = 1.75, rounded by Convert.ToInt32 to 2 days,
                    // for the fourth, and 30 × 700 / 5000 = 4.2, so 4 days, for the fifth. Only
                    // the first tier whose limit the age falls under is applied.
                    if (sii.Seeders >= 50 && sii.Leechers >= 50)
                    {
                        if (sii.Age < new TimeSpan(Convert.ToInt32(4.0 * (Convert.ToDouble(sii.FileSizeLong) / 1048576.0 / 350.0)), 0, 0))
                        {
                            // The penalty is the rounded ratio minus 5: a ratio of 9.4 loses 4
                            // points. In this tier a ratio just above 3, such as 3.4, gives 3 - 5
                            // = -2 and so adds 2 points, and an infinite ratio passes the test,
                            // counts as 0 and adds 5.
                            if (sii.SeedsToLeechersRatio > 3.0)
                                points -= Convert.ToInt32(Math.Round(double.IsInfinity(sii.SeedsToLeechersRatio) ? 0.0 : sii.SeedsToLeechersRatio)) - 5;
                        }
                        else if (sii.Age < new TimeSpan(Convert.ToInt32(12.0 * (Convert.ToDouble(sii.FileSizeLong) / 1048576.0 / 350.0)), 0, 0))
                        {
                            // The later tiers exclude infinite ratios and require a ratio above 7,
                            // then 10, 12 and 13, so the same rounded-ratio-minus-5 penalty costs
                            // at least 2 points in them.
                            if (sii.SeedsToLeechersRatio > 7.0 && !double.IsInfinity(sii.SeedsToLeechersRatio))
                                points -= Convert.ToInt32(Math.Round(double.IsInfinity(sii.SeedsToLeechersRatio) ? 0.0 : sii.SeedsToLeechersRatio)) - 5;
                        }
                        else if (sii.Age < new TimeSpan(Convert.ToInt32(24.0 * (Convert.ToDouble(sii.FileSizeLong) / 1048576.0 / 700.0)), 0, 0))
                        {
                            if (sii.SeedsToLeechersRatio > 10.0 && !double.IsInfinity(sii.SeedsToLeechersRatio))
                                points -= Convert.ToInt32(Math.Round(double.IsInfinity(sii.SeedsToLeechersRatio) ? 0.0 : sii.SeedsToLeechersRatio)) - 5;
                        }
                        else if (sii.Age < new TimeSpan(Convert.ToInt32(5.0 * (Convert.ToDouble(sii.FileSizeLong) / 1048576.0 / 2000.0)), 0, 0, 0))
                        {
                            // From this tier on the TimeSpan takes days as its first argument, so
                            // the limits are in days rather than hours.
                            if (sii.SeedsToLeechersRatio > 12.0 && !double.IsInfinity(sii.SeedsToLeechersRatio))
                                points -= Convert.ToInt32(Math.Round(double.IsInfinity(sii.SeedsToLeechersRatio) ? 0.0 : sii.SeedsToLeechersRatio)) - 5;
                        }
                        else if (sii.Age < new TimeSpan(Convert.ToInt32(30.0 * (Convert.ToDouble(sii.FileSizeLong) / 1048576.0 / 5000.0)), 0, 0, 0))
                        {
                            if (sii.SeedsToLeechersRatio > 13.0 && !double.IsInfinity(sii.SeedsToLeechersRatio))
                                points -= Convert.ToInt32(Math.Round(double.IsInfinity(sii.SeedsToLeechersRatio) ? 0.0 : sii.SeedsToLeechersRatio)) - 5;
                        }
                    }
                    #endregion

                    #region Dates
                    // For a weekly rover, only its most recent search is compared with the best
                    // finished torrent of the search before it, and only when that torrent has a
                    // known upload date.
                    if (this.Parent.HowOften == HowOftens.Weekly
                        && this == this.Parent.LastRoverSearch
                        && this.Parent.SecondToLastRoverSearch != null && this.Parent.SecondToLastRoverSearch.BestFinishedTorrent != null
                        && this.Parent.SecondToLastRoverSearch.BestFinishedTorrent.DateUploaded != default(DateTime))
                    {
                        TorrentData oldTD = this.Parent.SecondToLastRoverSearch.BestFinishedTorrent;
                        // A torrent uploaded earlier than the previous search's best finished
                        // torrent loses 45.
                        if (sii.DateUploaded < oldTD.DateUploaded)
                            points -= 45;
                        else if ((oldTD.DateUploaded - sii.DateUploaded) > new TimeSpan(0, 3, 0, 0)
                            && (oldTD.DateUploaded - sii.DateUploaded) < new TimeSpan(6, 0, 0, 0))
                            points -= 30;
                    }
                    #endregion

                    #region Verfied
                    // Stays 0 when Verified has a value, so the keyword rules below never take
                    // their negative branch for such torrents; Verified is read as a nullable
                    // flag, with true gaining 40 and false losing 40.
                    int verifiedRating = 0;
                    if (sii.Verified == true)
                        points += 40;
                    else if (sii.Verified == false)
                        points -= 40;
                    else
                    {
                        #region Quality
                        // With no verification flag, the rounded rating is the starting value, and
                        // a negative result here later turns keyword bonuses into penalties.
                        verifiedRating = Math.Round(sii.Rating).ToString().SafeToInt32(int.MinValue);
                        // Looks for other listings of the same release and keeps the highest
                        // rating among them. A listing counts when its GUID contains this one,
                        // file counts are within 5 of each other or unknown, upload times are less
                        // than a day apart, and sizes and titles match.
                        for (int i = 0; i < this.Torrents.Count; i++)
                        {
                            // The list may change during this inner scan; a changed size ends
                            // scoring just like the check at the top of the loop.
                            if (torrentsCount != Torrents.Count)
                                return gts;
                            TorrentData td = Torrents[i];
                            if (td == sii)
                                continue;
                            if (td.GUID.Contains(sii.GUID)
                                && (td.NumOfFiles == int.MinValue
                                    || sii.NumOfFiles == int.MinValue
                                    || Math.Abs(td.NumOfFiles - sii.NumOfFiles) < 6)
                                && (td.DateUploaded - sii.DateUploaded).Duration() < new TimeSpan(1, 0, 0, 0)
                                && AppActions.AreSizesClose(td.FileSizeLong, sii.FileSizeLong)
                                && AppActions.TitlesMatch(td.Title, sii.Title)
                                && td.Rating > verifiedRating)
                                verifiedRating = Math.Round(td.Rating).ToString().SafeToInt32(int.MinValue);
                        }
                        // The rating is capped at 20 and only values above 5 earn points, at 2
                        // each: 12 gives 24, 30 is capped and gives 40, and 5 gives nothing.
                        if (verifiedRating > 20)
                            verifiedRating = 20;
                        if (verifiedRating > 5)
                            points += verifiedRating * 2;
                        #endregion
                    }
                    #endregion

                    #region FileCounts
                    // File-count rules for one category. A title ending in any of three suffixes
                    // loses 30; otherwise a single file gains 8, or a title with either of two
                    // terms gains 6. The size penalties then stack: 7 files lose 10, 14 lose 22
                    // and 19 or more lose 36. An unknown count of int.MinValue triggers none of
                    // them.
                    if (this.Parent.Category == TrackerData.DecodeString6(2142990019))
                    {
                        if (sii.Title.SafeToLower().EndsWith(TrackerData.DecryptString3(1354512458))
                            || sii.Title.SafeToLower().EndsWith(TrackerData.DecodeString5(30271803))
                            || sii.Title.SafeToLower().EndsWith(TrackerData.DecodeString(1703544075)))
                            points -= 30;
                        else if (sii.NumOfFiles == 1)
                            points += 8;
                        else if (sii.Title.Contains(TrackerData.DecodeString5(30271802))
                            || sii.Title.Contains(TrackerData.DecodeString6(2142990018)))
                            points += 6;

                        if (sii.NumOfFiles > 6)
                            points -= 10;
                        if (sii.NumOfFiles > 13)
                            points -= 12;
                        if (sii.NumOfFiles > 18)
                            points -= 14;
                    }
                    else if (this.Parent.Category == TrackerData.DecodeString6(2142990029))
                    {
                        // The second category follows the same pattern with a smaller suffix
                        // penalty of 20 and thresholds of 8, 12 and 18 files, so 13 files lose 22.
                        if (sii.Title.SafeToLower().EndsWith(TrackerData.DecryptString3(1354512458))
                            || sii.Title.SafeToLower().EndsWith(TrackerData.DecodeString5(30271803))
                            || sii.Title.SafeToLower().EndsWith(TrackerData.DecodeString(1703544075)))
                            points -= 20;
                        else if (sii.NumOfFiles == 1)
                            points += 8;
                        else if (sii.Title.Contains(TrackerData.DecodeString5(30271802))
                            || sii.Title.Contains(TrackerData.DecodeString6(2142990018)))
                            points += 6;

                        if (sii.NumOfFiles > 8)
                            points -= 10;
                        if (sii.NumOfFiles > 12)
                            points -= 12;
                        if (sii.NumOfFiles > 18)
                            points -= 14;
                    }
                    #endregion

                    #region Keywords
                    // Keyword rules apply only to the five listed rover categories; Contains calls
                    // on the title compare case-sensitively.
                    if (this.Parent.Category == TrackerData.DecodeString3(361327361)
                        || this.Parent.Category == TrackerData.DecodeString(1703544072)
                        || this.Parent.Category == TrackerData.DecryptString2(1140769453)
                        || this.Parent.Category == TrackerData.DecodeString5(30271814)
                        || this.Parent.Category == TrackerData.DecryptString(747579694))
                    {
                        #region QualityTerms
                        // Quality terms count only when the rating is zero or above, so the
                        // int.MinValue unknown rating skips them. The three groups are tested in
                        // order and only the first hit counts: +15, +10 or +5, turned into -30,
                        // -20 or -10 when verifiedRating is negative.
                        if (sii.Rating >= 0.0)
                        {
                            if (sii.Title.Contains(TrackerData.DecryptString3(1354512457))
                                || sii.Title.Contains(TrackerData.DecodeString2(306486779))
                                || sii.Title.Contains(TrackerData.DecodeString(1703544073))
                                || sii.Title.Contains(TrackerData.DecryptString(747579702))
                                || sii.Title.Contains(TrackerData.DecodeString4(1906302224))
                                || sii.Title.Contains(TrackerData.DecodeString3(361327360))
                                || sii.Title.Contains(TrackerData.DecodeString5(30271797)))
                            {
                                if (verifiedRating >= 0)
                                    points += 15;
                                else
                                    points -= 30;
                            }
                            else if (sii.Title.Contains(TrackerData.DecryptString4(481312109))
                                || sii.Title.Contains(TrackerData.DecryptString2(1140769450))
                                || sii.Title.Contains(TrackerData.DecryptString3(1354512456))
                                || sii.Title.Contains(TrackerData.DecodeString2(306486780))
                                || sii.Title.Contains(TrackerData.DecodeString(1703544078)))
                            {
                                if (verifiedRating >= 0)
                                    points += 10;
                                else
                                    points -= 20;
                            }
                            else if (sii.Title.Contains(TrackerData.DecodeString4(1906302223))
                                || sii.Title.Contains(TrackerData.DecodeString(1703544079))
                                || sii.Title.Contains(TrackerData.DecryptString3(1354512463))
                                || sii.Title.Contains(TrackerData.DecryptString4(481312106))
                                || sii.Title.Contains(TrackerData.DecodeString5(30271796))
                                || sii.Title.Contains(TrackerData.DecodeString4(1906302222))
                                || sii.Title.Contains(TrackerData.DecodeString(1703544076))
                                || sii.Title.Contains(TrackerData.DecryptString3(1354512462))
                                || sii.Title.Contains(TrackerData.DecryptString4(481312107))
                                || sii.Title.Contains(TrackerData.DecodeString5(30271799))
                                || sii.Title.Contains(TrackerData.DecodeString4(1906302221))
                                || sii.Title.Contains(TrackerData.DecodeString3(361327363))
                                || sii.Title.Contains(TrackerData.DecodeString5(30271798))
                                || sii.Title.Contains(TrackerData.DecodeString6(2142990028))
                                || sii.Title.Contains(TrackerData.DecryptString4(481312104))
                                || sii.Title.Contains(TrackerData.DecryptString2(1140769451))
                                || sii.Title.Contains(TrackerData.DecryptString3(1354512461)))
                            {
                                if (verifiedRating >= 0)
                                    points += 5;
                                else
                                    points -= 10;
                            }

                            // This term is tested apart from the groups above, so its 5 points add
                            // to any of them.
                            if (sii.Title.Contains(TrackerData.DecodeString2(306486781)))
                                points += 5;
                        }
                        #endregion

                        #region LowQualityTerms
                        // Low-quality terms apply whatever the rating; the first matching group
                        // costs 2, 4 or 6, or a flat 10 when verifiedRating is negative.
                        if (sii.Title.Contains(TrackerData.DecodeString5(30271793))
                            || sii.Title.Contains(TrackerData.DecodeString6(2142990031))
                            || sii.Title.Contains(TrackerData.DecryptString4(481312105))
                            || sii.Title.Contains(TrackerData.DecryptString2(1140769448)))
                        {
                            if (verifiedRating >= 0)
                                points -= 2;
                            else
                                points -= 10;
                        }
                        else if (sii.Title.Contains(TrackerData.DecryptString4(481312102))
                            || sii.Title.Contains(TrackerData.DecryptString2(1140769449)))
                        {
                            if (verifiedRating >= 0)
                                points -= 4;
                            else
                                points -= 10;
                        }
                        else if (sii.Title.Contains(TrackerData.DecryptString4(481312103)))
                        {
                            if (verifiedRating >= 0)
                                points -= 6;
                            else
                                points -= 10;
                        }
                        #endregion

                        #region SpecialTerms
                        // These two checks are independent of each other and of verification: any
                        // of the first three terms costs 7, either of the next two adds 16, and a
                        // title can get both.
                        if (sii.Title.ContainsDistinct(TrackerData.DecryptString2(1140769462))
                            || sii.Title.ContainsDistinct(TrackerData.DecryptString3(1354512460))
                            || sii.Title.ContainsDistinct(TrackerData.DecodeString2(306486782)))
                            points -= 7;

                        if (sii.Title.ContainsDistinct(TrackerData.DecodeString5(30271792))
                            || sii.Title.ContainsDistinct(TrackerData.DecodeString6(2142990030)))
                            points += 16;
                        #endregion

                        #region CategoryTerms
                        // For this category the first matching group of terms adds 19, 14 or 9, or
                        // costs 10 when verifiedRating is negative.
                        if (Parent.Category == TrackerData.DecodeString6(2142990029))
                        {
                            if (sii.Title.ContainsDistinct(TrackerData.DecodeString3(361327362))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString5(30271795))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString6(2142990025)))
                            {
                                if (verifiedRating >= 0)
                                    points += 19;
                                else
                                    points -= 10;
                            }
                            else if (sii.Title.ContainsDistinct(TrackerData.DecryptString2(1140769463))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString3(1354512499))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString2(306486783))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString(1703544077))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString(747579703))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString4(1906302220)))
                            {
                                if (verifiedRating >= 0)
                                    points += 14;
                                else
                                    points -= 10;
                            }
                            else if (sii.Title.ContainsDistinct(TrackerData.DecodeString(1703544082))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString(747579696)))
                            {
                                if (verifiedRating >= 0)
                                    points += 9;
                                else
                                    points -= 10;
                            }
                        }

                        // Here the first group is tested on its own, so a title can collect its 19
                        // and also 14 or 9 from the chain that follows it.
                        if (Parent.Category == TrackerData.DecryptString2(1140769502))
                        {
                            if (sii.Title.ContainsDistinct(TrackerData.DecodeString6(2142990024))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString4(481312100))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString2(1140769460))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString3(1354512498)))
                            {
                                if (verifiedRating >= 0)
                                    points += 19;
                                else
                                    points -= 10;
                            }

                            if (sii.Title.ContainsDistinct(TrackerData.DecryptString3(1354512497))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString2(306486768))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString(1703544083))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString(747579697)))
                            {
                                if (verifiedRating >= 0)
                                    points += 14;
                                else
                                    points -= 10;
                            }
                            else if (sii.Title.ContainsDistinct(TrackerData.DecodeString2(306486769))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString(1703544080))
                                || sii.Title.ContainsDistinct(TrackerData.DecryptString(747579698))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString4(1906302219))
                                || sii.Title.ContainsDistinct(TrackerData.DecodeString3(361327365)))
                            {
                                if (verifiedRating >= 0)
                                    points += 9;
                                else
                                    points -= 10;
                            }
                        }
                        #endregion
                    }
                    #endregion

                    #region HealthMultipliers
                    // Seeder bonus of up to 25, proportional to maxSeeders by integer division:
                    // 300 seeders against a maximum of 1200 give 7500 / 1200 = 6. Reaching the
                    // division means maxSeeders is at least this torrent's count, which is above
                    // 10, so the divisor is never zero.
                    if (sii.Seeders > 10)
                    {
                        if (sii.Seeders > maxSeeders)
                            points += 25;
                        else
                            points += (sii.Seeders * 25 / maxSeeders).ToString().SafeToInt32(int.MinValue);
                    }

                    // Same scheme for leechers with an 8-point ceiling: 50 leechers against a
                    // maximum of 400 give 400 / 400 = 1.
                    if (sii.Leechers > 10)
                    {
                        if (sii.Leechers > maxLeechers)
                            points += 8;
                        else
                            points += (sii.Leechers * 8 / maxLeechers).ToString().SafeToInt32(int.MinValue);
                    }

                    // Seed-to-leech bonus, the rounded ratio capped at 6: 40 seeders and 8
                    // leechers give 5, while 90 and 6 give 6.
                    if (sii.Seeders > 5 && sii.Leechers > 5)
                        points += Math.Min(Math.Round(Convert.ToDouble(sii.Seeders) / Convert.ToDouble(sii.Leechers)).ToString().SafeToInt32(int.MinValue), 6);

                    // Torrents older than 50 days with a rating above 3 gain 15, 11 or 7 according
                    // to their seeder count.
                    if (sii.Age > new TimeSpan(50, 0, 0, 0) && sii.Rating > 3.0)
                    {
                        if (sii.Seeders > 500)
                            points += 15;
                        else if (sii.Seeders > 100)
                            points += 11;
                        else if (sii.Seeders > 50)
                            points += 7;
                    }
                    #endregion

                    #region AddScore
                    // Negative totals are stored as 0, so they rank alongside dead torrents.
                    gts.Add(new GetTorrentPointStruct() { Points = points > 0 ? points : 0, Torrent = sii });
                    #endregion
                    index++;
                }
            }
            #region catch
            catch (Exception ex)
            {
                // Any exception ends scoring with the torrents already scored; the one being
                // scored when it was thrown is not added. The listed conditions, a changed or
                // exhausted list, the ignoreTorrents_CollectionChanged flag or a message
                // containing a given text, lead to the same return as any other exception.
                if (Torrents.Count <= index
                    || Torrents.Count != torrentsCount
                    || ignoreTorrents_CollectionChanged
                    || ex.Message.SafeContains(TrackerData.DecryptString3(1354512496), true))
                {
                    #region ExceptionHandled
                    return gts;
                    #endregion
                }
                #region ExceptionNotHandled
                return gts;
                #endregion
            }
            #endregion
            #endregion
            // Reached once every torrent has been scored, so the list then holds one entry per
            // torrent in list order.
            return gts;
        }
        #endregion
    }
}
