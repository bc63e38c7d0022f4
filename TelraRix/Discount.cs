/*
 * Holds a discount code, its percentage and its date window as plain settable properties, and
 * reports through IsValid whether the discount applies at the current local time. ToString yields
 * the code alone.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Windows.Shell;
using System.Security.Cryptography;
using System.ServiceModel;

namespace TelraRix
{
    public class Discount
    {
        private long _discountId;
        private DateTime _addedDate;
        private DateTime _startDate;
        private DateTime _deprecatedDate;
        private string _discountCode;
        private int _discountPercentage;

        public long DiscountId
        {
            get { return _discountId; }
            set { _discountId = value; }
        }

        public DateTime AddedDate
        {
            get { return _addedDate; }
            set { _addedDate = value; }
        }

        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        public DateTime DeprecatedDate
        {
            get { return _deprecatedDate; }
            set { _deprecatedDate = value; }
        }

        public string DiscountCode
        {
            get { return _discountCode; }
            set { _discountCode = value; }
        }

        public int DiscountPercentage
        {
            get { return _discountPercentage; }
            set { _discountPercentage = value; }
        }

        public bool IsValid
        {
            get
            {
                // A default DateTime (year 1) counts as unset; a set deprecation date ends
                // validity at that exact moment, because a difference of exactly zero days already
                // returns false.
                if (DeprecatedDate != new DateTime() && (DateTime.Now - DeprecatedDate).TotalDays >= 0)
                    return false;

                // An unset start date makes the discount apply at once; a set one blocks it until
                // the current time reaches it.
                if (StartDate != new DateTime() && DateTime.Now < StartDate)
                    return false;

                return true;
            }
        }

        public override string ToString()
        {
            return DiscountCode;
        }
    }
}
