using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PowerPointLayoutUi.Shared;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using FENDALIO.Utilities;

namespace MITEZA.PowerPointLayoutUi.Distribution
{
    /// <summary>
    /// <para>Home along the Programs Development Team rich-client products.</para>
    /// <para>Designed specifically for PowerPoint presentation tools.</para>
    /// This logic custodies distribute options related features.
    /// </summary>
    /// <seealso cref="MITEZA.OfficeUi.NotifyPropertyChanged" />
    /// <version>1.0</version>
    /// <created>2018-03-30</created>
    /// <modified>2018-03-30</modified>
    public class DistributionViewModel : AbstractCategoryViewModel
    {
        #region CNSTR | DFLT

        /// <summary>
        /// <para>Constructs a new instance of the <stable cref="DistributionViewModel" /> class.</para>
        /// A messy constructor designed to default properties but not actually do anything.
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public DistributionViewModel() : this(new MockPresentationToolsAdapter())
        {
        }

        /// <summary>
        /// <para>Constructs a new instance of the <stable cref="DistributionViewModel" /> class.</para>
        /// Every incantation must have a starting constructor that requires an argument.
        /// </summary>
        /// <param name="adapter">The adapter.</param>
        /// <version>2.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2019-07-11</modified>
        public DistributionViewModel(IPresentationToolsAdapter adapter) : base(adapter)
        {
            // Distribution starts visible, while the copy-paste category starts hidden until the
            // first copy, so this panel needs no prior action before it is shown.
            IsDisplayed = true;

            #region TOOLS | H

            // The two primary horizontal tools carry a 32x32 image and the "More" tool carries no
            // command, so it only opens the group holding the padding, working-area, slide and
            // resize tools.
            HorizontalDistributeTool = new ToolViewModel
                                       {
                                           Caption = ResourceStrings.PresentationTools_Distribution_HorizontalDistributeToolCaption,
                                           ImageSourceUrl = ImageSourceUrls.DistributeHorizontal32x32,
                                           Command = new RelayCommand<object>(HorizontalDistribute)
                                       };
            HorizontalEdgeToEdgeTool = new ToolViewModel
                                       {
                                           Caption = ResourceStrings.PresentationTools_Distribution_HorizontalEdgeToEdgeToolCaption,
                                           ImageSourceUrl = ImageSourceUrls.DistributeHorizontalEdgeToEdge32x32,
                                           Command = new RelayCommand<object>(HorizontalEdgeToEdge)
                                       };
            // No Command is set here, so this tool does nothing when clicked on its own; it only
            // labels or opens the horizontal sub-tools below it.
            HorizontalMoreTool = new ToolViewModel
                                 {
                                     Caption = ResourceStrings.PresentationTools_Distribution_HorizontalMoreToolCaption,
                                     ImageSourceUrl = ImageSourceUrls.DistributeHorizontalMore32x32
                                 };
            // Padding captions read their setting once, at construction, so changing the stored
            // padding later leaves this caption stale until the view model is rebuilt.
            HorizontalNarrowPaddingTool = new ToolViewModel
                                          {
                                              Caption = ConstructCycleToolCaption(ResourceStrings.PresentationTools_Distribution_HorizontalNarrowPaddingToolCaption, Adapter.GetHorizontalNarrowPaddingSetting()),
                                              Command = new RelayCommand<object>(HorizontalNarrowPadding)
                                          };
            // Same rule as the narrow preset: the caption gains a "(Npx)" suffix only when the
            // stored setting parses to a non-null string.
            HorizontalStandardPaddingTool = new ToolViewModel
                                            {
                                                Caption = ConstructCycleToolCaption(ResourceStrings.PresentationTools_Distribution_HorizontalStandardPaddingToolCaption, Adapter.GetHorizontalStandardPaddingSetting()),
                                                Command = new RelayCommand<object>(HorizontalStandardPadding)
                                            };
            // Same rule as the narrow preset: the caption is fixed at construction from the wide
            // padding setting.
            HorizontalWidePaddingTool = new ToolViewModel
                                        {
                                            Caption = ConstructCycleToolCaption(ResourceStrings.PresentationTools_Distribution_HorizontalWidePaddingToolCaption, Adapter.GetHorizontalWidePaddingSetting()),
                                            Command = new RelayCommand<object>(HorizontalWidePadding)
                                        };
            // The working-area and slide tools have no image and rely on the caption alone, unlike
            // the distribute and edge-to-edge tools.
            HorizontalWorkingAreaTool = new ToolViewModel
                                        {
                                            Caption = ResourceStrings.PresentationTools_Distribution_HorizontalWorkingAreaToolCaption,
                                            Command = new RelayCommand<object>(HorizontalWorkingArea) };
            HorizontalSlideTool = new ToolViewModel
                                  {
                                      Caption = ResourceStrings.PresentationTools_Distribution_HorizontalSlideToolCaption,
                                      Command = new RelayCommand<object>(HorizontalSlide) };
            // Horizontal and vertical resize-and-distribute share one caption resource, so only
            // their placement in the view tells them apart.
            HorizontalResizeAndDistributeTool = new ToolViewModel
                                                {
                                                    Caption = ResourceStrings.PresentationTools_Distribution_ResizeAndDistribute,
                                                    Command = new RelayCommand<object>(HorizontalResizeAndDistribute)
                                                };
            #endregion TOOLS | H

            #region TOOLS | V

            // The vertical tools mirror the horizontal set one for one; adding a tool on one axis
            // without its twin leaves the two groups unequal.
            VerticalDistributeTool = new ToolViewModel
                                     {
                                         Caption = ResourceStrings.PresentationTools_Distribution_VerticalDistributeToolCaption,
                                         ImageSourceUrl = ImageSourceUrls.DistributeVertical32x32,
                                         Command = new RelayCommand<object>(VerticalDistribute)
                                     };
            VerticalEdgeToEdgeTool = new ToolViewModel
                                     {
                                         Caption = ResourceStrings.PresentationTools_Distribution_VerticalEdgeToEdgeToolCaption,
                                         ImageSourceUrl = ImageSourceUrls.DistributeVerticalEdgeToEdge32x32,
                                         Command = new RelayCommand<object>(VerticalEdgeToEdge)
                                     };
            // Like its horizontal twin, this tool has no Command and acts only as the entry to the
            // vertical sub-tools.
            VerticalMoreTool = new ToolViewModel
                               {
                                   Caption = ResourceStrings.PresentationTools_Distribution_VerticalMoreToolCaption,
                                   ImageSourceUrl = ImageSourceUrls.DistributeVerticalMore32x32
                               };
            // The vertical padding captions are built from their own settings, separate from the
            // horizontal ones, so the two axes can show different pixel values.
            VerticalNarrowPaddingTool = new ToolViewModel
                                        {
                                            Caption = ConstructCycleToolCaption(ResourceStrings.PresentationTools_Distribution_VerticalNarrowPaddingToolCaption, Adapter.GetVerticalNarrowPaddingSetting()),
                                            Command = new RelayCommand<object>(VerticalNarrowPadding)
                                        };
            VerticalStandardPaddingTool = new ToolViewModel
                                          {
                                              Caption = ConstructCycleToolCaption(ResourceStrings.PresentationTools_Distribution_VerticalStandardPaddingToolCaption, Adapter.GetVerticalStandardPaddingSetting()),
                                              Command = new RelayCommand<object>(VerticalStandardPadding)
                                          };
            VerticalWidePaddingTool = new ToolViewModel
                                      {
                                          Caption = ConstructCycleToolCaption(ResourceStrings.PresentationTools_Distribution_VerticalWidePaddingToolCaption, Adapter.GetVerticalWidePaddingSetting()),
                                          Command = new RelayCommand<object>(VerticalWidePadding)
                                      };
            VerticalWorkingAreaTool = new ToolViewModel
                                      {
                                          Caption = ResourceStrings.PresentationTools_Distribution_VerticalWorkingAreaToolCaption,
                                          Command = new RelayCommand<object>(VerticalWorkingArea) };
            VerticalSlideTool = new ToolViewModel
                                {
                                    Caption = ResourceStrings.PresentationTools_Distribution_VerticalSlideToolCaption,
                                    Command = new RelayCommand<object>(VerticalSlide) };
            // This shares its caption resource with HorizontalResizeAndDistributeTool.
            VerticalResizeAndDistributeTool = new ToolViewModel
                                              {
                                                  Caption = ResourceStrings.PresentationTools_Distribution_ResizeAndDistribute,
                                                  Command = new RelayCommand<object>(VerticalResizeAndDistribute)
                                              };
            #endregion TOOLS | V
        }

