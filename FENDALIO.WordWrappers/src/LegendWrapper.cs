/*
 * Wraps a Word chart legend for ILegend, obtained through CreateWrapper's pool, and forwards
 * position, placement and layout settings to Word. Entries are reached either one at a time
 * through LegendEntrie with a zero-based index, or as a whole through LegendEntries. Both call
 * Word's LegendEntries method and cast its untyped result to the expected type.
 */
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public class LegendWrapper : ComWrapper<DocWord.Legend>, ILegend
    {
        public static LegendWrapper CreateWrapper(DocWord.Legend wrappedObject)
        {
            var wrapper = WrapperPoolsManager.GetWrapper(typeof(LegendWrapper)) as LegendWrapper;
            if (wrapper != null)
            {
                wrapper.Initialize(wrappedObject);
            }
            else
            {
                wrapper = new LegendWrapper(wrappedObject);
            }

            return wrapper;
        }

        private LegendWrapper(DocWord.Legend wrappedObject)
            : base(wrappedObject)
        {
        }

        /// <summary>
        /// Cast by numeric value between the project enum and XlLegendPosition.
        /// </summary>
        public OfficeWrapperEnums.ExcelLegendPosition Position { get => (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ExcelLegendPosition)WrappedObject.Position; set => WrappedObject.Position = (Microsoft.Office.Core.XlLegendPosition)value; }
        public double Left { get => WrappedObject.Left; set => WrappedObject.Left = value; }
        public double Top { get => WrappedObject.Top; set => WrappedObject.Top = value; }
        public double Height { get => WrappedObject.Height; set => WrappedObject.Height = value; }
        public double Width { get => WrappedObject.Width; set => WrappedObject.Width = value; }
        public bool IncludeInLayout { get => WrappedObject.IncludeInLayout; set => WrappedObject.IncludeInLayout = value; }
        /// <summary>
        /// The index is shifted by one for Word, so index 0 asks Word for entry 1.
        /// </summary>
        public ILegendEntry LegendEntrie(int index) => LegendEntryWrapper.CreateWrapper((DocWord.LegendEntry)WrappedObject.LegendEntries(index + 1));
        /// <summary>
        /// Passing Type.Missing omits the index, so Word returns the whole collection rather than
        /// one entry.
        /// </summary>
        public ILegendEntries LegendEntries => LegendEntriesWrapper.CreateWrapper((DocWord.LegendEntries)WrappedObject.LegendEntries(System.Type.Missing));
        public IChartFormat Format => ChartFormatWrapper.CreateWrapper(WrappedObject.Format);
        /// <summary>
        /// Taken from Format.Fill, so it is the legend's format fill.
        /// </summary>
        public IFill Fill => FillFormatWrapper.CreateWrapper(WrappedObject.Format.Fill);
    }
}
