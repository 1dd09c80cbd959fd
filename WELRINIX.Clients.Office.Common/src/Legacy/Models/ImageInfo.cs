using System;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Info about inserted images
    /// </summary>
    [Serializable]
    public class ImageInfo
    {
        /// <summary>
        /// The height of the image in the slide
        /// </summary>
        public float Height { get; set; }

        /// <summary>
        /// The width of the image in the slide
        /// </summary>
        public float Width { get; set; }

        /// <summary>
        /// The filename of the picture used
        /// </summary>
        public string FileName { get; set; }
    }
}
