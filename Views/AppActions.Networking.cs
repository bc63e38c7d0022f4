using Amib.Threading;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.Windows;
using System.Xml;
using IWshRuntimeLibrary;
using TelraRix;
using TelraRix.Definition;
using TelraRix.Extension;
using TelraRix.SVC;
using File = System.IO.File;
using Settings = TelraRix.Properties.Settings;

namespace Views
{
  /// <summary>
  /// Provides static routines used across the client.
  /// </summary>
  public static partial class AppActions
  {
    /// <summary>
    /// Checks whether the configured site hosts and site addresses can be reached
    /// and records the outcome on the application.
    /// </summary>
    private static object CheckSiteConnectivity(object state)
    {
      // Each probe can block for up to five seconds, so with every site unreachable this runs for
      // five seconds times the number of hosts plus addresses, plus the two index-0 checks.
      TelraRixApp app = (TelraRixApp)Application.Current;
      // If the first host answers, both flags are set and the remaining hosts and the site
      // addresses are never probed.
      if (IsHostReachable(GetSiteHost(0)))
      {
        app.HostsReachable = true;
        app.SitesReachable = true;
        return null;
      }
      bool reachable = false;
      // This loop starts again at index 0, so the first host is probed a second time; with an
      // empty host list it sets nothing.
      for (int index = 0; index < QuinaryLookupKeys.Count; index++)
      {
        if (IsHostReachable(GetSiteHost(index)))
        {
          reachable = true;
          break;
        }
      }
      if (reachable)
      {
        app.HostsReachable = true;
        app.SitesReachable = true;
        return null;
      }
      // From here on no host was reachable, so exit confirmation is turned off whatever the site
      // addresses return.
      app.HostsReachable = false;
      if (IsHostReachable(GetSiteUrl(0)))
      {
        app.SitesReachable = true;
        return null;
      }
      reachable = false;
      for (int index = 0; index < QuaternaryLookupKeys.Count; index++)
      {
        if (IsHostReachable(GetSiteUrl(index)))
        {
          reachable = true;
          break;
        }
      }
      // SitesReachable ends up true only if at least one site address answered on port 80.
      app.SitesReachable = reachable;
      return null;
    }

    /// <summary>
    /// Tests for the existence of the startup shortcut.
    /// </summary>
    public static bool ShortcutExists() { return File.Exists(ShortcutPath); }

    /// <summary>
    /// Creates a new WSH Shell instance and using it, creates the startup shortcut.
    /// </summary>
    public static void CreateShortcut()
    {
      WshShell shell = new WshShellClass();
      IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(ShortcutPath);
      shortcut.TargetPath = TrackerData.DecryptString3(1354512433);
      shortcut.IconLocation = TelraRixApp.LoadedAssembly.Location;
      shortcut.Save();
    }

    /// <summary>
    /// Deletes the startup shortcut.
    /// </summary>
    public static void DeleteStartupShortcut() { File.Delete(ShortcutPath); }

    /// <summary>
    /// Queues a work item that reads the given files, parses the saved searches they hold
    /// and forwards them to the <paramref name="callback"/>.
    /// </summary>
    /// <param name="fileNames">Files to read.</param>
    /// <param name="callback">Receives the parsed searches or the error.</param>
    /// <param name="startRank">Rank given to the first parsed search. Default is <c>-1</c>.</param>
    public static void OpenTrfFiles(string[] fileNames, OpenTrfFileDelegate callback, int startRank = -1)
    {
      // Parsing runs on the worker pool at the highest priority, so the callback is invoked on a
      // pool thread, not the UI thread.
      OpenTrfStruct request = new OpenTrfStruct
      {FileNames = fileNames, Callback = callback, StartRank = startRank};
      ((TelraRixApp)Application.Current).WorkerPool.QueueWorkItem(new WorkItemCallback(ParseTrfFiles), request, WorkItemPriority.Highest);
    }