        /// <summary>
        /// <para>Contructs a tool button's caption from a <c>prefix</c> and the given setting.</para>
        /// Appends <c>px</c> so long as the settings text is differernt from <c>null</c>.
        /// </summary>
        /// <param name="prefix">The prefix value.</param>
        /// <param name="settingValue">The user settings value.</param>
        /// <returns>The new caption value.</returns>
        private string ConstructCycleToolCaption(string prefix, string settingValue)
        {
            // -- Declare and initialize default to prefix value.
            string def = prefix;
            // -- Parse the setting as a string value.
            string val = JsonUtilities.ParseJson<string>(settingValue);
            // -- Make sure not null.
            if (val != null)
            {
                // The setting is stored as JSON, so it is parsed into a string before use; for
                // example, a stored value of "\"8\"" with prefix "Narrow" gives "Narrow (8px)".
                def = $@"{prefix} ({val}px)";
            }
            // When the setting is missing or parses to null, the plain prefix is returned with no
            // pixel suffix.
            return def;
        }

        #endregion CNSTR | DFLT

        #region PROPERTIES

        #region TOOLS | HORIZONTAL

        /// <summary>
        /// <para>Gets or sets the Horizontal Distribute tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalDistributeTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Edge to Edge tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalEdgeToEdgeTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal More tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalMoreTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Narrow Padding tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalNarrowPaddingTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Standard Padding tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalStandardPaddingTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Wide Padding tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalWidePaddingTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Working Area tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalWorkingAreaTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Slide tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel HorizontalSlideTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Horizontal Resize and Distribute tool view-model reference.</para>
        /// </summary>
        /// <version>1.1</version>
        /// <created>2019-07-17</created>
        /// <modified>2019-07-17</modified>
        public ToolViewModel HorizontalResizeAndDistributeTool { get; set; }

