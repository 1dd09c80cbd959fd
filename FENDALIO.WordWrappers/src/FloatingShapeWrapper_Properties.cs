using System.Runtime.InteropServices;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using WordEnums = FENDALIO.WordWrappers.WordEnums;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
    public partial class FloatingShapeWrapper
    {
        /// <summary>
        /// Gets the application.
        /// </summary>
        public override ApplicationWrapper Application => ApplicationWrapper.CreateWrapper(WrappedObject.Application);

        /// <summary>
        /// This property getter call show up more often than desired. As such it is preferable to use the <see cref="CachedAlternativeText"/> 
        /// for getting values, and this for setting them. However, it may often happen that you will be required to get a fresh value.
        /// At such occasions it is still planned to have fresh value stored in the cache.
        /// </summary>
        public override string AlternativeText
        {
            // A fresh read also refreshes the cache, so CachedAlternativeText then matches it.
            get => _cachedAlternativeText = WrappedObject.AlternativeText;
            set
            {
                using (var application = Application)
                {
                    // Starts as false so that, if reading ScreenUpdating throws, the finally block
                    // does not turn updating on.
                    var screenUpdating = false;
                    try
                    {
                        screenUpdating = application.ScreenUpdating;
                        // Only switched off if it was on, so the finally block never turns on
                        // updating that the caller had already disabled.
                        if (screenUpdating)
                        {
                            // Turn off the screen updating W/A
                            application.ScreenUpdating = false;
                        }
                        // The document and the cache get the same value in one step, so
                        // CachedAlternativeText returns the value just written.
                        WrappedObject.AlternativeText = _cachedAlternativeText = value;
                    }
                    finally
                    {
                        // Restores the earlier state even when the assignment throws.
                        if (screenUpdating)
                        {
                            // Turn on the screen updating W/A
                            application.ScreenUpdating = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true if this shape is in a header/footer. Returns false if this shape is part of the document. (Read-only Boolean.)
        /// </summary>
        public override bool InHeaderOrFooter
        {
            get
            {
                // The anchor range wrapper is disposed after the query. The boxed result is cast
                // to bool.
                using (var range = Range)
                {
                    return (bool)range.GetInformation(WordEnums.WordInformation.wdInHeaderFooter);
                }
            }
        }

        /// <summary>
        /// Returns true if this shape is in a footnote. Returns false if this shape is part of the document. (Read-only Boolean.)
        /// </summary>
        public override bool InFootnote
        {
            get
            {
                using (var range = Range)
                {
                    return (bool)range.GetInformation(WordEnums.WordInformation.wdInFootnote);
                }
            }
        }

        /// <summary>
        /// Returns true if this shape is in a endnote. Returns false if this shape is part of the document. (Read-only Boolean.)
        /// </summary>
        public override bool InEndnote
        {
            get
            {
                using (var range = Range)
                {
                    return (bool)range.GetInformation(WordEnums.WordInformation.wdInEndnote);
                }
            }
        }

        /// <summary>
        /// Gets the shape range.
        /// </summary>
        public override RangeWrapper Range => RangeWrapper.CreateWrapper(WrappedObject.Anchor);

        /// <summary>
        /// Shapes in the canvas shape
        /// </summary>
        public CanvasShapesWrapper CanvasItems => CanvasShapesWrapper.CreateWrapper(WrappedObject.CanvasItems);

        /// <summary>
        /// Rerturns the Textframe object
        /// </summary>
        public TextFrameWrapper TextFrame => TextFrameWrapper.CreateWrapper(WrappedObject.TextFrame);

        /// <summary>
        /// Sets or gets whether to lock image aspect ratio
        /// </summary>
        public OfficeWrapperEnums.TriState LockAspectRatio
        {
            get => (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.LockAspectRatio;
            set => WrappedObject.LockAspectRatio = (Microsoft.Office.Core.MsoTriState)value;
        }

        /// <summary>
        /// Gets the type of the shape.
        /// </summary>
        public new OfficeWrapperEnums.ShapeType Type
        {
            get
            {
                var type = WrappedObject.Type;
                // A text box reading its text frame is used to tell real text boxes from shapes
                // that cannot hold text.
                if ((OfficeWrapperEnums.ShapeType)type == OfficeWrapperEnums.ShapeType.ShapeTextBox)
                {
                    try
                    {
                        // The blocks are empty on purpose. Getting TextRange is what makes Word
                        // report whether the shape supports attached text.
                        using (var textFrame = TextFrame)
                        using (var textRange = textFrame.TextRange)
                        {
                            // This call forces PIA to examine whether TextBox/AutoShape object has an assigned text.
                        }
                    }
                    catch (COMException ex)
                    {
                        // All AutoShapes that have an assigned text are reported as Type == msoShapeTypeAutoShape/msoShapeTypeCallOut.
                        // All AutoShapes that do not have an assigned text (that do not support attached text) are reported
                        // as Type == msoShapeTypeAutoShape/msoShapeTypeCallOut, and hove ErrorCode == -2146822371/Message == "This object does not support attached text."
                        if (ex.ErrorCode == -2146822371 && !string.IsNullOrEmpty(ex.Message) && ex.Message.Contains("This object does not support attached text."))
                        {
                            return OfficeWrapperEnums.ShapeType.TextBoxShape;
                        }
                        throw;
                    }
                }

                // Reached for every type except text box, and for text boxes whose text range
                // could be read. In both cases Word's own type is returned.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.ShapeType)type;
            }
        }

        #region IShape<ChartWrapper> Members

        /// <summary>
        /// Gets or sets the left.
        /// </summary>
        public float Left
        {
            get => WrappedObject.Left;
            set => WrappedObject.Left = value;
        }

        /// <summary>
        /// Gets or sets the top.
        /// </summary>
        public float Top
        {
            get => WrappedObject.Top;
            set => WrappedObject.Top = value;
        }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        public float Height
        {
            get => WrappedObject.Height;
            set => WrappedObject.Height = value;
        }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        public float Width
        {
            get => WrappedObject.Width;
            set => WrappedObject.Width = value;
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name
        {
            get => WrappedObject.Name;
            set => WrappedObject.Name = value;
        }

        /// <summary>
        /// Gets a value indicating whether has chart.
        /// </summary>
        public bool HasChart => WrappedObject.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue;

        /// <summary>
        /// Gets the chart.
        /// </summary>
        public ChartWrapper Chart => ChartWrapper.CreateWrapper(WrappedObject.Chart);


        #endregion
    }
}
