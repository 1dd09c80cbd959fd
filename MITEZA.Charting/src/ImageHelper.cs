/*
 * Renders SVG markup to a single PNG file. The input can hold several SVG documents joined by a
 * separator marker. Each document is parsed, has its font sizes enlarged (except within legend
 * items), is scaled up so its longer side reaches 2000 units, then drawn and saved as a numbered
 * PNG beside the target path. Combine then stacks those PNGs vertically into the final image at
 * the target path. Failures are logged and reported as a false return instead of an exception.
 */
using FENDALIO.Logging;
using MITEZA.Settings;
using Svg;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace MITEZA.Charting
{
    public static class ImageHelper
    {
        /// <summary>
        /// Multiplier applied to explicit font sizes in UpdateSVGToChangeFontSize; for example, a
        /// size of 12 becomes 13.2.
        /// </summary>
        public const float FONT_SCALE_FACTOR = 1.1f;

        /// <summary>
        /// Stacks the images top to bottom, all left-aligned. The result is as wide as the widest
        /// input and as tall as all heights summed, so 800x300 and 600x200 give 800x500. The caller
        /// owns the returned bitmap; the loaded inputs are disposed in finally whether or not
        /// drawing succeeds.
        /// </summary>
        public static Bitmap Combine(string[] files)
        {
            List<Bitmap> bitmaps = new List<Bitmap>();
            Bitmap finalImage = null;

            try
            {
                int width = 0;
                int height = 0;

                foreach (string image in files)
                {
                    Bitmap bitmap = new Bitmap(image);
                    if (bitmap.Width > width)
                    {
                        width = bitmap.Width;
                    }
                    height += bitmap.Height;
                    bitmaps.Add(bitmap);
                }


                finalImage = new Bitmap(width, height);


                using (Graphics g = Graphics.FromImage(finalImage))
                {
                    // Any area not covered by a narrower image stays black.
                    g.Clear(System.Drawing.Color.Black);
                    int top = 0;
                    foreach (Bitmap bitmap in bitmaps)
                    {
                        g.DrawImage(bitmap, new Rectangle(0, top, bitmap.Width, bitmap.Height));
                        top += bitmap.Height;
                    }
                }

                return finalImage;
            }
            catch (Exception ex)
            {
                // A partly built result is released so that only the exception leaves the method.
                if (finalImage != null)
                    finalImage.Dispose();

                throw ex;
            }
            finally
            {
                foreach (Bitmap bitmap in bitmaps)
                {
                    bitmap.Dispose();
                }
            }
        }

        public static bool SaveSvgToPngFile(string svgData, string tempImagePath, out float originalWidth, out float originalHeight, out float scaledUpWidth, out float scaledUpHeight)
        {
            // More than one "<svg" occurrence is taken to mean several documents, which are then
            // separated on the "!svgdelimeter!" marker.
            int indexOfSVG = Regex.Matches(svgData, "<svg").Count;
            string[] svgDatas = null;
            if (indexOfSVG > 1)
            {
                svgDatas = svgData.Split(new string[] { "!svgdelimeter!" }, StringSplitOptions.None);
            }
            else
            {
                svgDatas = new string[1] { svgData };
            }

            // Sets the out values so they are defined on the false path. With several parts they
            // end up holding only the last part's sizes.
            originalWidth = originalHeight = scaledUpHeight = scaledUpWidth = 0;
            List<string> filePath = new List<string>();
            try
            {
                for (int count = 0; count < svgDatas.Length; count++)
                {
                    string svg = svgDatas[count];
                    using (var svgStream = new MemoryStream(Encoding.UTF8.GetBytes(svg)))
                    {
                        XmlDocument xml = new XmlDocument();
                        // With no resolver, external DTDs or entities referenced by the markup are
                        // not fetched while loading.
                        xml.XmlResolver = null;

                        xml.Load(svgStream);
                        SvgDocument svgDocument = SvgDocument.Open(xml);

                        UpdateSVGToChangeFontSize(svgDocument.Children);

                        // Captured after the font change but before scaling, so these are the
                        // document's own dimensions.
                        SizeF size = svgDocument.GetDimensions();

                        originalWidth = size.Width;
                        originalHeight = size.Height;

                        // The factor brings the longer side to 2000. A 500x400 document gets scale
                        // 4 and renders at 2000x1600, while a 2500x1000 document gets 0.8 and
                        // keeps its size, because only enlargement is applied.
                        var scale = 2000f / Math.Max((float)svgDocument.Width, (float)svgDocument.Height);

                        if (scale > 1)
                        {
                            scaledUpWidth = (svgDocument.Width = svgDocument.Width * scale);
                            scaledUpHeight = (svgDocument.Height = svgDocument.Height * scale);
                        }
                        else
                        {
                            scaledUpWidth = svgDocument.Width;
                            scaledUpHeight = svgDocument.Height;
                        }

                        // Draw renders at the Width and Height set above, so the bitmap has the
                        // scaled size.
                        var bitmap = svgDocument.Draw();

                        var directoryPath = Path.GetDirectoryName(tempImagePath);

                        if (!Directory.Exists(directoryPath))
                        {
                            Directory.CreateDirectory(directoryPath);
                        }

                        // Only the part of the file name before its first dot gets the index, so
                        // "out.png" yields "out0.png", "out1.png".
                        string[] fileNameSplit = Path.GetFileName(tempImagePath).Split('.');
                        fileNameSplit[0] = fileNameSplit[0] + count;

                        string fileName = Path.Combine(directoryPath, fileNameSplit.Join("."));
                        filePath.Add(fileName);

                        bitmap.Save(fileName, ImageFormat.Png);
                        bitmap.Dispose();
                    }
                }

                // Even a single part goes through Combine, which reads the numbered files back
                // from disk; they remain there afterwards.
                using (Bitmap joinedBitmap = Combine(filePath.ToArray()))
                {
                    joinedBitmap.Save(tempImagePath, ImageFormat.Png);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, in rendering or in combining, yields false with only the message
                // logged. Numbered files written before the failure are left in place.
                Logger.Default.Error(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Recursively visits every element and multiplies any explicit font size by
        /// FONT_SCALE_FACTOR. Elements without a font size are left unchanged.
        /// </summary>
        private static void UpdateSVGToChangeFontSize(Svg.SvgElementCollection xElementColection)
        {
            string xmlNodeName = "class";
            string xmlValue = "highcharts-legend-item";

            foreach (var item in xElementColection)
            {
                //When the svg xml style contain class = highcharts-legend-item - do not change the font, else bands and custom entries overlapp each other.
                string strAttribute = string.Empty;
                // The class is read from the parent, not the item itself. A missing attribute
                // leaves strAttribute empty or null, and both cases allow the scaling.
                item.Parent.CustomAttributes.TryGetValue(xmlNodeName, out strAttribute);
                if (!(!string.IsNullOrEmpty(strAttribute) && strAttribute.Contains(xmlValue)))
                {
                    if (!item.FontSize.IsEmpty)
                    {
                        item.FontSize = new SvgUnit(item.FontSize.Value * FONT_SCALE_FACTOR);
                    }
                }

                if (item.HasChildren())
                {
                    UpdateSVGToChangeFontSize(item.Children);
                }
            }
        }

        public static bool SaveBitmapToFile(object bitmapData, out int width, out int height)
        {
            width = height = 0;
            try
            {
                return true;
            }
            catch (Exception ex)
            {
                Logger.Default.Error(ex.Message);
                return false;
            }
        }
    }
}
