using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace TelraRix.Extension
{
    public static class ImageExtensions
    {
        /// <summary>
        /// Decodes an image held as base 64 text; null for empty text.
        /// </summary>
        public static BitmapFrame Base64StringToBitmapFrame(string base64)
        {
            if (string.IsNullOrEmpty(base64)) { return null; }
            using (var stream = new MemoryStream(Convert.FromBase64String(base64)))
            {
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }
    }
}