    /// <summary>
    /// Reads and deserializes the files of an <see cref="OpenTrfStruct"/>, fills in missing
    /// sites, formats and ranks, and passes the result to its callback.
    /// </summary>
    private static object ParseTrfFiles(object state)
    {
      OpenTrfStruct request = (OpenTrfStruct)state;
      List<RoverData> allRovers = null;
      // A positive start rank numbers searches consecutively across all files, e.g. start 5 with
      // two files of three searches gives ranks 5 to 10.
      int rank = request.StartRank;
      foreach (string fileName in request.FileNames)
      {
        string content = ReadSanitizedFile(fileName);
        List<RoverData> rovers = null;
        try
        {
          rovers = content.DeserializeFromString<List<RoverData>>();
        }
        catch (Exception ex)
        {
          if (request.Callback != null)
          {
            request.Callback(null, ex);
          }
          return null;
        }
        // An empty or null file also ends the batch, with a callback of two nulls that callers
        // must treat as "nothing loaded".
        if (rovers == null || rovers.Count < 1)
        {
          if (request.Callback != null)
          {
            request.Callback(null, null);
          }
          return null;
        }
        bool hasUnranked = false;
        // The unranked check only matters when no start rank was given, since a positive start
        // rank overwrites every rank.
        if (rank < 1)
        {
          foreach (RoverData rover in rovers)
          {
            if (rover.Rank == 0)
            {
              hasUnranked = true;
              break;
            }
          }
        }
        foreach (RoverData rover in rovers)
        {
          if (rover.SitesCount < 1)
          {
            // Searches with no sites get the current selection; sites are filled only for Once,
            // Weekly and Daily, other frequencies stay empty.
            if (rover.HowOften == HowOftens.Once)
            {
              foreach (long siteId in ParseSelectedSiteIds())
              {
                rover.SiteSeriesIds.Add(siteId);
              }
            }
            else if (rover.HowOften == HowOftens.Weekly || rover.HowOften == HowOftens.Daily)
            {
              foreach (long siteId in LoadSelectedSiteIds())
              {
                rover.SiteSeriesIds.Add(siteId);
              }
            }
          }
          if (rover.FormatsCount < 1)
          {
            if (rover.HowOften == HowOftens.Once)
            {
              foreach (long formatId in ParseOnceFormatIds())
              {
                rover.FormatSeriesIds.Add(formatId);
              }
            }
            else if (rover.HowOften == HowOftens.Weekly)
            {
              foreach (long formatId in LoadWeeklyFormatIds())
              {
                rover.FormatSeriesIds.Add(formatId);
              }
            }
            else if (rover.HowOften == HowOftens.Daily)
            {
              foreach (long formatId in LoadDailyFormats())
              {
                rover.FormatSeriesIds.Add(formatId);
              }
            }
          }
          // Rank must advance after each assignment so every search in the batch gets a distinct
          // rank.
          if (rank > 0)
          {
            rover.Rank = rank;
            rank++;
          }
          else if (hasUnranked)
          {
            rover.Rank += 1;
          }
        }
        // The first file's list is reused as the result, so later files are appended into it.
        if (allRovers == null)
        {
          allRovers = rovers;
        }
        else
        {
          allRovers.AddRange(rovers);
        }
      }
      // Reached only when every file parsed and held at least one search; a zero-length file list
      // gives a callback with a null list and no error.
      if (request.Callback != null)
      {
        request.Callback(allRovers, null);
      }
      return null;
    }

    /// <summary>
    /// Attempts to connect to <paramref name="host" /> on port 80 within five seconds.
    /// </summary>
    /// <param name="host">Address requiring validation.</param>
    public static bool IsHostReachable(string host)
    {
      // Only IPv4 is used, so a host that resolves solely to IPv6 reports unreachable.
      Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
      try
      {
        IAsyncResult result = socket.BeginConnect(host, 80, null, null);
        // The wait is bounded at 5000 ms; a timed-out connect returns false and the socket is
        // closed in the finally block.
        bool connected = result.AsyncWaitHandle.WaitOne(5000, true);
        if (!connected)
        {
          return false;
        }
        // EndConnect throws if the connect failed, which the catch turns into false.
        socket.EndConnect(result);
        return connected;
      }
      catch
      {
        return false;
      }
      finally
      {
        socket.Close();
      }
    }

    /// <summary>
    /// Returns the <see cref="QuaternaryLookupKeys"/> element requested by
    /// <paramref name="index"/>.
    /// </summary>
    /// <param name="index">Collection indexer.<para>
    /// Default is <c>0</c>.</para></param>
    public static string GetSiteUrl(int index = 0) { return QuaternaryLookupKeys[index]; }

    /// <summary>
    /// Returns the <see cref="QuinaryLookupKeys"/> element requested by
    /// <paramref name="index"/>.
    /// </summary>
    /// <param name="index">Collection indexer.<para>
    /// Default is <c>0</c>.</para></param>
    public static string GetSiteHost(int index = 0) { return QuinaryLookupKeys[index]; }

    /// <summary>
    /// Determines the current proxy selection.
    /// </summary>
    public static ProxySite GetActiveProxy()
    {
      TelraRixApp app = (TelraRixApp)Application.Current;
      // Ids below 1 are treated as no saved selection.
      if (Settings.Default.ProxySeriesId >= 1L && app.ProxySitesById.ContainsKey(Settings.Default.ProxySeriesId))
      {
        return app.ProxySitesById[Settings.Default.ProxySeriesId];
      }
      // Without a saved proxy the first listed proxy is used.
      if (app.ProxySites != null && app.ProxySites.Count > 0)
      {
        return app.ProxySites[0];
      }
      // No proxy sites at all: callers treat null as no proxy.
      return null;
    }

