/*
 * Property-change plumbing for a RoverSearch. Setters store a value only when it differs, then
 * call OnPropertyChanged, which passes the name to the Parent's UpdateFromChild, runs
 * RefreshTorrentLinks and raises PropertyChanged. The Torrents collection is the state most
 * members share: two date properties are folded from its items, and new items can have their
 * Parent set back to this search. The ShouldSerialize methods keep zero or unset values out of
 * XmlSerializer output. RefreshTorrentLinks does nothing until WireUpTorrents clears
 * ignoreTorrents_CollectionChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Xml.Serialization;
using TelraRix.Definition;
using Views;

namespace TelraRix
{
	public partial class RoverSearch : INotifyPropertyChanged
	{

		public bool ShouldSerializeSeason()
		{
			return Season != 0;
		}

		public int Episode
		{
			get { return m_Episode; }
			set { if (m_Episode != value) { m_Episode = value; OnPropertyChanged("Episode"); } }
		}

		public bool ShouldSerializeEpisode()
		{
			return Episode != 0;
		}

		public DateTime EpisodeDate
		{
			get { return m_EpisodeDate; }
			set { if (value != m_EpisodeDate) { m_EpisodeDate = value; OnPropertyChanged("EpisodeDate"); } }
		}

		public bool ShouldSerializeEpisodeDate()
		{
			return EpisodeDate != DateTime.MinValue;
		}

		public DateTime DateAdded
		{
			get { return m_DateAdded; }
			set { if (value != m_DateAdded) { m_DateAdded = value; OnPropertyChanged("DateAdded"); } }
		}

		public DateTime DateLastRan
		{
			get { return m_DateLastRan; }
			set { if (value != m_DateLastRan) { m_DateLastRan = value; OnPropertyChanged("DateLastRan"); } }
		}

		/// <summary>
		/// Latest finish date across torrents, skipping unset (MinValue) entries; for finishes on
		/// day 3 and day 5 it returns day 5, and with no finished torrents it returns MinValue.
		/// </summary>
		public DateTime DateLastFinished
		{
			get
			{
				var retVal = default(DateTime);
				foreach (var tor in Torrents)
				{
					if (tor.DateFinished == DateTime.MinValue)
						continue;
					if (tor.DateFinished > retVal)
					{
						retVal = tor.DateFinished;
					}
				}
				return retVal;
			}
		}

		/// <summary>
		/// Earliest real finish date: MinValue and MaxValue entries are skipped, and the first
		/// valid date seeds the running minimum. With no valid dates the result is MinValue.
		/// </summary>
		public DateTime DateFinished
		{
			get
			{
				var retVal = default(DateTime);
				foreach (var tor in Torrents)
				{
					if (tor.DateFinished == DateTime.MinValue)
						continue;
					if (tor.DateFinished == DateTime.MaxValue)
						continue;
					if (retVal == DateTime.MinValue)
					{
						// No reason to compare... first value
						retVal = tor.DateFinished;
						continue;
					}
					if (tor.DateFinished < retVal)
					{
						retVal = tor.DateFinished;
					}
				}
				return retVal;
			}
			// Clamps every later finish date down to the given value. The work is queued on the UI
			// dispatcher, so a read right after the set may still see the old dates. Without
			// Application.Current nothing is changed.
			set
			{
				Action callback = delegate
				{
					foreach (var torrent in Torrents)
						if (torrent.DateFinished > value)
							torrent.DateFinished = value;
				};
				if (Application.Current == null)
					return;
				Application.Current.Dispatcher.BeginInvoke(callback, new object[0]);
			}
		}

		/// <summary>
		/// The value is derived from Torrents, so it is never written to XML.
		/// </summary>
		public bool ShouldSerializeDateFinished()
		{
			return false;
		}

		[XmlElement(IsNullable = true)]
		public ObservableCollection<TorrentData> Torrents
		{
			// Created on first read, so the getter never returns null.
			get { if (m_Torrents == null) { m_Torrents = new ObservableCollection<TorrentData>(); } return m_Torrents; }
			// A new collection gets the change handler, and its current items are replayed as one
			// Add so they can be given this search as Parent.
			set { if (m_Torrents != value) { m_Torrents = value; OnPropertyChanged("Torrents"); Torrents.CollectionChanged += this.OnTorrentsChanged; this.OnTorrentsChanged(null, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, m_Torrents)); } }
		}

		/// <summary>
		/// Items are re-parented only while the app is minimized and only when the event carries
		/// new items.
		/// </summary>
		void OnTorrentsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (Application.Current == null)
				return;

			if (!((TelraRixApp)Application.Current).IsMinimized)
				return;

			if (e.NewItems == null)
				return;
			if (e.NewItems.Count <= 0)
				return;

			foreach (TorrentData dat in e.NewItems)
				dat.Parent = this;
		}

		/// <summary>
		/// Returns the first entry matching both site and format, or null when none matches or
		/// Searches is empty.
		/// </summary>
		public SearchEngineInfo GetSearchEngineInfo(SearchSite site, FormatEnding format)
		{
			SearchEngineInfo ID = null;
			if (Searches == null || Searches.Count < 1)
				return null;
			foreach (SearchEngineInfo current in Searches)
			{
				if (current.Site == site)
				{
					if (current.Format == format)
					{
						ID = current;
						break;
					}
				}
			}
			return ID;
		}

		public void WireUpTorrents()
		{
			ignoreTorrents_CollectionChanged = false;
			RefreshTorrentLinks("Torrents");
		}

		/// <summary>
		/// Only the property names returned by the TrackerData calls have effects. One raises a
		/// further notification. Another refreshes the search, raises a notification, re-parents
		/// the torrents when minimized and the first one has no Parent, and asks the Parent to
		/// update its alert.
		/// </summary>
		void RefreshTorrentLinks(string propertyName)
		{
			if (Application.Current == null)
				return;

			if (ignoreTorrents_CollectionChanged)
				return;

			if (propertyName == TrackerData.DecodeString2(306486732))
				OnPropertyChanged(TrackerData.DecryptString4(481312094));

			if (propertyName != TrackerData.DecodeString6(2142990035))
				return;

			AppActions.RefreshSearch(this);
			OnPropertyChanged(TrackerData.DecodeString3(361327413));

			if (((TelraRixApp)Application.Current).IsMinimized && Torrents != null && Torrents.Count > 0 && Torrents[0].Parent == null)
			{
				for (int i = 0; i < Torrents.Count; i++)
					Torrents[i].Parent = this;
			}

			if (Parent != null)
				Parent.UpdateAlert();
		}

		/// <summary>
		/// For one child property name this search raises two notifications of its own.
		/// </summary>
		public void UpdateFromChild(string propertyName)
		{
			if (propertyName == TrackerData.DecodeString6(2142990012))
			{
				OnPropertyChanged(TrackerData.DecodeString4(1906302236));
				OnPropertyChanged(TrackerData.DecryptString(747579709));
			}
		}


		/// <summary>
		/// The add and remove accessors retry CompareExchange until the field is unchanged between
		/// read and write, so concurrent subscribers are not lost.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged
		{
			add
			{
				var oldHandler = propertyChanged;
				PropertyChangedEventHandler newHandler;
				var foundHandler = default(PropertyChangedEventHandler);
				do
				{
					oldHandler = propertyChanged;
					newHandler = (PropertyChangedEventHandler)Delegate.
						Combine(oldHandler, value);
					foundHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
						ref propertyChanged, newHandler, oldHandler);
				} while (foundHandler != oldHandler);
			}
			remove
			{
				var oldHandler = propertyChanged;
				PropertyChangedEventHandler newHandler;
				var foundHandler = default(PropertyChangedEventHandler);

				do
				{
					oldHandler = propertyChanged;
					newHandler = (PropertyChangedEventHandler)Delegate.
						Remove(oldHandler, value);
					foundHandler = System.Threading.Interlocked.CompareExchange<PropertyChangedEventHandler>(
						ref propertyChanged, newHandler, oldHandler);
				} while (foundHandler != oldHandler);
			}
		}


		/// <summary>
		/// Order: parent first, then link refresh, then listeners. A null or empty name skips the
		/// first two steps but still raises the event.
		/// </summary>
		void OnPropertyChanged(string propertyName)
		{
			if (Parent != null && !string.IsNullOrEmpty(propertyName))
				Parent.UpdateFromChild(propertyName);

			if (!string.IsNullOrEmpty(propertyName))
				RefreshTorrentLinks(propertyName);

			if (propertyChanged == null)
				return;

			this.propertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}
}
