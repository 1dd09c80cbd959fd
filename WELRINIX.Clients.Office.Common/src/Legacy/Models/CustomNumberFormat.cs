using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace WELRINIX.Clients.Office.Common.Legacy.Models
{
    /// <summary>
    /// Custom number formatting instruction used to override LanbeLio data number formatting
    /// </summary>
    public class CustomNumberFormat
    {
        /// <summary>
        /// Always displays as this image, no matter what the underlying data is
        /// </summary>
        [XmlIgnore]
        public Metafile DisplayImage { get; set; }

        /// <summary>
        /// The image is serialized as bytes under the element name "DisplayImage", because the
        /// Metafile itself is excluded from XML.
        /// </summary>
        [XmlElement("DisplayImage")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public byte[] DisplayImageData
        {
            get
            {
                byte[] result = null;
                try
                {
                    if (DisplayImage != null)
                    {
                        using (Metafile cloned = (Metafile)DisplayImage.Clone())
                        {
                            IntPtr hEmf = cloned.GetHenhmetafile();
                            try
                            {
                                uint size = GetEnhMetaFileBits(hEmf, 0, null);
                                byte[] bits = new byte[size];
                                if (size > 0 && GetEnhMetaFileBits(hEmf, size, bits) == size)
                                {
                                    result = bits;
                                }
                            }
                            finally
                            {
                                DeleteEnhMetaFile(hEmf);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any failure is logged and swallowed, so the getter never throws.
                    Logger.Writer.WriteErrorMessage(ex.Message);
                }
                return result;
            }
            set
            {
                // A null byte array throws here, and bytes holding a non-metafile image leave
                // DisplayImage null after the "as" cast.
                using (MemoryStream stream = new MemoryStream(value))
                {
                    DisplayImage = Image.FromStream(stream) as Metafile;
                }
            }
        }

        /// <summary>
        /// If true, will show the default format
        /// </summary>
        public bool Skip { get; set; }

        /// <summary>
        /// Format string to apply to the value, irrelevant if skip format is true or display is defined
        /// </summary>
        public string FormatString { get; set; }

        [DllImport("gdi32.dll")]
        private static extern uint GetEnhMetaFileBits(IntPtr hemf, uint cbBuffer, [Out] byte[] lpbBuffer);

        [DllImport("gdi32.dll")]
        private static extern bool DeleteEnhMetaFile(IntPtr hemf);
    }
}
