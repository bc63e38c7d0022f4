namespace TelraRix
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows;

    using TelraRix.Extension;
    using TelraRix.Properties;

    /// <summary>
    /// Holds search state informations.
    /// Associated to a specific search engine, publisher and category.
    /// </summary>
    public partial class RoverSearch : INotifyPropertyChanged
    {
        /// <summary>
        /// Catches all previously saved torrents that are finished
        /// so that their finished date gets recorded and the
        /// recently torrents page is filled correctly.
        /// </summary>
        private sealed partial class FinishDateUpdate
        {
            /// <summary>
            /// Stamps FinishedDate on every owner torrent already marked finished, without saving;
            /// does nothing unless an application, its main window and a non-default date are
            /// present.
            /// </summary>
            public void MarkFinishedTorrents()
            {
                if (Application.Current == null)
                {
                    return;
                }

                if (Application.Current.MainWindow == null)
                {
                    return;
                }

                // An unset date (DateTime.MinValue) would stamp a meaningless finish time, so it
                // counts as no date.
                if (this.FinishedDate == default(DateTime))
                {
                    return;
                }

                var finishedTorrents = new ObservableCollection<TorrentData>();
                // Finished torrents are gathered first so the stamping loop below never modifies
                // Owner.Torrents while it is being enumerated.
                foreach (var torrent in this.Owner.Torrents)
                {
                    // IsFinished compared with true so a null value counts as not finished.
                    if (torrent.IsFinished != true)
                    {
                        continue;
                    }

                    finishedTorrents.Add(torrent);
                }

                foreach (var torrent in finishedTorrents)
                {
                    // Parent is set before the date so the torrent refers to this owner when the
                    // date is applied.
                    torrent.Parent = this.Owner;
                    torrent.SetDateFinishedWithoutSave(this.FinishedDate);
                }
            }
        }
    }
}
