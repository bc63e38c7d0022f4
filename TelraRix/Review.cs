using System.Windows;
using Microsoft.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Shell;

namespace TelraRix
{
    /// <summary>
    /// Empty placeholder type; holds no data and defines only a default constructor.
    /// </summary>
    public class Review
    {
        /// <summary>
        /// Initializes a new instance of the Review class.
        /// </summary>
        public Review()
        {
        }
    }
}