    /// <summary>
    /// Creates the shared <see cref="ChannelFactory{TChannel}"/> on first use and opens a new channel from it.
    /// </summary>
    /// <param name="channel">Endpoint used when the factory is created.<para>
    /// <c>1</c> uses the primary endpoint; any other value uses the secondary
    /// endpoint.</para></param>
    public static IServices CreateServiceClient(int channel)
    {
      TelraRixApp app = (TelraRixApp)Application.Current;
      // The endpoint is fixed when the factory is first created; later calls reuse it regardless
      // of the channel argument.
      if (app.ServiceChannelFactory == null)
      {
        ContractDescription contract = new ContractDescription(Settings.Default.SvcContract);
        BasicHttpBinding binding = new BasicHttpBinding();
        binding.MaxBufferPoolSize = Settings.Default.SvcMaxBufferPoolSize;
        binding.MaxReceivedMessageSize = Settings.Default.SvcMaxReceivedMessageSize;
        binding.MaxBufferSize = Settings.Default.SvcMaxBufferSize;
        XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
        quotas.MaxDepth = Settings.Default.SvcMaxDepth;
        quotas.MaxStringContentLength = Settings.Default.SvcMaxStringContentLength;
        quotas.MaxArrayLength = Settings.Default.SvcMaxArrayLength;
        quotas.MaxBytesPerRead = Settings.Default.SvcMaxBytesPerRead;
        binding.ReaderQuotas = quotas;
        EndpointAddress address;
        if (channel == 1)
        {
          address = new EndpointAddress(Settings.Default.SvcEndpointAddressPrimary);
        }
        else
        {
          address = new EndpointAddress(Settings.Default.SvcEndpointAddressSecondary);
        }
        // One setting drives all four timeouts, given in seconds.
        binding.SendTimeout = TimeSpan.FromSeconds(Settings.Default.ServiceChannelTimeout);
        binding.ReceiveTimeout = TimeSpan.FromSeconds(Settings.Default.ServiceChannelTimeout);
        binding.OpenTimeout = TimeSpan.FromSeconds(Settings.Default.ServiceChannelTimeout);
        binding.CloseTimeout = TimeSpan.FromSeconds(Settings.Default.ServiceChannelTimeout);
        ServiceEndpoint endpoint = new ServiceEndpoint(contract, binding, address);
        app.ServiceChannelFactory = new ChannelFactory<IServices>(binding, endpoint.Address);
      }
      // Each call opens a new channel that the caller owns and must close or abort.
      IServices client = app.ServiceChannelFactory.CreateChannel();
      ((ICommunicationObject)client).Open();
      return client;
    }

    /// <summary>
    /// Fetches the source of <paramref name="address"/>, either on the calling thread or by
    /// queuing a work item on the pool chosen by <paramref name="threadPoolType"/>.
    /// </summary>
    /// <param name="address">Address to fetch.</param>
    /// <param name="proxy">Proxy selection made.</param>
    /// <param name="site">Site the address belongs to.</param>
    /// <param name="multiPass">Whether the request is part of a multi-pass fetch.</param>
    /// <param name="pass">Pass number of the request.</param>
    /// <param name="threadPoolType">Thread type the request is run under.</param>
    /// <param name="callback">Receives the fetched source.</param>
    public static void QueueSourceRequest(string address, ProxySite proxy, SearchSite site, bool multiPass, int pass, ThreadPoolTypes threadPoolType, PostGetSource callback)
    {
      GetSourceStruct request = default(GetSourceStruct);
      request.Address = address;
      request.Proxy = proxy;
      request.Site = site;
      request.MultiPass = multiPass;
      request.Pass = pass;
      request.ThreadPoolType = threadPoolType;
      request.Callback = callback;
      // SameThread runs the fetch synchronously on the calling thread before returning.
      if (threadPoolType == ThreadPoolTypes.SameThread)
      {
        FetchSource(request);
        return;
      }
      TelraRixApp app = (TelraRixApp)Application.Current;
      // Search fetches use the large pool; every other pool type shares the general worker pool.
      if (threadPoolType == ThreadPoolTypes.SearchThread)
      {
        app.LargeWorkerPool.QueueWorkItem(new WorkItemCallback(FetchSource), request, WorkItemPriority.Normal);
        return;
      }
      app.WorkerPool.QueueWorkItem(new WorkItemCallback(FetchSource), request, WorkItemPriority.Normal);
    }
  }
}
