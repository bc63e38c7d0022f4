/*
 * Builds the search text for one RoverSearch from the parent's search phrase and a suffix for an
 * episode or date, and splits that text into terms, leaving out words in brackets and stop words.
 * GetFormat picks the suffix by Parent.HowOften. Once uses the format as given, Weekly fills
 * season and episode tokens, and Daily fills date tokens. GetSearch puts Parent.SearchFixed in
 * front of the suffix, and GetSearchOld puts Parent.Search. GetDateToUseForAgeCalcs picks a
 * reference date, and IsWaiting and IsNew compare it with the current time. The remaining methods
 * set the best-torrent flags and raise change notifications on the torrent list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelraRix.Extension;
using System.IO;
using System.Management;
using TelraRix;
using System.ComponentModel;
using TelraRix.SVC;
using System.Windows;
using System.Xml.Serialization;
using TelraRix.Properties;
using Views;

namespace TelraRix
{
	public partial class RoverSearch : INotifyPropertyChanged
	{
		/// <summary>
		/// Sets IsBestTorrent on BestTorrent and clears it on every other entry. Any exception is
		/// swallowed, so a failure leaves the flags partly updated.
		/// </summary>
		private void UpdateBestTorrentFlags()
		{
			if ( Torrents == null || Torrents.Count < 1 )
				return;

			int count = Torrents.Count;

			try
			{
				TorrentData bt = BestTorrent;

				if ( bt != null )
				{
					bt.IsBestTorrent = true;

					if ( Torrents != null && Torrents.Count > 0 )
					{
						for ( int i = 0; i < Torrents.Count; i++ )
						{
							// If the list size no longer matches the count taken before the loop,
							// the pass stops early and some flags stay unchanged.
							if ( Torrents.Count != count )
								return;

							if ( Torrents[i] != bt )
								Torrents[i].IsBestTorrent = false;
						}
					}
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// With a non-empty list, only those torrents raise the BackgroundOpacity change. With null
		/// or an empty list, every entry in Torrents raises it, so bound views read the value
		/// again.
		/// </summary>
		public void SetTorrentHighlight(List<TorrentData> torrents = null)
		{
			if ( torrents != null &&
				 torrents.Count > 0 )
			{
				foreach ( TorrentData tn in torrents )
					tn.PublicOnPropertyChanged("BackgroundOpacity");
			}
			else
			{
				if ( Torrents != null &&
					 Torrents.Count > 0 )
				{
					foreach ( TorrentData tn in Torrents )
						tn.PublicOnPropertyChanged("BackgroundOpacity");
				}
			}
		}

		/// <summary>
		///     Searches For a Torrent on established Format.
		/// </summary>
		public List<string> GetSearchTerms( string torrentFormat = null )
		{
			List<string> retVal = new List<string>();

			string[] splits = null;

			string search = "";

			// With a format, the split text is the fixed search plus the formatted suffix. For
			// example, "Show Name" with "S01E02" gives the terms Show, Name and S01E02.
			if ( !String.IsNullOrEmpty( torrentFormat ) )
			{
				search = GetSearch( torrentFormat );

				splits = search.Split( ' ' );
			}
			else
				splits = Parent.SearchFixed.Split( ' ' );

			if ( splits != null )
			{
				if ( splits.Length > 0 )
				{
					// An empty first piece, as from empty text or text that starts with a space,
					// leaves the list empty.
					if ( !String.IsNullOrEmpty( splits[0] ) )
					{
						retVal = splits.ToList();
					}
				}
			}

			for ( int i = 0; i < retVal.Count; i++ )
			{
				// After each removal the index steps back, so the word that moves into slot i is
				// still checked.
				if ( retVal[i].StartsWith( "(" ) )
				{
					retVal.Remove( retVal[i] );
					i--;
					continue;
				}
			}

			for ( int i = 0; i < retVal.Count; i++ )
			{
				// Drops any word whose lower-cased text is found in the application's
				// SearchStopWords.
				if ( ((TelraRixApp)Application.Current).SearchStopWords.SafeContains( retVal[i].SafeToLower(), true ) )
				{
					retVal.Remove( retVal[i] );
					i--;
					continue;
				}
			}

			return retVal;
		}

		public String GetSearch( String Format )
		{
			String theFormat = GetFormat( Format );

			// The space is added only for a non-empty suffix, so a search with no suffix has no
			// trailing space.
			if ( theFormat != "" )
				theFormat = " " + theFormat;

			return Parent.SearchFixed + theFormat;
		}

		public String GetSearchOld( String Format )
		{
			String theFormat = GetFormat( Format );

			if ( theFormat != "" )
				theFormat = " " + theFormat;

			return Parent.Search + theFormat;
		}

		public String GetFormat( String Format )
		{
			String retVal;

			switch ( Parent.HowOften )
			{
				case HowOftens.Once:

					if ( String.IsNullOrEmpty( Format ) )
						return "";

					// The literal "{none}" means no suffix at all.
					if ( Format == "{none}" )
						return "";

					return Format;

				case HowOftens.Weekly:

					if ( Format == null )
						Format = "S{season}E{ep}";

					// A season of -1 replaces the format with the bare episode number.
					if ( Season == -1 )
						Format = "{e}";

					retVal = "";

					// Throws when the season is above 9 and the format has {s} but not {season}.
					// For example, season 12 with "S{s}E{ep}" throws.
					if ( Season > 9 )
						if ( Format.IndexOf( "{season}", StringComparison.OrdinalIgnoreCase ) < 0 && Format.IndexOf( "{s}", StringComparison.OrdinalIgnoreCase ) >= 0 )
							throw new Exception( "Invalid Episode Format" );

					if ( Episode > 9 )
						if ( Format.IndexOf( "{ep}", StringComparison.OrdinalIgnoreCase ) < 0 && Format.IndexOf( "{e}", StringComparison.OrdinalIgnoreCase ) >= 0 )
							throw new Exception( "Invalid Episode Format" );

					// For season 3, episode 7 and "S{season}E{ep}", this gives "S03E07". {m} and
					// {month} use Episode + 1, so episode 0 gives "1" or "01".
					retVal = retVal + Format.SafeReplace( "{s}", Season.ToString( "0" ), true ).SafeReplace( "{season}", Season.ToString( "00" ), true ).
							 SafeReplace( "{e}", Episode.ToString(), true ).SafeReplace( "{ep}", Episode.ToString( "00" ), true ).SafeReplace( "{x}", Episode.ToString( "00" ), true ).
							 SafeReplace( "{m}", (Episode + 1).ToString( "0" ), true ).SafeReplace( "{month}", (Episode + 1).ToString( "00" ), true );

					return retVal;

				case HowOftens.Daily:

					if ( Format == null )
						Format = "{yyyy}.{MM}.{dd}";

					retVal = "";

					// The checks on month and day match. A month above 9 throws when only {M} is
					// present, and a day above 9 throws when only {d} is present.
					if ( EpisodeDate.Month > 9 )
						if ( Format.IndexOf( "{MM}", StringComparison.OrdinalIgnoreCase ) < 0 && Format.IndexOf( "{M}", StringComparison.OrdinalIgnoreCase ) >= 0 )
							throw new Exception( "Invalid Date Format" );

					if ( EpisodeDate.Day > 9 )
						if ( Format.IndexOf( "{dd}", StringComparison.OrdinalIgnoreCase ) < 0 && Format.IndexOf( "{d}", StringComparison.OrdinalIgnoreCase ) >= 0 )
							throw new Exception( "Invalid Date Format" );

					// Month 3 and day 5 give "03" and "05" for {MM} and {dd}, and "3" and "5" for
					// {M} and {d}.
					retVal = retVal + Format.SafeReplace( "{yyyy}", EpisodeDate.Year.ToString( "0000" ), true ).SafeReplace( "{y}", EpisodeDate.Year.ToString( "0" ), true ).
							 SafeReplace( "{M}", EpisodeDate.Month.ToString( "0" ), true ).SafeReplace( "{MM}", EpisodeDate.Month.ToString( "00" ), true ).
							 SafeReplace( "{d}", EpisodeDate.Day.ToString( "0" ), true ).SafeReplace( "{dd}", EpisodeDate.Day.ToString( "00" ), true );

					return retVal;

				default:
					throw new Exception( "No File Format Chosen" );
			}
		}

		[XmlIgnore]
		public String SimpleSearch
		{
			get
			{
				String Search = "";
				String SearchFormat;
				List<SearchEngineInfo> Terms = new List<SearchEngineInfo>( Searches );

				// Uses the first search engine's format. With no engines it passes null, so Weekly
				// and Daily fall back to their default patterns.
				SearchFormat = Terms == null || Terms.Count < 1 ? null : Terms[0].Format.Format;

				Search = GetSearchOld( SearchFormat );
				
				return Search;
			}
		}

		private TimeSpan GetSearchInterval()
		{
			switch ( Parent.HowOften )
			{
				case HowOftens.Once:
					return new TimeSpan( 0 );

				case HowOftens.Daily:
					// Daily gets its delay from the search just before this one in
					// Parent.RoverSearches.
					RoverSearch previous = Parent.RoverSearches[Parent.RoverSearches.IndexOf( this ) - 1];
					return AppActions.GetNextRunDelay( previous );

				case HowOftens.Weekly:
					return new TimeSpan( 7, 0, 0, 0 );
			}

			throw new Exception( "No Interval Found, Please Contact Me At: support@mail.example" );
		}

		/// <summary>
		/// Chooses the first that applies: the parent's expected success date when this is the last
		/// search, then the previous search's finished upload plus the interval, then for Daily the
		/// later of EpisodeDate and DateAdded, then DateAdded alone when it is the only search, and
		/// otherwise DateAdded plus the interval.
		/// </summary>
		public DateTime GetDateToUseForAgeCalcs()
		{
			if ( Parent.LastRoverSearch != null && Parent.LastRoverSearch == this )
				if ( Parent.DateNextExpectedSuccess != default( DateTime ) )
					return Parent.DateNextExpectedSuccess;

			// For example, if the previous best finished torrent was uploaded at time T and the
			// search is Weekly, the result is T plus seven days.
			if ( Parent.RoverSearches != null && Parent.RoverSearches.Count > 0 && this != Parent.RoverSearches[0] )
			{
				RoverSearch parent = Parent.RoverSearches[Parent.RoverSearches.IndexOf( this ) - 1];

				if ( parent.BestFinishedTorrent != null )
					return parent.BestFinishedTorrent.DateUploaded + GetSearchInterval();
			}

			if ( Parent.HowOften == HowOftens.Daily )
			{
				if ( EpisodeDate > DateAdded )
					return EpisodeDate;
				else
					return DateAdded;
			}

			if ( Parent.RoverSearches != null && Parent.RoverSearches.Count == 1 )
				return DateAdded;

			return DateAdded + GetSearchInterval();
		}

		public bool IsWaiting
		{
			get
			{
				if ( IsFinished )
					return false;

				// The search is waiting while the reference date is still in the future.
				if ( DateTime.Now - GetDateToUseForAgeCalcs() < new TimeSpan( 0, 0, 0 ) )
					return true;

				return false;
			}
		}
				
		public bool IsNew
		{
			get
			{
				if ( IsFinished )
					return false;

				// The search is new when the reference date passed less than NewLessThanXHours
				// ago. With 24, a date 5 hours ago counts as new and one 30 hours ago does not.
				if ( DateTime.Now - GetDateToUseForAgeCalcs() >= new TimeSpan( 0 ) )
					if ( DateTime.Now - GetDateToUseForAgeCalcs() < new TimeSpan( Settings.Default.NewLessThanXHours, 0, 0 ) )
						return true;

				return false;
			}
		}
	}
}
