/*
 * Shared constants and thin helpers used across the program. StringWriterWithEncoding reports a
 * caller-chosen encoding, so writers that read its Encoding property, such as XmlWriter, declare
 * that encoding. Statics holds readonly values built once at type initialization, and Helpers
 * wraps single framework calls as stateless extension methods.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;


namespace TelraRix
{
    public class StringWriterWithEncoding : StringWriter
    {
        /// <summary>
        /// Stored as given; a null argument makes Encoding return null.
        /// </summary>
        private readonly Encoding encoding;
        public StringWriterWithEncoding(Encoding encoding)
        {
            this.encoding = encoding;
        }

        // This override stops the StringWriter from ignoring the encoding.
        public override Encoding Encoding
        {
            get { return this.encoding; }
        }
    }
    
    public static class Statics
    {
        /// <summary>
        /// Keys 0 to 10 each map to a one-character string. Keys 5 to 9 repeat the values of keys 0
        /// to 4, and key 10 repeats key 1. Interning makes equal values share one instance.
        /// </summary>
        public static readonly Dictionary<int, string> Separators = new Dictionary<int, string> { {0, "­"}, {1, String.Intern(((char)0x2002).ToString())}, {2, String.Intern(((char)0x2003).ToString())}, {3, String.Intern(((char)0x2004).ToString())}, {4, String.Intern(((char)0x2005).ToString())},{5, "­"}, {6, String.Intern(((char)0x2002).ToString())}, {7, String.Intern(((char)0x2003).ToString())}, {8, String.Intern(((char)0x2004).ToString())} , {9, String.Intern(((char)0x2005).ToString())}, {10, (String.Intern(((char)0x2002).ToString()))} }; 
        /// <summary>
        /// A zero-width character that appears in none of the Separators values.
        /// </summary>
        public static readonly string regexSeparator = String.Intern(((char)0x200b).ToString());


        /// <summary>
        /// Fixed culture, so formatting done with it does not change with the machine's regional
        /// settings.
        /// </summary>
        public static readonly CultureInfo culture = new CultureInfo("en-US");

        public static readonly int emailLength = 62500;

        /// <summary>
        /// Names of the groups a site's comment pattern (RgxComment) captures, one per CommentData
        /// value it fills. A site's pattern may leave any group out.
        /// </summary>
        public static class Comments
        {
            /// <summary>
            /// The commenter's name (CommentData.Username).
            /// </summary>
            public const string SearchCommentData = "Username";
            /// <summary>
            /// .NET regex group names are case-sensitive, so each value must match the pattern's
            /// spelling exactly.
            /// </summary>
            public const string SearchAvatar = "Avatar";
            public const string SearchLocation = "Location";
            public const string SearchStatus = "Status";
            public const string SearchReputation = "Reputation";
            public const string SearchAge = "Age";
            public const string SearchPostedDate = "PostedDate";
            public const string SearchScore = "Score";
            public const string SearchComment = "Comment";
        }
    }

    public static class Helpers
    {
        internal static Dispatcher GetDispatcher(this DispatcherObject with)
        {
            Dispatcher dispatcher = with.Dispatcher;
            return dispatcher;
        }

        /// <summary>
        /// Parses with the current culture, not Statics.culture. On failure it returns false and
        /// sets result to 0.
        /// </summary>
        internal static bool TryParseDouble(this string with, out double result)
        {
            bool flag = double.TryParse(with, out result);
            return flag;
        }

        /// <summary>
        /// The output follows the current culture's short date pattern.
        /// </summary>
        internal static string ToShortDate(this DateTime with)
        {
            string shortDateString = with.ToShortDateString();
            return shortDateString;
        }

        internal static int GetCount(this CollectionView with)
        {
            int count = with.Count;
            return count;
        }

        /// <summary>
        /// Adds the handler rather than replacing one, so adding the same handler twice makes it
        /// run twice.
        /// </summary>
        internal static void AddSizeChanged(this FrameworkElement with, SizeChangedEventHandler  handler)
        {
            with.SizeChanged += handler;
        }

        /// <summary>
        /// The receiver is ignored, so any object, even null, returns the current domain.
        /// </summary>
        internal static AppDomain GetCurrentDomain(this object with)
        {
            AppDomain currentDomain = AppDomain.CurrentDomain;
            return currentDomain;
        }

        internal static void SetWidth(this ColumnDefinition with, GridLength width)
        {
            with.Width = width;
        }

        /// <summary>
        /// The receiver is the path. The file is created or overwritten, and the text is written as
        /// UTF-8 without a byte order mark.
        /// </summary>
        internal static void WriteAllTextTo(this string path, string contents)
        {
            File.WriteAllText(path, contents);
        }
    }
}
