/*
 * Partial RoverSearch members that summarise the per-engine SearchEngineInfo entries in Searches
 * into page, query and result counts and a single Status line. Each count getter copies Searches
 * into a new List and walks it, so values are recomputed on every read and nothing is cached.
 * Status reads several of these counts, and because it has no backing field, bound views see a new
 * value only after UpdateStatus raises its change notification.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

#endregion

namespace TelraRix
{
    public partial class RoverSearch : INotifyPropertyChanged
    {
        #region Searches

        /// <summary>
        /// Created lazily on first read, so the getter never returns null even after
        /// deserialisation leaves the field unset.
        /// </summary>
        public ObservableCollection<SearchEngineInfo> Searches
        {
            get
            {
                if (m_Searches == null)
                    m_Searches = new ObservableCollection<SearchEngineInfo>();
                return m_Searches;
            }
            set
            {
                // Reference comparison: assigning the same collection instance raises no
                // notification, while any different instance does, even one with equal contents.
                if (!ReferenceEquals(value, m_Searches))
                {
                    m_Searches = value;
                    OnPropertyChanged("Searches");
                }
            }
        }

        /// <summary>
        /// Returns true only when at least one engine entry exists, letting serializers that honour
        /// the ShouldSerialize pattern omit an empty list.
        /// </summary>
        public bool ShouldSerializeSearches()
        {
            return Searches.Count > 0 ? true : false;
        }

        /// <summary>
        /// Status is computed, so callers must invoke this after engine counts change for bindings
        /// to re-read it.
        /// </summary>
        public void UpdateStatus()
        {
            OnPropertyChanged("Status");
        }

        #endregion

        #region BackCount

        /// <summary>
        /// True only when Searches is non-empty and every engine's BackCount equals its
        /// CurrentPage; one lagging engine or an empty list gives false.
        /// </summary>
        public bool IsBack
        {
            get
            {
                // Iterating a copy means changes to the observable collection during the loop do
                // not disturb the enumeration.
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        if (searchEngine.BackCount != searchEngine.CurrentPage)
                            return false;
                    }
                else
                    return false;
                return true;
            }
        }

        #endregion

        #region IsSucceeded

        /// <summary>
        /// True as soon as any single engine has SuccessfulCount, BackCount and CurrentPage all
        /// equal; e.g. engines (3,3,3) and (1,2,2) give true from the first. An empty list gives
        /// false.
        /// </summary>
        public bool IsSucceeded
        {
            get
            {
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        if (searchEngine.SuccessfulCount == searchEngine.BackCount)
                        {
                            if (searchEngine.BackCount == searchEngine.CurrentPage)
                                return true;
                        }
                    }
                else
                    return false;
                return false;
            }
        }

        #endregion

        #region currentPage

        /// <summary>
        /// Highest CurrentPage across engines, e.g. pages 3 and 1 give 3.
        /// </summary>
        public int currentPage
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        if (searchEngine.CurrentPage > result)
                            result = searchEngine.CurrentPage;
                    }

                // A maximum of 1 with no torrents collected is reported as 0, so engines at page 1
                // and 1 with an empty Torrents give 0.
                if (result == 1 && Torrents.Count < 1)
                    result = 0;
                return result;
            }
        }

        #endregion

        #region totalPages

        /// <summary>
        /// Highest TotalPages across engines, adjusted below.
        /// </summary>
        public int totalPages
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        if (searchEngine.TotalPages > result)
                            result = searchEngine.TotalPages;
                    }

                // With no torrents the result becomes 0 when Parent.HowOften is non-zero or the
                // maximum is 1; with HowOften 0, a maximum of 5 and no torrents, 5 is kept.
                if ((Parent.HowOften != 0 || result == 1) && Torrents.Count < 1)
                    result = 0;

                return result;
            }
        }

        #endregion

        #region queriesCount

        /// <summary>
        /// Sum of CurrentPage over all engines, e.g. pages 3 and 2 give 5; 0 when Searches is
        /// empty.
        /// </summary>
        public int queriesCount
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        result += searchEngine.CurrentPage;
                    }
                return result;
            }
        }

        #endregion

        #region redundantCount

        /// <summary>
        /// Sum of each engine's redundantCount; 0 when Searches is empty.
        /// </summary>
        public int redundantCount
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        result += searchEngine.redundantCount;
                    }
                return result;
            }
        }

        #endregion

        #region filteredCount

        /// <summary>
        /// Sum of each engine's filteredCount; 0 when Searches is empty.
        /// </summary>
        public int filteredCount
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        result += searchEngine.filteredCount;
                    }
                return result;
            }
        }

        #endregion

        #region queriesBackCount

        /// <summary>
        /// Sum of BackCount over all engines; 0 when Searches is empty.
        /// </summary>
        public int queriesBackCount
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        result += searchEngine.BackCount;
                    }
                return result;
            }
        }

        #endregion

        #region failedQueryCount

        public int failedQueryCount
        {
            get
            {
                int result = 0;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        // Per engine the failures are BackCount minus SuccessfulCount; engines (4
                        // back, 3 successful) and (2, 2) give 1 in total.
                        result += searchEngine.BackCount - searchEngine.SuccessfulCount;
                    }
                return result;
            }
        }

        #endregion

        #region Status

        /// <summary>
        /// Excluded from XML because it is derived entirely from the other members.
        /// </summary>
        [XmlIgnore]
        public string Status
        {
            get
            {
                string status = string.Empty;
                bool succeeded = false;
                List<SearchEngineInfo> list = new List<SearchEngineInfo>(Searches);
                if (list != null && list.Count > 0)
                    foreach (SearchEngineInfo searchEngine in list)
                    {
                        // Unlike IsBack, one engine with BackCount equal to CurrentPage is enough
                        // to take the detailed branch.
                        if (searchEngine.BackCount == searchEngine.CurrentPage)
                        {
                            succeeded = true;
                            break;
                        }
                    }
                else
                    return Torrents.Count + TrackerData.DecodeString2(306486730);
                // The filtered and redundant part stays empty when both counts are 0 and is
                // appended at the end of the returned line.
                if (succeeded)
                {
                    if (filteredCount > 0 && redundantCount > 0)
                        status = "Loaded " + (filteredCount + redundantCount) + " ,Filtered #" + filteredCount +
                                 ", Redundant #" + redundantCount + " results";
                    else if (filteredCount > 0)
                        status = "Loaded " + (filteredCount + redundantCount) + " ,Filtered #" + filteredCount +
                                 TrackerData.DecodeString(1703544085);
                    else if (redundantCount > 0)
                        status = TrackerData.DecodeString5(30271788) + (filteredCount + redundantCount) +
                                 TrackerData.DecodeString2(306486728) + redundantCount +
                                 TrackerData.DecryptString(747579662);

                    // Successful queries shown are queriesBackCount minus failedQueryCount; with
                    // BackCount 4+2 and 1 failure that is 5. The failed count appears only when
                    // above 0. Every count here re-walks Searches.
                    return Torrents.Count + TrackerData.DecryptString(747579663) +
                           (queriesBackCount - failedQueryCount) + TrackerData.DecryptString4(481312097) +
                           queriesCount + TrackerData.DecryptString3(1354512500) +
                           (failedQueryCount > 0
                                ? TrackerData.DecodeString3(361327411) + failedQueryCount +
                                  TrackerData.DecodeString3(361327410)
                                : TrackerData.DecodeString(1703544081)) +
                           TrackerData.DecodeString2(306486729) + currentPage +
                           TrackerData.DecodeString(1703544090) + totalPages +
                           TrackerData.DecodeString(1703544091) + status;
                }
                else if (currentPage > 1)
                {
                    // Reached when no engine has caught up but more than one page has been
                    // requested.
                    status = TrackerData.DecryptString(747579656);
                }
                else
                {
                    // Fallback when no engine has caught up and currentPage is 0 or 1.
                    status = TrackerData.DecodeString6(2142990032);
                }
                return status;
            }
        }

        #endregion

        #region Season

        /// <summary>
        /// Setter raises the Season notification only when the value actually changes.
        /// </summary>
        public int Season
        {
            get { return m_Season; }
            set
            {
                if (value != m_Season)
                {
                    m_Season = value;
                    OnPropertyChanged("Season");
                }
            }
        }

        #endregion
    }
}
