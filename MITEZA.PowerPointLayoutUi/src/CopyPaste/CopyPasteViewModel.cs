/*
 * Backs the copy-and-paste category. The constructor turns each copy or paste action into a tool
 * entry whose RelayCommand calls a private handler, and each handler passes the call straight to
 * one adapter method. Custom paste settings are read from the adapter as JSON when the object is
 * built. From then on, any property change on that settings object writes the whole object back to
 * the adapter as JSON. The base constructor has to set Adapter before the tool entries are built,
 * because their tooltips query it. Dispose detaches the settings handler by clearing
 * PasteSettings.
 */
using System;
using MITEZA.OfficeUi;
using MITEZA.OfficeUi.Commands;
using MITEZA.PowerPointLayoutUi.Shared;
using System.ComponentModel;
using FENDALIO.Interfaces;
using MITEZA.Localization;
using FENDALIO.Utilities;

namespace MITEZA.PowerPointLayoutUi.CopyPaste
{
    /// <summary>
    /// <para>Home along the Programs Development Team rich client products.</para>
    /// <para>Designed specifically for PowerPoint presentation tools.</para>
    /// Implements the <c>Copy Paste</c> category and holds the <see cref="CopyPasteView"/> user control in its grid.
    /// </summary>
    /// <seealso cref="MITEZA.OfficeUi.NotifyPropertyChanged" />
    /// <version>1.0</version>
    /// <created>2018-03-30</created>
    /// <modified>2018-03-30</modified>
    public class CopyPasteViewModel : AbstractCategoryViewModel, IDisposable
    {
        #region CTOR | DFLT

        /// <summary>
        /// <para>Constructs a new instance of the <see cref="CopyPasteViewModel" /> class.</para>
        /// A messy constructor desgined to be a front for other constructors and perform basic initializations.
        /// </summary>
        /// <returns>
        /// <para>A newly created instance of the the <see cref="CopyPasteViewModel" /> class.</para>
        /// </returns>
        /// <seealso cref="CopyPasteViewModel(Interfaces.IPresentationToolsAdapter)" />
        /// <version>1.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2018-03-30</modified>
        public CopyPasteViewModel() : this(new MockPresentationToolsAdapter())
        {
        }

