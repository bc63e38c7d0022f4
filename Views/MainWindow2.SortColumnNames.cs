/*
 * Two translators each turn a known column key into another string in two stages. The first stage
 * is a key-to-index dictionary, built on the first call, cached in a static field on
 * ElementAccessors and reused on later calls. The second stage is a switch from that index to the
 * result. TranslateTorrentHeader and TranslateTorrentColumn follow the same pattern, each with its
 * own 19-entry map, CodeMapSix and CodeMapSeven. A null or unrecognized key throws a plain
 * Exception whose message ends with the key. ApplyTorrentColumnSorts compares
 * TranslateTorrentColumn's results with DataGrid column headers, so those results must equal the
 * header text exactly.
 */
using System;
using System.Collections.Generic;
using TelraRix;

namespace Views
{
    /// <summary>
    /// Interaction logic for Shell.xaml
    /// </summary>
    public partial class MainWindow2
    {
        /// <summary>
        /// Returns the string for one of the 19 keys in CodeMapSix. Callers must pass one of those
        /// keys or handle the thrown Exception.
        /// </summary>
        public string TranslateTorrentHeader(string column)
        {
            if (column != null)
            {
                // The map is built only on the first call; later calls go straight to the lookup.
                if (ElementAccessors.CodeMapSix == null)
                {
                    // The capacity of 19 equals the number of entries added, so the dictionary
                    // does not need to grow while it is being filled.
                    Dictionary<string, int> map = new Dictionary<string, int>(19);
                    // Dictionary.Add throws ArgumentException on a repeated key, so every key
                    // string added below must be distinct.
                    map.Add(TrackerData.DecryptString2(1140769303), 0);
                    map.Add(TrackerData.DecodeString6(2142989928), 1);
                    map.Add(TrackerData.DecodeString3(361327170), 2);
                    map.Add(TrackerData.DecryptString(747579885), 3);
                    map.Add(TrackerData.DecodeString2(306486449), 4);
                    map.Add(TrackerData.DecryptString2(1140769766), 5);
                    map.Add(TrackerData.DecodeString6(2142990014), 6);
                    map.Add(TrackerData.DecodeString3(361327378), 7);
                    map.Add(TrackerData.DecryptString(747579839), 8);
                    map.Add(TrackerData.DecodeString2(306486450), 9);
                    map.Add(TrackerData.DecryptString4(481312192), 10);
                    map.Add(TrackerData.DecodeString3(361327173), 11);
                    map.Add(TrackerData.DecodeString(1703544249), 12);
                    map.Add(TrackerData.DecryptString2(1140769435), 13);
                    map.Add(TrackerData.DecodeString5(30271876), 14);
                    map.Add(TrackerData.DecryptString(747579493), 15);
                    map.Add(TrackerData.DecryptString3(1354512642), 16);
                    map.Add(TrackerData.DecodeString6(2142989931), 17);
                    map.Add(TrackerData.DecodeString4(1906302396), 18);
                    // The field is set only after all the Adds succeed. A throw during the build
                    // therefore leaves it null, and the next call rebuilds the map from scratch.
                    ElementAccessors.CodeMapSix = map;
                }

                int index;
                // The default string comparer makes this lookup exact and case-sensitive.
                // TryGetValue turns a missing key into a false result instead of a
                // KeyNotFoundException, so the key falls through to the Exception at the end.
                if (ElementAccessors.CodeMapSix.TryGetValue(column, out index))
                {
                    switch (index)
                    {
                        case 0:
                            return TrackerData.DecodeString2(306486765);
                        case 1:
                            return TrackerData.DecodeString3(361327172);
                        case 2:
                            return TrackerData.DecryptString2(1140769767);
                        case 3:
                            // This case returns the same call used as its key, so that key
                            // translates to itself.
                            return TrackerData.DecryptString(747579885);
                        case 4:
                        // Keys 4 and 5 share one result, so the translation is many-to-one for
                        // them and cannot be reversed.
                        case 5:
                            return TrackerData.DecodeString6(2142989930);
                        case 6:
                            return TrackerData.DecodeString2(306486440);
                        case 7:
                            // Like case 3, cases 7 and 13 return the same calls as their keys.
                            return TrackerData.DecodeString3(361327378);
                        case 8:
                            return TrackerData.DecryptString2(1140769764);
                        case 9:
                            return TrackerData.DecryptString(747579494);
                        case 10:
                            return TrackerData.DecodeString6(2142989941);
                        case 11:
                            return TrackerData.DecodeString2(306486758);
                        case 12:
                            return TrackerData.DecodeString3(361327565);
                        case 13:
                            return TrackerData.DecryptString2(1140769435);
                        case 14:
                            return TrackerData.DecryptString(747579876);
                        case 15:
                            return TrackerData.DecodeString6(2142989940);
                        case 16:
                            return TrackerData.DecodeString2(306486451);
                        case 17:
                            return TrackerData.DecodeString3(361327572);
                        case 18:
                            return TrackerData.DecryptString2(1140769765);
                    }
                }
            }
            // Both null and unrecognized keys end up here. Concatenating a null column adds
            // nothing, so in that case the message carries only the prefix.
            throw new Exception(TrackerData.DecryptString(747579495) + column);
        }

