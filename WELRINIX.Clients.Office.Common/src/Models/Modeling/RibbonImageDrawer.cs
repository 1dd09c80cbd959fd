/*
 * Draws small GDI+ bitmaps (a bordered colour swatch, a grey and white checkered swatch and a
 * four-quadrant palette) and turns each into an OLE IPictureDisp through PictureConverter. The two
 * swatch methods also hand back, through an out parameter, the OLE value of their fill colour.
 * Every Graphics and brush is wrapped in using, so only the bitmap outlives the drawing and is
 * handed to the converter.
 */
using System.Drawing;
using stdole;

namespace WELRINIX.Clients.Office.Common.Models.Modeling
{
    public class RibbonImageDrawer
    {
        /// <summary>
        /// Draw a square a color
        /// Required because button.image does not alpha as desired
        /// </summary>
        /// <param name="alpha">Alpha 0-255, 0 being transparent 255 being opaque</param>
        /// <param name="red">Red 0-255</param>
        /// <param name="green">Green 0-255</param>
        /// <param name="blue">Blue 0-255</param>
        /// <param name="oleColor">OLE value of the color constructed</param>
        /// <returns></returns>
        public IPictureDisp DrawColorSquare(int alpha, int red, int green, int blue, out int oleColor)
        {
            // The swatch is 12×12 pixels, and the fill colour is built with alpha 255, so it is
            // opaque.
            Bitmap bitmap = new Bitmap(12, 12);
            Color colorBackground = Color.FromArgb(255, red, green, blue);

            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(colorBackground))
                {
                    using (var brushBoarder = new SolidBrush(ColorTranslator.FromHtml("#E2E4E7")))
                    {
                        // Order matters: the border colour first covers the whole bitmap, then the
                        // 10×10 fill drawn from (1,1) covers all but a one-pixel ring, which is
                        // what remains as the border.
                        graph.FillRectangle(brushBoarder, 0, 0, bitmap.Width, bitmap.Height);
                        graph.FillRectangle(brush, 1, 1, bitmap.Width - 2, bitmap.Height - 2);
                    }
                }
            }

            // ToOle packs a plain RGB colour with red in the low byte, so red 255, green 0, blue 0
            // gives 255 and pure blue gives 16711680.
            oleColor = ColorTranslator.ToOle(colorBackground);
            return new PictureConverter().BitmapToPictureDisp(bitmap);
        }

        public IPictureDisp DrawCheckeredSquare(int alpha, int red, int green, int blue, out int oleColor)
        {
            int gridSize = 12;
            int borderWidth = 1;
            Bitmap bitmap = new Bitmap(gridSize, gridSize);
            // The fill is a fixed grey of 191 per channel, and that grey is also what oleColor
            // reports at the end.
            Color colorBackground = Color.FromArgb(255, 191, 191,191);

            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(colorBackground))
                {
                    using (var brushBoarder = new SolidBrush(ColorTranslator.FromHtml("#E2E4E7")))
                    {
                        graph.FillRectangle(brushBoarder, 0, 0, gridSize, gridSize);
                        graph.FillRectangle(brush, borderWidth, borderWidth, gridSize - borderWidth * 2, gridSize - borderWidth * 2);
                    }
                }
            }

            // draw checkerd
            int checkeredSize = (gridSize - borderWidth * 2) / 2 + 1;
            Color colorWhite = Color.FromArgb(255, 255, 255, 255);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                {
                    using (SolidBrush brushWhite = new SolidBrush(colorWhite))
                    {
                        // With checkeredSize = (12 - 2) / 2 + 1 = 6, the two 5×5 white squares at
                        // (1,1) and (6,6) cover the top-left and bottom-right quarters of the
                        // 10×10 interior, leaving grey in the other two quarters for a 2×2
                        // checker.
                        graph.FillRectangle(brushWhite, 1, 1, checkeredSize-1, checkeredSize-1);
                        graph.FillRectangle(brushWhite, checkeredSize, checkeredSize, checkeredSize - 1, checkeredSize - 1);
                    }
                }
            }

            oleColor = ColorTranslator.ToOle(colorBackground);
            return new PictureConverter().BitmapToPictureDisp(bitmap);
        }

        public IPictureDisp DrawFourSquareColorPalette(int topLeftOle, int topRightOle, int bottomLeftOle, int bottomRightOle)
        {
            // Each quadrant is chunkSize = 30 / 2 - 2 = 13 pixels wide; the right and lower
            // quadrants start at 13 + 2 = 15, so a 2-pixel gap separates them and pixels 28 and 29
            // on the right and bottom edges are never painted by a quadrant.
            int totalSize = 30;
            int borderWidth = 2;
            int chunkSize = (totalSize / 2) - borderWidth;

            Bitmap bitmap = new Bitmap(totalSize, totalSize);

            // transparent background
            Color transparent = Color.FromArgb(0, 0, 0, 0);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(transparent))
                {
                    graph.FillRectangle(brush, 0, 0, bitmap.Width, bitmap.Height);
                }
            }

            // Any negative OLE argument leaves its quadrant transparent, so a palette can show
            // fewer than four colours.
            Color topLeftColor = OptionalReplaceNegativeWithTransparent(topLeftOle);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(topLeftColor))
                {
                    graph.FillRectangle(brush, 0, 0, chunkSize, chunkSize);
                }
            }

            Color topRightColor = OptionalReplaceNegativeWithTransparent(topRightOle);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(topRightColor))
                {
                    graph.FillRectangle(brush, chunkSize + borderWidth, 0, chunkSize, chunkSize);
                }
            }

            Color bottomLeftColor = OptionalReplaceNegativeWithTransparent(bottomLeftOle);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(bottomLeftColor))
                {
                    graph.FillRectangle(brush, 0, chunkSize + borderWidth, chunkSize, chunkSize);
                }
            }

            Color bottomRightColor = OptionalReplaceNegativeWithTransparent(bottomRightOle);
            using (Graphics graph = Graphics.FromImage(bitmap))
            {
                using (SolidBrush brush = new SolidBrush(bottomRightColor))
                {
                    graph.FillRectangle(brush, chunkSize + borderWidth, chunkSize + borderWidth, chunkSize, chunkSize);
                }
            }


            return new PictureConverter().BitmapToPictureDisp(bitmap);
        }

        /// <summary>
        /// A negative value such as -1 maps to fully transparent black; any value from 0 up is
        /// decoded by ColorTranslator.FromOle.
        /// </summary>
        private Color OptionalReplaceNegativeWithTransparent(int oleValue)
        {
            Color color;

            if (oleValue < 0)
            {
                color = Color.FromArgb(0, 0, 0, 0);
            }
            else
            {
                color = ColorTranslator.FromOle(oleValue);
            }

            return color;
        }


    }
}