        /// <summary>
        /// <para>Constructs a new instance of the <see cref="CopyPasteViewModel" /> class.</para>
        /// Every incantation must have a starting constructor that requires an argument.
        /// </summary>
        /// <version>2.0</version>
        /// <created>2018-03-30</created>
        /// <modified>2019-07-11</modified>
        public CopyPasteViewModel(IPresentationToolsAdapter adapter) : base(adapter)
        {
            // The category starts hidden. Copy is the only code here that sets IsDisplayed to
            // true, so within this instance it stays hidden until the first copy.
            IsDisplayed = false;
            // Adapter can be used here because base(adapter) has already run before this body. The
            // quick-key tooltip is built from the adapter and a command id. This tool sets no
            // ImageSourceUrl.
            CopyTool = new ToolViewModel
                       {
                           Caption = ResourceStrings.PresentationTools_CopyPaste_CopyToolCaption,
                           Command = new RelayCommand<object>(Copy),
                           Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.CopySizeOrPosition)
                       };
            // This tool has neither an image nor a tooltip. Its command only asks the adapter to
            // run the custom paste, which is the paste whose options PasteSettings holds.
            CustomPasteTool = new ToolViewModel
                              {
                                  Caption = ResourceStrings.PresentationTools_CopyPaste_CustomPasteToolCaption,
                                  Command = new RelayCommand<object>(CustomPaste)
                              };
            // The tooltip uses the CopySizeOrPosition-style id PasteSizeOrPosition, while the
            // handler calls RunPasteSizeAndPosition. Both names describe the same combined
            // size-and-position paste, so a change to one must keep them matched.
            PasteAllTool = new ToolViewModel
                           {
                               Caption = ResourceStrings.PresentationTools_CopyPaste_PasteAllToolCaption,
                               ImageSourceUrl = ImageSourceUrls.PastePosition32x32,
                               Command = new RelayCommand<object>(PasteAll),
                               Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteSizeOrPosition)
                           };
            // The name of this tool does not match the names it uses. Its tooltip id is
            // PasteTopAndLeft, and its handler calls RunPasteTopAndLeft, so "position" here means
            // the top and left edges only.
            PastePositionTool = new ToolViewModel
                                {
                                    Caption = ResourceStrings.PresentationTools_CopyPaste_PastePositionToolCaption,
                                    ImageSourceUrl = ImageSourceUrls.PastePositionLeftAndTop32x32,
                                    Command = new RelayCommand<object>(PastePosition),
                                    Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteTopAndLeft)
                                };
            PasteSizeTool = new ToolViewModel
                            {
                                Caption = ResourceStrings.PresentationTools_CopyPaste_PasteSizeToolCaption,
                                ImageSourceUrl = ImageSourceUrls.PasteSize32x32,
                                Command = new RelayCommand<object>(PasteSize),
                                Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteSize)
                            };
            PasteTopTool = new ToolViewModel
                           {
                               Caption = ResourceStrings.PresentationTools_CopyPaste_PasteTopToolCaption,
                               ImageSourceUrl = ImageSourceUrls.PasteTop32x32,
                               Command = new RelayCommand<object>(PasteTop),
                               Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteTop)
                           };
            PasteLeftTool = new ToolViewModel
                            {
                                Caption = ResourceStrings.PresentationTools_CopyPaste_PasteLeftToolCaption,
                                ImageSourceUrl = ImageSourceUrls.PasteLeft32x32,
                                Command = new RelayCommand<object>(PasteLeft),
                                Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteLeft)
                            };
            PasteBottomTool = new ToolViewModel
                              {
                                  Caption = ResourceStrings.PresentationTools_CopyPaste_PasteBottomToolCaption,
                                  ImageSourceUrl = ImageSourceUrls.PasteBottom32x32,
                                  Command = new RelayCommand<object>(PasteBottom),
                                  Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteBottom)
                              };
            PasteRightTool = new ToolViewModel
                             {
                                 Caption = ResourceStrings.PresentationTools_CopyPaste_PasteRightToolCaption,
                                 ImageSourceUrl = ImageSourceUrls.PasteRight32x32,
                                 Command = new RelayCommand<object>(PasteRight),
                                 Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteRight)
                             };
            // The "center" tool uses the PastePositionMidpoint id and handler, so its tooltip,
            // image and command all go through the midpoint names rather than "center".
            PasteCenterTool = new ToolViewModel
                              {
                                  Caption = ResourceStrings.PresentationTools_CopyPaste_PasteCenterToolCaption,
                                  ImageSourceUrl = ImageSourceUrls.PastePositionMidpoint32x32,
                                  Command = new RelayCommand<object>(PasteCenter),
                                  Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PastePositionMidpoint)
                              };
            PasteHorizontalMidpointTool = new ToolViewModel
                                          {
                                              Caption = ResourceStrings.PresentationTools_CopyPaste_PasteHorizontalMidpointToolCaption,
                                              ImageSourceUrl = ImageSourceUrls.PasteHorizontalMidpointCenter32x32,
                                              Command = new RelayCommand<object>(PasteHorizontalMidpoint),
                                              Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteHorizontalMidpoint)
                                          };
            PasteVerticalMidpointTool = new ToolViewModel
                                        {
                                            Caption = ResourceStrings.PresentationTools_CopyPaste_PasteVerticalMidpoiontToolCaption,
                                            ImageSourceUrl = ImageSourceUrls.PasteVerticalMidpoint32x32,
                                            Command = new RelayCommand<object>(PasteVerticalMidpoint),
                                            Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteVerticalMidpoint)
                                        };
            PasteHeightTool = new ToolViewModel
                              {
                                  Caption = ResourceStrings.PresentationTools_CopyPaste_PasteHeightToolCaption,
                                  ImageSourceUrl = ImageSourceUrls.PasteHeight32x32,
                                  Command = new RelayCommand<object>(PasteHeight),
                                  Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteHeight)
                              };
            PasteWidthTool = new ToolViewModel
                             {
                                 Caption = ResourceStrings.PresentationTools_CopyPaste_PasteWidthToolCaption,
                                 ImageSourceUrl = ImageSourceUrls.PasteWidth32x32,
                                 Command = new RelayCommand<object>(PasteWidth),
                                 Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteWidth)
                             };
            PasteFormatTool = new ToolViewModel
                              {
                                  Caption = ResourceStrings.PresentationTools_CopyPaste_PasteFormatToolCaption,
                                  ImageSourceUrl = ImageSourceUrls.FormattingFormatPainter32x32,
                                  Command = new RelayCommand<object>(PasteFormat),
                                  Tooltip = QuickKeyHelper.FormatQuickKeyTooltip(Adapter, PowerPointCommandIds.PasteFormat)
                              };
            // The tooltip is set to null explicitly for color, alignment and margin, so these
            // three show no quick-key hint. The other paste tools with an image get a hint from
            // QuickKeyHelper.
            PasteColorTool = new ToolViewModel
                               {
                                   Caption = ResourceStrings.PresentationTools_CopyPaste_PasteColorToolCaption,
                                   ImageSourceUrl = ImageSourceUrls.PasteColor32x32,
                                   Command = new RelayCommand<object>(PasteColor),
                                   Tooltip = null
                               };
            PasteAlignmentTool = new ToolViewModel
                                 {
                                     Caption = ResourceStrings.PresentationTools_CopyPaste_PasteAlignmentToolCaption,
                                     ImageSourceUrl = ImageSourceUrls.PasteAlignment32x32,
                                     Command = new RelayCommand<object>(PasteAlignment),
                                    Tooltip = null
                                 };

            PasteMarginTool = new ToolViewModel
            {
                Caption = ResourceStrings.PresentationTools_CopyPaste_PasteMarginToolCaption,
                ImageSourceUrl = ImageSourceUrls.PasteMargin32x32,
                Command = new RelayCommand<object>(PasteMargin),
                Tooltip = null
            };

            // This is assigned last and goes through the property setter, so the PropertyChanged
            // handler is attached to the loaded object. The loading itself does not write back to
            // the adapter. If the parse gives null, the setter finds no change from the null field
            // and subscribes nothing.
            PasteSettings = LoadCustomPasteSettings();
        }

        #endregion CTOR | DFLT

        #region PROPERTIES

        /// <summary>
        /// Unlike PasteSettings, these setters raise no PropertyChanged. A binding therefore sees a
        /// replaced tool only if it reads the property again.
        /// </summary>
        public ToolViewModel CopyTool { get; set; }
        public ToolViewModel CustomPasteTool { get; set; }

        #region PASTE

        public ToolViewModel PasteAllTool { get; set; }

        public ToolViewModel PastePositionTool { get; set; }
        public ToolViewModel PasteSizeTool { get; set; }
        public ToolViewModel PasteTopTool { get; set; }
        public ToolViewModel PasteLeftTool { get; set; }
        public ToolViewModel PasteBottomTool { get; set; }
        public ToolViewModel PasteRightTool { get; set; }
        public ToolViewModel PasteCenterTool { get; set; }
        public ToolViewModel PasteHorizontalMidpointTool { get; set; }
        public ToolViewModel PasteVerticalMidpointTool { get; set; }
        public ToolViewModel PasteHeightTool { get; set; }
        public ToolViewModel PasteWidthTool { get; set; }
        public ToolViewModel PasteFormatTool { get; set; }
        public ToolViewModel PasteColorTool { get; set; }
        public ToolViewModel PasteAlignmentTool { get; set; }
        public ToolViewModel PasteMarginTool { get; set; }

        /// <summary>
        /// Holds the one settings instance whose PropertyChanged is currently subscribed. The
        /// setter keeps this field and the subscription in step.
        /// </summary>
        private PasteSettingsViewModel _pasteSettings;
        public PasteSettingsViewModel PasteSettings
        {
            get { return _pasteSettings; }
            set
            {
                // Assigning the instance that is already held does nothing. This keeps the handler
                // from being attached twice, which would make every change save twice.
                if (_pasteSettings != value)
                {
                    // The old instance is unsubscribed before the swap, so later edits to it no
                    // longer overwrite the adapter's stored settings.
                    if (_pasteSettings != null) _pasteSettings.PropertyChanged -= _pasteSettings_PropertyChanged;
                    _pasteSettings = value;
                    // After a null assignment, as Dispose makes, nothing is subscribed, and only
                    // the PasteSettings notification below is raised.
                    if (_pasteSettings != null) _pasteSettings.PropertyChanged += _pasteSettings_PropertyChanged;
                    OnPropertyChanged(nameof(PasteSettings));
                }
            }
        }

        #endregion PASTE

        #endregion PROPERTIES

        #region METHODS

        /// <summary>
        /// The category is marked as displayed before the copy runs. If CopySizeOrPosition throws,
        /// IsDisplayed therefore stays true.
        /// </summary>
        private void Copy(object obj)
        {
            IsDisplayed = true;
            Adapter.CopySizeOrPosition();
        }

        /// <summary>
        /// The command parameter is ignored, as it is in every handler below.
        /// </summary>
        private void CustomPaste(object obj)
        {
            Adapter.RunCustomPaste();
        }

        /// <summary>
        /// The adapter returns the stored settings as a JSON string, which is parsed straight into
        /// the settings view model. Whatever ParseJson returns, including null, becomes the initial
        /// PasteSettings.
        /// </summary>
        private PasteSettingsViewModel LoadCustomPasteSettings()
        {
            return JsonUtilities.ParseJson<PasteSettingsViewModel>(Adapter.GetCustomPasteSettings());
        }

        /// <summary>
        /// Both the sender and the event arguments are ignored. Any single property change
        /// serializes the entire settings object again. For example, toggling one option sends the
        /// full JSON to SetCustomPasteSettings, not just that field. This makes the adapter's copy
        /// match the view model after every change.
        /// </summary>
        private void _pasteSettings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string json = JsonUtilities.ToJson(PasteSettings, true, false);
            Adapter.SetCustomPasteSettings(json);
        }

        #region PASTE HANDLERS

        /// <summary>
        /// Paste handlers start here. Each one maps a tool to exactly one adapter call, with no
        /// checks or state of its own. Some names differ from their targets, as in PasteAll,
        /// PastePosition and PasteCenter.
        /// </summary>
        private void PasteAll(object obj)
        {
            Adapter.RunPasteSizeAndPosition();
        }

        private void PastePosition(object obj)
        {
            Adapter.RunPasteTopAndLeft();
        }

        private void PasteSize(object obj)
        {
            Adapter.RunPasteSize();
        }

        private void PasteTop(object obj)
        {
            Adapter.RunPasteTop();
        }

        private void PasteLeft(object obj)
        {
            Adapter.RunPasteLeft();
        }

        private void PasteBottom(object obj)
        {
            Adapter.RunPasteBottom();
        }

        private void PasteRight(object obj)
        {
            Adapter.RunPasteRight();
        }

        /// <summary>
        /// The "center" handler goes to the adapter's position-midpoint paste, which matches the id
        /// used for its tooltip.
        /// </summary>
        private void PasteCenter(object obj)
        {
            Adapter.RunPastePositionMidpoint();
        }

        private void PasteHorizontalMidpoint(object obj)
        {
            Adapter.RunPasteHorizontalMidpoint();
        }

        private void PasteVerticalMidpoint(object obj)
        {
            Adapter.RunPasteVerticalMidpoint();
        }

        private void PasteHeight(object obj)
        {
            Adapter.RunPasteHeight();
        }

        private void PasteWidth(object obj)
        {
            Adapter.RunPasteWidth();
        }

        private void PasteFormat(object obj)
        {
            Adapter.RunPasteFormat();
        }

        /// <summary>
        /// Color, alignment and margin have adapter calls like the other paste tools, but their
        /// entries set no tooltip.
        /// </summary>
        private void PasteColor(object obj)
        {
            Adapter.RunPasteColor();
        }
        private void PasteAlignment(object obj)
        {
            Adapter.RunPasteAlignment();
        }

        private void PasteMargin(object obj)
        {
            Adapter.RunPasteMargin();
        }
        #endregion PASTE HANDLERS

        /// <summary>
        /// Clearing the property goes through the setter. That detaches the handler from the
        /// settings object and raises PropertyChanged for PasteSettings. A second call finds the
        /// field already null and does nothing.
        /// </summary>
        public void Dispose()
        {
            PasteSettings = null;
        }
        #endregion METHODS
    }
}
