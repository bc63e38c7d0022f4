/*
 * Holds a discount code and percentage, valid only within a window set by StartDate and
 * DeprecatedDate.
 */
using System;

namespace TelraRix.Definition
{
    public class Discount
    {

        // Discount Details
        public long DiscountId { get; set; }
        public DateTime AddedDate { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime DeprecatedDate { get; set; }

        // Discount Details
        public string DiscountCode { get; set; }
        public int DiscountPercentage { get; set; }

        /// <summary>
        /// Returns true if the item is valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A default (unset) date leaves that end of the window open; otherwise the code
                // counts only between the two dates by local DateTime.Now, so a StartDate of
                // tomorrow makes it invalid today.
                if ((this.DeprecatedDate != default(DateTime) && DateTime.Now > this.DeprecatedDate) ||
                    (this.StartDate != default(DateTime) && DateTime.Now < this.StartDate))
                {
                    return false;
                }
                return true;
            }
        }

        public override string ToString()
        {
            return this.DiscountCode;
        }
    }
}
