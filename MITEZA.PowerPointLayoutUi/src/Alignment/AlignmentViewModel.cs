/*
 * Exposes six alignment tools (left, center, right, top, middle and bottom) for the UI to bind,
 * each pairing an image, a localized caption and a command. Every command goes straight to one
 * adapter call. Apart from the tool objects, which the constructor creates once, this view model
 * holds no alignment logic or state of its own. The adapter is handed to the base class and read
 * back through its Adapter property.
 */
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PowerPointLayoutUi.Shared;

using FENDALIO.Interfaces;

namespace MITEZA.PowerPointLayoutUi.Alignment
{
    public class AlignmentViewModel : AbstractCategoryViewModel
    {
        /// <summary>
        /// The parameterless constructor chains to the main one with a
        /// MockPresentationToolsAdapter, so an instance made this way drives the mock rather than a
        /// caller-supplied adapter.
        /// </summary>
        public AlignmentViewModel()
            :this(new MockPresentationToolsAdapter())
        {
        }

        public AlignmentViewModel(IPresentationToolsAdapter adapter)
            :base(adapter)
        {
            this.IsDisplayed = true;

            // Each tool wraps its handler in a RelayCommand<object>; the binding may pass a
            // parameter, but every handler accepts it and ignores it.
            this.AlignLeftTool = new ToolViewModel()
            {
                ImageSourceUrl = ImageSourceUrls.AlignLeft32x32,
                Caption = Localization.ResourceStrings.PresentationTools_Alignment_Left,
                Command = new RelayCommand<object>(this.AlignLeft)
            };

            this.AlignCenterTool = new ToolViewModel()
            {
                ImageSourceUrl = ImageSourceUrls.AlignCenter32x32,
                Caption = Localization.ResourceStrings.PresentationTools_Alignment_Center,
                Command = new RelayCommand<object>(this.AlignCenter)
            };

            this.AlignRightTool = new ToolViewModel()
            {
                ImageSourceUrl = ImageSourceUrls.AlignRight32x32,
                Caption = Localization.ResourceStrings.PresentationTools_Alignment_Right,
                Command = new RelayCommand<object>(this.AlignRight)
            };

            this.AlignTopTool = new ToolViewModel()
            {
                ImageSourceUrl = ImageSourceUrls.AlignTop32x32,
                Caption = Localization.ResourceStrings.PresentationTools_Alignment_Top,
                Command = new RelayCommand<object>(this.AlignTop)
            };

            this.AlignMiddleTool = new ToolViewModel()
            {
                ImageSourceUrl = ImageSourceUrls.AlignMiddle32x32,
                Caption = Localization.ResourceStrings.PresentationTools_Alignment_Middle,
                Command = new RelayCommand<object>(this.AlignMiddle)
            };

            this.AlignBottomTool = new ToolViewModel()
            {
                ImageSourceUrl = ImageSourceUrls.AlignBottom32x32,
                Caption = Localization.ResourceStrings.PresentationTools_Alignment_Bottom,
                Command = new RelayCommand<object>(this.AlignBottom)
            };
        }

        /// <summary>
        /// The tool properties are plain auto-properties, so reassigning one after construction
        /// raises no change notification from this class.
        /// </summary>
        public ToolViewModel AlignLeftTool { get; set; }

        /// <summary>
        /// The handler calls the adapter with no arguments, so the adapter alone decides what gets
        /// aligned and relative to what.
        /// </summary>
        private void AlignLeft(object param)
        {
            Adapter.RunNativeAlignLeft();
        }

        public ToolViewModel AlignCenterTool { get; set; }

        private void AlignCenter(object param)
        {
            Adapter.RunNativeAlignCenter();
        }

        public ToolViewModel AlignRightTool { get; set; }

        private void AlignRight(object param)
        {
            Adapter.RunNativeAlignRight();
        }

        public ToolViewModel AlignTopTool { get; set; }

        private void AlignTop(object param)
        {
            Adapter.RunNativeAlignTop();
        }

        public ToolViewModel AlignMiddleTool { get; set; }

        private void AlignMiddle(object param)
        {
            Adapter.RunNativeAlignMiddle();
        }

        public ToolViewModel AlignBottomTool { get; set; }

        private void AlignBottom(object param)
        {
            Adapter.RunNativeAlignBottom();
        }
    }
}
