// Stand-in for the program's hidden-string tables. The real tables that turn a key into its text
// are not in this source; these methods decode nothing. Each returns the key's own digits, so that
// different keys stay different text. No hidden text is guessed or written here.
namespace TelraRix
{
    public partial class TrackerData
    {
        public static string DecodeString(int key) { return Placeholder(key); }
        public static string DecodeString2(int key) { return Placeholder(key); }
        public static string DecodeString3(int key) { return Placeholder(key); }
        public static string DecodeString4(int key) { return Placeholder(key); }
        public static string DecodeString5(int key) { return Placeholder(key); }
        public static string DecodeString6(int key) { return Placeholder(key); }
        public static string DecryptString(int key) { return Placeholder(key); }
        public static string DecryptString2(int key) { return Placeholder(key); }
        public static string DecryptString3(int key) { return Placeholder(key); }
        public static string DecryptString4(int key) { return Placeholder(key); }

        private static string Placeholder(int key)
        {
            return key.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
