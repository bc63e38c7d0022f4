/*
 * Holds one news item with an optional display window from StartDate to DeprecateDate, which
 * IsValid checks against the local clock.
 */
using System;

namespace TelraRix.Definition
{
    [Serializable]
    public class NewsStory
    {
        public Int32 Id { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DeprecateDate { get; set; }

        public String Title { get; set; }
        public String Description { get; set; }
        public String ImageURL { get; set; }
        public String VideoURL { get; set; }


        public Boolean IsValid
        {
            get
            {
                // A default DateTime means that bound is unset and skipped; e.g. StartDate unset
                // and DeprecateDate an hour ago makes the first test true, so the story is
                // invalid.
                if ((this.DeprecateDate != new DateTime() && DateTime.Now > this.DeprecateDate) || 
                    (this.StartDate != new DateTime() && DateTime.Now < this.StartDate))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
