/*
 * Holds one post as seven independent string properties with no logic, validation or defaults
 * beyond null.
 */
namespace TelraRix
{
    public class FacebookPost
    {
        public string Title { get; set; }
        public string message { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        public string picture { get; set; }
        public string caption { get; set; }
        public string type { get; set; }
    }
}
