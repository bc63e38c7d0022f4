/*
 * Holds one suggested search with its SearchType and an optional active window from StartDate to
 * DeprecatedDate, which IsValid checks against the local clock.
 */
using System;

namespace TelraRix.Definition
{
    [Serializable]
    public class SuggestedSearch
    {
        public Int32 Id { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DeprecatedDate { get; set; }

        public SearchTypes SearchType { get; set; }
        public String Search { get; set; }
        public String Description { get; set; }
        public String ImageURL { get; set; }


        public Boolean IsValid
        {
            get
            {
                // Each bound left at default DateTime is ignored; e.g. StartDate tomorrow with
                // DeprecatedDate unset gives false until tomorrow.
                if ((this.DeprecatedDate != new DateTime() && DateTime.Now > this.DeprecatedDate) || 
                    (this.StartDate != new DateTime() && DateTime.Now < this.StartDate))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
