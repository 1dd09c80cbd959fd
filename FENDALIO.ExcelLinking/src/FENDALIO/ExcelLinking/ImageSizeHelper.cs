/*
 * Chooses the width and height a refreshed linked image should take, based on the kind of Excel
 * source (chart or range) and the matching sizing mode read from CoreSettings.
 * GetDimensionsOfNewImage is the entry point. It either hands off to ResizeKeepAspect, which
 * scales the source to fit the space left after a top and left offset, or to
 * ResizeImageBasedOnAspectRatio, which fits the source's proportions inside the allotted frame, or
 * it returns the source or destination size as given. The sizing mode is read from the shared
 * CoreSettings instance on every call, so a changed setting applies to the next resize.
 */
using FENDALIO.Settings;
using FENDALIO.Utilities.Graphics;

namespace FENDALIO.ExcelLinking
{
    /// <summary>
    /// Defines the <see cref="ImageSizeHelper" />
    /// </summary>
    public class ImageSizeHelper
    {
        /// <summary>
        /// Defines the AspectRatioPrecisionDelta
        /// </summary>
        protected const float AspectRatioPrecisionDelta = 0.00001F;

        /// <summary>
        /// The GetDimensionsOfNewImage
        /// </summary>
        /// <param name="input">The <see cref="ImageHelperInputArgs"/></param>
        /// <returns>The <see cref="ImageInfo"/></returns>
        public static ImageInfo GetDimensionsOfNewImage(ImageHelperInputArgs input)
        {
            // The destination size is the fallback result. It is returned when there is no source
            // image, for source types other than Chart and Range, and for any sizing mode not
            // matched below.
            ImageInfo newImageInfo = input.DestinationImage;
            if (input.SourceImage == null)
                return newImageInfo;
            switch (input.SourceType)
            {
                case FENDALIO.Interfaces.SourceType.Chart:
                    switch (CoreSettings.Instance.LinkingChartSizeMode)
                    {
                        case FENDALIO.Interfaces.LinkingChartSizeModes.KeepOriginalSize:
                            // In this mode the resizing happens inside ResizeSourceAndExport, and
                            // the result reported here is whatever DestinationImage holds after
                            // that call returns.
                            ResizeExcelChart.ResizeSourceAndExport(input.DestinationLink, input.DestinationImage, true, input.LinkOperation);
                            newImageInfo = input.DestinationImage;
                            break;
                        case FENDALIO.Interfaces.LinkingChartSizeModes.OriginalSizeFitToSlideAspectRatio:
                            // Scales against the parent size rather than the current destination
                            // image, reduced by the destination's top and left position.
                            newImageInfo = ResizeKeepAspect(
                                input.SourceImage, 
                                input.DestinationParentSize, 
                                input.DestinationTop, input.DestinationLeft);
                            break;
                        case FENDALIO.Interfaces.LinkingChartSizeModes.ExistingSize:
                            newImageInfo = input.DestinationImage;
                            break;
                        case FENDALIO.Interfaces.LinkingChartSizeModes.SourceSizeAdaptToAllottedSpace:
                            newImageInfo = ResizeImageBasedOnAspectRatio(input.SourceImage, input.DestinationImage);
                            break;
                    }
                    break;
                case FENDALIO.Interfaces.SourceType.Range:
                    switch (CoreSettings.Instance.LinkingTableSizeMode)
                    {
                        case FENDALIO.Interfaces.LinkingTableSizeModes.Adaptive:
                            newImageInfo = ResizeImageBasedOnAspectRatio(input.SourceImage, input.DestinationImage);
                            break;
                        case FENDALIO.Interfaces.LinkingTableSizeModes.SourceSize:
                            {
                                newImageInfo = input.SourceImage;
                                break;
                            }
                        case FENDALIO.Interfaces.LinkingTableSizeModes.TargetSize:
                            {
                                newImageInfo = input.DestinationImage;
                                break;
                            }
                    }
                    break;
            }
            return newImageInfo;
        }

        /// <summary>
        /// The IsSourceLargerThanDestination
        /// </summary>
        /// <param name="source">The <see cref="ImageInfo"/></param>
        /// <param name="destination">The <see cref="ImageInfo"/></param>
        /// <returns>The <see cref="bool"/></returns>
        private bool IsSourceLargerThanDestination(ImageInfo source, ImageInfo destination)
        {
            return source.Height > destination.Height || source.Width > destination.Width;
        }

        /// <summary>
        /// The ResizeImageBasedOnAspectRatio
        /// </summary>
        /// <param name="sourceImage">The <see cref="ImageInfo"/></param>
        /// <param name="destinationImage">The <see cref="ImageInfo"/></param>
        /// <returns>The <see cref="ImageInfo"/></returns>
        public static ImageInfo ResizeImageBasedOnAspectRatio(ImageInfo sourceImage, ImageInfo destinationImage)
        {
            ImageInfo newImage = destinationImage;
            // A zero height on either side leaves the destination size unchanged, which also keeps
            // the ratio divisions below from dividing by zero.
            if (sourceImage.Height != 0 && destinationImage.Height != 0)
            {
                float aspectRatioSource = sourceImage.Width / sourceImage.Height;
                float aspectRatioDest = destinationImage.Width / destinationImage.Height;

                if (System.Math.Abs(aspectRatioSource - aspectRatioDest) > AspectRatioPrecisionDelta)
                {
                    // When the source is relatively wider, the destination width is kept and the
                    // height is reduced to match; otherwise the height is kept and the width is
                    // reduced. Example: a 400x200 source (ratio 2) in a 300x300 frame (ratio 1)
                    // gives 300x150, and a 200x400 source gives 150x300.
                    if (aspectRatioSource > aspectRatioDest)
                    {
                        newImage.Height =
                            destinationImage.Width * (sourceImage.Height / sourceImage.Width);
                    }
                    else
                    {
                        newImage.Width =
                            destinationImage.Height * (sourceImage.Width / sourceImage.Height);
                    }
                }
            }
            return newImage;
        }

        /// <summary>
        /// The ResizeLinkedImageKeepAspect
        /// </summary>
        /// <param name="sourceImage">The <see cref="ImageInfo"/></param>
        /// <param name="destImage">The <see cref="ImageInfo"/></param>
        /// <param name="top">The <see cref="float"/></param>
        /// <param name="left">The <see cref="float"/></param>
        /// <returns>The <see cref="ImageInfo"/></returns>
        public static ImageInfo ResizeKeepAspect(ImageInfo sourceImage, ImageInfo destImage, float top, float left)
        {
            // figure out the scale factor required to resize the chart to fit to the slide
            float imageToSlideHeightDifference = destImage.Height - top;
            float imageToSlideWidthDifference = destImage.Width - left;
            // The available space is the parent size minus the offsets, and the smaller of the two
            // axis ratios is used so the result fits both ways. Example: parent 960x540, top 40,
            // left 60, source 400x300 gives a height ratio of 500/300≈1.667 and a width ratio of
            // 900/400=2.25, so the scale is 1.667 and the result is 667x500. Math.Abs keeps the
            // scale positive when an offset exceeds the parent size. Math.Round without a mode
            // rounds midpoints to even.
            float scalingFactor = System.Math.Abs(System.Math.Min(
                imageToSlideHeightDifference / sourceImage.Height,
                imageToSlideWidthDifference / sourceImage.Width));

            // scale the image size to fit the slide
            return new ImageInfo(
                (float)System.Math.Round(sourceImage.Width * scalingFactor),
                (float)System.Math.Round(sourceImage.Height * scalingFactor));
        }
    }
}
