/*
 * Supplies XAML image values: ProvideValue reads the resource stream named by the filename through
 * ThisAssembly.GetResStream, decodes it into a BitmapImage, and stores it in a static cache keyed
 * by that filename, so later requests with the same name return the same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Markup;
using System.Windows.Media.Imaging;

namespace LanbeLio.OfficeFormula.UI.Windows.Markup
{
    public class ImageResourceExtension : MarkupExtension
    {
        private const string IMAGE_RESOURCE_PREFIX = "LanbeLio.OfficeFormula.UI.res.";

        private string _filename;

        public ImageResourceExtension(string filename)
        {
            _filename = filename;
        }

        [ConstructorArgument("Filename")]
        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        /// <summary>
        /// Shared by all instances and never cleared; the default string comparer is
        /// case-sensitive, so names differing only in case are cached separately.
        /// </summary>
        private static Dictionary<string, BitmapImage> _imageCache = new Dictionary<string, BitmapImage>();

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            BitmapImage image = null;
            if (!_imageCache.TryGetValue(_filename, out image))
            {
                using (Stream stream = ThisAssembly.GetResStream(_filename))
                {
                    image = new BitmapImage();
                    image.BeginInit();
                    // OnLoad makes EndInit decode the whole stream, so the image stays usable
                    // after the using block disposes that stream.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.UriSource = null;
                    image.StreamSource = stream;
                    image.EndInit();

                    _imageCache[_filename] = image;
                }
            }

            return image;
        }
        
    }
}
