using OAuth;
using System.Windows;
using System.ServiceModel;
using System.Windows.Threading;
using System.Net.Security;
using System.Security.Cryptography;

namespace OAuth
{
    public static class Globals
    {

        /// <summary>
        /// Twitter API URL (authentication and search).
        /// </summary>
        public const string Authority = "https://api.twitter.com";

        /// <summary>
        /// Twitter stream URL (user streams).
        /// </summary>
        /// <remarks>See: http://dev.twitter.com/pages/user_streams</remarks>
        public const string UserStreamsAuthority = "https://userstream.twitter.com";

        /// <summary>
        /// Twitter stream URL (public streams).
        /// </summary>
        /// <remarks>See: http://dev.twitter.com/pages/streaming_api</remarks>
        public const string PublicStreamsAuthority = "https://stream.twitter.com";
    }
}