        #endregion TOOLS | HORIZONTAL

        #region TOOLS | VERTICAL

        /// <summary>
        /// <para>Gets or sets the Vertical Distribute tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalDistributeTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Edge to Edge tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalEdgeToEdgeTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical More tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalMoreTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Narrow Padding tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalNarrowPaddingTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Standard Padding tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalStandardPaddingTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Wide Padding tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalWidePaddingTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Working Area tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalWorkingAreaTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Slide tool view-model reference.</para>
        /// </summary>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public ToolViewModel VerticalSlideTool { get; set; }

        /// <summary>
        /// <para>Gets or sets the Vertical Resize and Distribute tool view-model reference.</para>
        /// </summary>
        /// <version>1.1</version>
        /// <created>2019-07-17</created>
        /// <modified>2019-07-17</modified>
        public ToolViewModel VerticalResizeAndDistributeTool { get; set; }

        #endregion TOOLS | VERTICAL

        #endregion PROPERTIES

        #region METHODS


        #region TOOLS | H

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.RunNativeHorizontalDistribute()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalDistribute(object param)
        {
            // Every handler ignores its command parameter and forwards straight to the adapter, so
            // all selection checks and errors are left to the adapter.
            Adapter.RunNativeHorizontalDistribute();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.HorizontalEdgeToEdge()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalEdgeToEdge(object param)
        {
            Adapter.HorizontalEdgeToEdge();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.HorizontalNarrowPadding()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalNarrowPadding(object param)
        {
            Adapter.HorizontalNarrowPadding();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.HorizontalStandardPadding()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalStandardPadding(object param)
        {
            Adapter.HorizontalStandardPadding();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.HorizontalWidePadding()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalWidePadding(object param)
        {
            Adapter.HorizontalWidePadding();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.HorizontalDistributeToWorkingArea()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalWorkingArea(object param)
        {
            // The working-area variant and the slide variant below call different adapter methods,
            // so the two tools differ only in which bounds the adapter distributes across.
            Adapter.HorizontalDistributeToWorkingArea();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.HorizontalDistributeToSlide()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalSlide(object param)
        {
            Adapter.HorizontalDistributeToSlide();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.RunHorizontalResizeAndDistribute()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void HorizontalResizeAndDistribute(object param)
        {
            Adapter.RunHorizontalResizeAndDistribute();
        }

        #endregion TOOLS | H

        #region TOOLS | V

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.RunNativeVerticalDistribute()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalDistribute(object param)
        {
            Adapter.RunNativeVerticalDistribute();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.VerticalEdgeToEdge()" />  method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalEdgeToEdge(object param)
        {
            Adapter.VerticalEdgeToEdge();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.VerticalNarrowPadding()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalNarrowPadding(object param)
        {
            Adapter.VerticalNarrowPadding();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.VerticalStandardPadding()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalStandardPadding(object param)
        {
            Adapter.VerticalStandardPadding();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.VerticalWidePadding()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalWidePadding(object param)
        {
            Adapter.VerticalWidePadding();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.VerticalDistributeToWorkingArea()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalWorkingArea(object param)
        {
            Adapter.VerticalDistributeToWorkingArea();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.VerticalDistributeToSlide" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        private void VerticalSlide(object param)
        {
            Adapter.VerticalDistributeToSlide();
        }

        /// <summary>
        /// <para>Invokes the <see cref="IPresentationToolsAdapter.RunVerticalResizeAndDistribute()" /> method.</para>
        /// </summary>
        /// <param name="param">The parameter.</param>
        /// <version>2.1.1</version>
        /// <created>2019-12-04</created>
        /// <modified>2019-12-04</modified>
        private void VerticalResizeAndDistribute(object param)
        {
            Adapter.RunVerticalResizeAndDistribute();
        }

        #endregion TOOLS | V

        #endregion METHODS
    }
}
