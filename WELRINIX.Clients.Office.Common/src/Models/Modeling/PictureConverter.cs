using System;

using System.Windows.Forms;
using System.Drawing;

using stdole;

namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    /// <summary>
    /// Inherits AxHost just so we get accesss to the protected methods that convert an IPicture into an image
    /// </summary>
    internal class PictureConverter : AxHost
    {
        /// <summary>
        /// The all-zero CLSID is passed only to satisfy the AxHost constructor. No control is
        /// hosted.
        /// </summary>
        public PictureConverter() : base("00000000-0000-0000-0000-000000000000") { }

        /// <summary>
        /// Converts a image to a picture object for use in an axHost control
        /// </summary>
        /// <param name="image">Image</param>
        /// <returns>Picture object</returns>
        public IPictureDisp ImageToPictureDisp(Image image)
        {
            // Uses AxHost's protected static converters. This class exists only to reach them.
            return (IPictureDisp)GetIPictureDispFromPicture(image);
        }

        /// <summary>
        /// Converts a Bitmap to a picture object for use in an axHost control
        /// </summary>
        /// <param name="oBitmap">Bitmap</param>
        /// <returns>Picture object</returns>
        public IPictureDisp BitmapToPictureDisp(Bitmap oBitmap)
        {
            return ImageToPictureDisp(oBitmap);
        }

        /// <summary>
        /// Convert a picture object into an Image object
        /// </summary>
        /// <param name="picture">Picture object</param>
        /// <returns>Image</returns>
        public Image PictureDispToImage(IPictureDisp picture)
        {
            return GetPictureFromIPicture(picture);
        }
    }
}
