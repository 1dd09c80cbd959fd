/*
 * Represents one palette color read from JSON, accepting either the long channel names or
 * single-letter aliases. On demand it turns the color into an OLE color value and a ribbon swatch
 * image. Both derived values are cached on first use, and GetImage also overwrites the cached OLE
 * color with the value reported by the drawer.
 */
using System;
using System.Drawing;
using Newtonsoft.Json;
using WELRINIX.Clients.Office.Common.Models.Modeling;

namespace WELRINIX.Clients.Office.Common.Models.Formatting
{
    [Serializable]
    public class FormattingColor
    {
        // ReSharper disable once PropertyCanBeMadeInitOnly.Global
        [JsonProperty(PropertyName = "Alpha")]
        public int Alpha { get; set; }

        /// <summary>
        /// Write-only alias, so JSON input may use A instead of Alpha. Having no getter, it is
        /// never written out; the same holds for R, G and B.
        /// </summary>
        [JsonProperty(PropertyName = "A")]
        private int A
        {
            set => this.Alpha = value;
        }
        
        // ReSharper disable once PropertyCanBeMadeInitOnly.Global
        [JsonProperty(PropertyName = "Red")]
        public int Red { get; set; }

        [JsonProperty(PropertyName = "R")]
        private int R
        {
            set => this.Red = value;
        }
        
        // ReSharper disable once PropertyCanBeMadeInitOnly.Global
        [JsonProperty(PropertyName = "Green")]
        public int Green { get; set; }

        [JsonProperty(PropertyName = "G")]
        private int G
        {
            set => this.Green = value;
        }
        
        // ReSharper disable once PropertyCanBeMadeInitOnly.Global
        [JsonProperty(PropertyName = "Blue")]
        public int Blue { get; set; }

        [JsonProperty(PropertyName = "B")]
        private int B
        {
            set => this.Blue = value;
        }
        
        // ReSharper disable once PropertyCanBeMadeInitOnly.Global
        [JsonProperty(PropertyName = "Name")]
        public string Name { get; set; }
        
        [JsonProperty(PropertyName = "NoFill")]
        public bool NoFill { get; set; }

        private int? _oleColor { get; set; }
        /// <summary>
        /// The first read computes the value from the channels and caches it, so later channel
        /// changes don't alter it. ToOle packs the color as Red + Green×256 + Blue×65536 and
        /// ignores alpha, so Blue 255 alone gives 16711680. Channels outside 0 to 255 make
        /// Color.FromArgb throw.
        /// </summary>
        public int OleColor
        {
            get
            {
                if (!_oleColor.HasValue)
                {
                    _oleColor = ColorTranslator.ToOle(Color.FromArgb(Alpha, Red, Green, Blue));
                }
                return _oleColor.GetValueOrDefault();
            }
            set
            {
                _oleColor = value;
            }
        }
            
        private stdole.IPictureDisp _image { get; set; }

        public stdole.IPictureDisp GetImage()
        {
            if (_image != null)
            {
                return _image;
            }
            
            int oleColor = -1;
            // Fully transparent black counts as no fill, so it is also drawn as a checkered
            // swatch.
            if (NoFill == true || (Alpha== 0 && Red == 0 && Green == 0 && Blue == 0))
            {
                _image = new RibbonImageDrawer().DrawCheckeredSquare(Alpha, Red, Green, Blue,  out oleColor);
            }
            else
            {
                _image = new RibbonImageDrawer().DrawColorSquare(Alpha, Red, Green, Blue, out oleColor);
            }

            _oleColor = oleColor;
            return _image;
        }

        /// <summary>
        /// Only the four channels are combined, by XOR. Name, NoFill and OleColor don't affect the
        /// hash.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = Alpha.GetHashCode() ^ Red.GetHashCode() ^ Green.GetHashCode() ^ Blue.GetHashCode();
            return hashCode;
        }
        
        public bool IsWhite()
        {
            // Let's just capture the really white colors here or else there are quite a few less than "white" ranges we will miss that cause issues.
            int whiteMin = 254;
            int luminosity = CalculateLuminosity();
            bool result = luminosity >= whiteMin;
            return result;
        }
        
        private int CalculateLuminosity()
        {
            // Weights each channel by perceived brightness and truncates the sum, ignoring alpha.
            // For example, 250,255,255 gives 253.937, which is cut to 253, so IsWhite returns
            // false.
            int luminosity = (int) ((0.2126) * Red + (0.7152) * Green + 0.0722 * Blue);
            return luminosity;
        }
    }
}
