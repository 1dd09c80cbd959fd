/*
 * Groups the source and destination image sizes, the destination's position and parent size, the
 * source type, the destination link and the link operation into one argument object.
 */
using FENDALIO.Interfaces;
using FENDALIO.Utilities.Graphics;

namespace FENDALIO.ExcelLinking
{
    public class ImageHelperInputArgs
    {
        public ImageInfo SourceImage { get; set; }
        public ImageInfo DestinationImage { get; set; }
        public SourceType SourceType { get; set; }
        public ImageInfo DestinationParentSize { get; set; }
        public float DestinationTop { get; set; }
        public float DestinationLeft { get; set; }
        public Linking.Interfaces.ILinkDestination DestinationLink { get; set; }
        public LinkOperation LinkOperation { get; set; }
    }
}
