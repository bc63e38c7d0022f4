using System.ServiceModel;
using System.Windows;

namespace TelraRix
{
    /// <summary>
    /// Empty placeholder type with no state or behaviour of its own.
    /// </summary>
    public class Rating
    {
        /// <summary>
        /// Initializes a new instance of the Rating class.
        /// </summary>
        public Rating()
        {
        }
    }
}