        /// <summary>
        /// Follows the same pattern as TranslateTorrentHeader but with its own cache, CodeMapSeven.
        /// ApplyTorrentColumnSorts calls it once per column for each saved pair and compares the
        /// result with the header text using ==.
        /// </summary>
        public string TranslateTorrentColumn(string column)
        {
            if (column != null)
            {
                if (ElementAccessors.CodeMapSeven == null)
                {
                    Dictionary<string, int> map = new Dictionary<string, int>(19);
                    map.Add(TrackerData.DecryptString4(481312005), 0);
                    map.Add(TrackerData.DecodeString5(30271879), 1);
                    map.Add(TrackerData.DecodeString4(1906302395), 2);
                    map.Add(TrackerData.DecodeString(1703544254), 3);
                    map.Add(TrackerData.DecryptString3(1354512641), 4);
                    map.Add(TrackerData.DecryptString4(481312193), 5);
                    map.Add(TrackerData.DecodeString5(30271881), 6);
                    map.Add(TrackerData.DecodeString4(1906302251), 7);
                    map.Add(TrackerData.DecodeString(1703544255), 8);
                    map.Add(TrackerData.DecryptString3(1354512605), 9);
                    map.Add(TrackerData.DecodeString6(2142989941), 10);
                    map.Add(TrackerData.DecodeString4(1906302394), 11);
                    map.Add(TrackerData.DecodeString2(306486757), 12);
                    map.Add(TrackerData.DecryptString4(481311806), 13);
                    map.Add(TrackerData.DecodeString3(361327175), 14);
                    map.Add(TrackerData.DecodeString(1703544125), 15);
                    map.Add(TrackerData.DecryptString2(1140769443), 16);
                    map.Add(TrackerData.DecodeString5(30271878), 17);
                    map.Add(TrackerData.DecryptString(747579709), 18);
                    // As with the other map, the cache is set only after all 19 Adds succeed.
                    ElementAccessors.CodeMapSeven = map;
                }

                int index;
                // An unrecognized key misses here and falls through to the throw at the end.
                if (ElementAccessors.CodeMapSeven.TryGetValue(column, out index))
                {
                    switch (index)
                    {
                        case 0:
                            return TrackerData.DecryptString3(1354512640);
                        case 1:
                            return TrackerData.DecodeString4(1906302393);
                        case 2:
                            return TrackerData.DecryptString4(481311807);
                        case 3:
                            // Cases 3 and 11 return the same calls as their keys, so those keys
                            // translate to themselves.
                            return TrackerData.DecodeString(1703544254);
                        case 4:
                            return TrackerData.DecodeString5(30271873);
                        case 5:
                            return TrackerData.DecryptString3(1354512647);
                        case 6:
                            return TrackerData.DecodeString4(1906302229);
                        case 7:
                            return TrackerData.DecryptString4(481312183);
                        case 8:
                            return TrackerData.DecodeString(1703544252);
                        case 9:
                            return TrackerData.DecodeString5(30271872);
                        case 10:
                            return TrackerData.DecryptString3(1354512646);
                        case 11:
                            return TrackerData.DecodeString4(1906302394);
                        case 12:
                            return TrackerData.DecryptString4(481311804);
                        case 13:
                            return TrackerData.DecodeString(1703544253);
                        case 14:
                            return TrackerData.DecodeString5(30271876);
                        case 15:
                            return TrackerData.DecryptString3(1354512645);
                        case 16:
                            return TrackerData.DecodeString4(1906302346);
                        case 17:
                            return TrackerData.DecryptString4(481311805);
                        case 18:
                            return TrackerData.DecodeString(1703543874);
                    }
                }
            }
            // ApplyTorrentColumnSorts does not catch this, so the exception propagates out of it
            // and out of ApplyTorrentSorts.
            throw new Exception(TrackerData.DecodeString5(30271875) + column);
        }
    }
}
