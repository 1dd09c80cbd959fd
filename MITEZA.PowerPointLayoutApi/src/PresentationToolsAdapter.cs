/*
 * Exposes PowerPoint layout, sizing, color and text-formatting commands to a COM-visible UI. Most
 * commands build a one-shot automation action against the wrapped application and run it at once.
 * Selection changes are turned into sizing info, pushed through the UI bridge and re-raised as
 * JSON-carrying events. Commands that change sizes re-read the selection afterwards and raise
 * SelectedShapesResized. Palettes merge hex colors from settings with the slide's theme colors,
 * and stored size-and-position entries, apply settings and custom paste settings are kept as JSON
 * in CoreSettings. The constructor subscribes to application events that Dispose removes.
 */
namespace MITEZA.PowerPointLayoutApi
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Media;

    using FENDALIO.Interfaces;
    using FENDALIO.Interfaces.Empower;
    using EmpowerAllowedFormats = WELRINIX.Clients.Office.Common.Models.Formatting.AllowedFormats;
    using EmpowerColor = WELRINIX.Clients.Office.Common.Models.Formatting.FormattingColor;
    using FENDALIO.Logging;
    using FENDALIO.Notification.ToastNotification;
    using FENDALIO.OfficeWrappers;
    using FENDALIO.PowerPointWrappers;
    using FENDALIO.Settings;
    using FENDALIO.Utilities;

    using Microsoft.Office.Core;

    using Newtonsoft.Json;

    using MITEZA.Localization;
    using MITEZA.OfficeUi;
    using MITEZA.PowerPointAutomation;
    using MITEZA.PowerPointLayout;
    using MITEZA.Settings;
    using MITEZA.Settings.QuickKeySettings;
    using MITEZA.UiOfficeComBridge;

    /// <summary>
    /// The PresentationToolsAdapterPowerPoint.
    /// </summary>
    [ComVisible(true)]
    public class PresentationToolsAdapter : IPresentationToolsAdapter, IDisposable
    {
        #region Private Fields

        /// <summary>
        /// Property name matched against FormatChange.Property when the padding getters look up a
        /// value inside a cycle step.
        /// </summary>
        private static readonly string _cyclePaddingSettingName = "Padding";

        /// <summary>
        /// Key into QuickKeySettings.FormatCycles for the horizontal cycle.
        /// RunHorizontalAlignmentStep uses the same text as a literal, so the two must stay equal
        /// for the padding getters to read the cycle that the step commands run.
        /// </summary>
        private static readonly string _horizontalDistributionCycleName = "HorizontalDistributionCycle";

        /// <summary>
        /// Horizontal step positions are zero-based indexes into the cycle's FormatCycleSteps list,
        /// and these wrappers use 1 to 6 but never step 0. Entries 4, 5 and 6 are also where the
        /// padding getters read their Padding value, so changing one of them moves both the command
        /// and the value shown for it.
        /// </summary>
        private static readonly int _horizontalEdgeToEdgeCycleIndex = 1;

        private static readonly int _horizontalWorkingAreaCycleIndex = 2;

        private static readonly int _horizontalSlideCycleIndex = 3;

        private static readonly int _horizontalNarrowPaddingCycleIndex = 4;

        private static readonly int _horizontalStandardPaddingCycleIndex = 5;

        private static readonly int _horizontalWidePaddingCycleIndex = 6;

        /// <summary>
        /// Key for the vertical cycle; it must equal the literal used in RunVerticalAlignmentStep
        /// for the vertical padding getters to read the same cycle.
        /// </summary>
        private static readonly string _verticalDistributionCycleName = "VerticalDistributionCycle";

        /// <summary>
        /// Vertical step positions follow the same layout as the horizontal ones, 1 through 6 into
        /// the vertical cycle's FormatCycleSteps list.
        /// </summary>
        private static readonly int _verticalEdgeToEdgeCycleIndex = 1;

        private static readonly int _verticalDistributeToWorkingAreaCycleIndex = 2;

        private static readonly int _verticalDistributeToSlideCycleIndex = 3;

        private static readonly int _verticalNarrowPaddingCycleIndex = 4;

        private static readonly int _verticalStandardPaddingCycleIndex = 5;

        private static readonly int _verticalWidePaddingCycleIndex = 6;

        /// <summary>
        /// The three text values GetDefaultScaleInfo writes into
        /// SetScaleSettings.MaintainAspectRatio to say whether all, some or none of the selected
        /// shapes lock their aspect ratio.
        /// </summary>
        private const string TRUE = "TRUE";

        private const string FALSE = "FALSE";

        private const string INDETERMINANT = "INDETERMINANT";

        /// <summary>
        /// Wrapped PowerPoint application. The automation actions and both event subscriptions go
        /// through it, and Dispose needs it to unsubscribe.
        /// </summary>
        private ApplicationWrapper _application;

        /// <summary>
        /// UI bridge used to push sizing info and selected-shape counts to the presentation tools
        /// view. Dispose disposes it and sets it to null.
        /// </summary>
        private PowerPointUiComBridge _bridge;

        /// <summary>
        /// Saves, updates, removes and applies stored size-and-position entries, and captures the
        /// slide's dimensions.
        /// </summary>
        private SizeAndPositionManager sizeAndPositionManager;

        /// <summary>
        /// Passed to cycle-step actions. It also supplies its own application reference to the
        /// scale actions and its Bridge to GetEmpowerColors.
        /// </summary>
        private PowerPointAutomationContext _automationContext;

        /// <summary>
        /// Holds the selection info that GetSizingInfo reports. Callers set or update it first
        /// (SetSelectionInfo or UpdateSelectionInfo), so the result matches the current selection.
        /// </summary>
        private SizingManager _sizingManager;

        /// <summary>
        /// Reads and sets text margins, overflow, alignment and wrapping.
        /// </summary>
        private TextFormattingManager _textFormattingManager;

        #endregion

        #region Initialization
        /// <summary>
        /// Reads the selection of the active window. The window wrapper is disposed as soon as this
        /// returns, while the returned selection belongs to the caller; every caller here wraps it
        /// in using.
        /// </summary>
        private SelectionWrapper GetCurrentSelection(ApplicationWrapper application)
        {
            using var activeWindow = application.ActiveWindow;
            return activeWindow.Selection;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationToolsAdapter" /> class.
        /// </summary>
        /// <param name="application">The PowerPoint Application Reference.</param>
        public PresentationToolsAdapter(ApplicationWrapper application)
        {
            _application = application;
            _automationContext = new PowerPointAutomationContext(_application);

            _bridge = new PowerPointUiComBridge(application);
            sizeAndPositionManager = new SizeAndPositionManager();
            _sizingManager = new SizingManager(application);
            _textFormattingManager = new TextFormattingManager(application);

            // Subscribed last, after every manager the handlers use exists. Dispose removes both
            // subscriptions, so an adapter that is never disposed stays attached to the
            // application.
            application.WindowSelectionChangeEvent += this.OnShapeSelectionChangeEvent;
            application.SlideSelectionChangeEvent += Application_SlideSelectionChangeEvent;
        }

        /// <summary>
        /// Forwards a slide selection change to SlideSelectionChanged with the slide range as
        /// sender and null event args. Subscribers therefore read the slides from the sender, not
        /// from the args.
        /// </summary>
        private void Application_SlideSelectionChangeEvent(SlideRangeWrapper slides)
        {
            SlideSelectionChanged?.Invoke(slides, null);
        }

        #endregion
        #region Events
        /// <summary>
        /// The ShapeSelectionChanged event.
        /// </summary>
        public event EventHandler ShapeSelectionChanged;

        /// <summary>
        /// SelectedShapesResized event.
        /// </summary>
        public event EventHandler SelectedShapesResized;

        /// <summary>
        /// SlideSelectionChanged  event.
        /// </summary>
        public event EventHandler SlideSelectionChanged;

        /// <summary>
        /// Get Quick Key Combination.
        /// </summary>
        /// <param name="commandId">The command Id.</param>
        /// <param name="delimiter">the delimiter string.</param>
        /// <returns>Formatted string of Ctrl Shift A.</returns>
        public string GetQuickKeyCombination(int commandId, string delimiter = " ")
        {
            // Asks the shared quick key manager for the command's key text, with the parts joined
            // by delimiter. The two boolean flags are fixed for every caller, and only the
            // delimiter varies.
            return PowerPointQuickKeyManager.Instance.GetFormattedString(commandId, true, delimiter, false);
        }

        /// <summary>
        /// Raise ShapeSelectionChanged.
        /// </summary>
        private void RaiseShapeSelectionChanged(SizingInfo sizingInfo)
        {
            // Serializes the sizing info only when someone is subscribed, so a selection change
            // costs no JSON work otherwise.
            if (this.ShapeSelectionChanged != null)
            {
                string jsonString = JsonUtilities.ToJson(sizingInfo);
                this.ShapeSelectionChanged(this, new JsonEventArgs(jsonString));
            }
        }

        /// <summary>
        /// Re-reads the live selection into the sizing manager before reporting. This way the event
        /// carries sizes from after the command that just ran, not the values cached at the last
        /// selection change. A null sizing info is sent as a null JSON string rather than skipped,
        /// and nothing is read when there are no subscribers.
        /// </summary>
        private void RaiseSelectedShapeResized()
        {
            if (this.SelectedShapesResized != null)
            {
                using var selectedObject = GetCurrentSelection(_application);
                _sizingManager.SetSelectionInfo(selectedObject);
                SizingInfo sizingInfo = _sizingManager.GetSizingInfo();

                string jsonString = null;
                if (sizingInfo != null)
                {
                    jsonString = JsonUtilities.ToJson(sizingInfo);
                }

                this.SelectedShapesResized(this, new JsonEventArgs(jsonString));
            }
        }
        #endregion

        #region Shape selection change
        /// <summary>
        /// Shape selection changed event handler.
        /// </summary>
        /// <param name="selectionWrapper">Selection wrapper object.</param>
        public void OnShapeSelectionChangeEvent(SelectionWrapper selectionWrapper)
        {
            // Handler name the view expects for sizing updates;
            // GetInitialHeightWidthAndLockAspectRatio sends to the same one.
            string nameOfHandler = "shapeSelectionChangeEventHandler";

            // Setting the sizing info
            _sizingManager.SetSelectionInfo(selectionWrapper);
            // When the selection yields no sizing info, neither the view nor ShapeSelectionChanged
            // is told, but the shape count below is still sent.
            SizingInfo sizingInfo = _sizingManager.GetSizingInfo();
            if (sizingInfo != null)
            {
                _bridge.InvokeViewAction(UiActionConstants.LaunchPresentationTools, nameOfHandler, JsonUtilities.ToJson(sizingInfo));
                RaiseShapeSelectionChanged(sizingInfo);
            }

            // Sent on every selection change, so the view always gets a count, 0 when there is no
            // shape range.
            this.SendSelectedShapesCount(selectionWrapper);

            // setting dummy values to 100 as intially when hieght or weight is not set and if user tries to select any of the lock aspect ratio
            // false values( which replaces the true values) are applied to the shapes
            SetScaleSettings.GetInstance.ScaledHeightPercentage = 100;
            // Both percentages are reset on every selection change whatever they held, whereas
            // GetDefaultScaleInfo only replaces zeros.
            SetScaleSettings.GetInstance.ScaledWidthPercentage = 100;
        }
        #endregion

        #region Size and position

        /// <summary>
        /// occurs when stored Shape collection change
        /// </summary>
        public event EventHandler StoredShapeCollectionChanged;

        /// <summary>
        /// Raised after a stored entry is saved, updated or deleted, so listeners can reload the
        /// list from settings.
        /// </summary>
        private void RaiseStoredShapeCollectionChanged()
        {
            if (StoredShapeCollectionChanged != null)
            {
                StoredShapeCollectionChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        public void CopySizeOrPosition()
        {
            // Each command method builds a fresh action object and runs it immediately; the
            // adapter keeps no reference to it afterwards.
            CopyFormatAutomationAction copyFormatAutomationAction = new CopyFormatAutomationAction(_application);
            copyFormatAutomationAction.Execute();
        }

        public void NavigateNextTextPlaceHolder()
        {
            // Moves to the next text placeholder. NavigatePreviousTextPlaceHolder differs only in
            // TabPrevious and its command name.
            NavigateNextOrPreviousTextPlaceHolderAutomationAction navigateTextPlaceholder = new NavigateNextOrPreviousTextPlaceHolderAutomationAction(
                _application, NavigateActivity.TabNext, "NextTextPlaceholder", CommandCategory.NAVIGATION_VIEW, false, false);
            navigateTextPlaceholder.Execute();
        }

        public void NavigatePreviousTextPlaceHolder()
        {
            NavigateNextOrPreviousTextPlaceHolderAutomationAction navigateTextPlaceholder = new NavigateNextOrPreviousTextPlaceHolderAutomationAction(
                _application, NavigateActivity.TabPrevious, "PreviousTextPlaceholder", CommandCategory.NAVIGATION_VIEW, false, false);
            navigateTextPlaceholder.Execute();
        }

        public void RunPasteAlignment()
        {
            // The paste commands differ in the PasteActivity and command name. Some pass the
            // category and two false flags explicitly, while others leave those to the action's
            // own defaults.
            PasteFormatAutomationAction pasteFormatAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Alignment, "PasteAlignment", CommandCategory.COPY_PASTE, false, false);
            pasteFormatAutomationAction.Execute();
        }

        public void RunPasteMargin()
        {
            PasteFormatAutomationAction pasteFormatAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Margin, "PasteMargin", CommandCategory.COPY_PASTE, false, false);
            pasteFormatAutomationAction.Execute();
        }

        public void RunPasteSizeAndPosition()
        {
            PasteFormatAutomationAction pasteSizeAndPositionAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.SizeAndPosition, "PasteSizeOrPosition");
            pasteSizeAndPositionAutomationAction.Execute();
        }

        public void RunPasteTopAndLeft()
        {
            PasteFormatAutomationAction pasteTopAndLeftAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.TopAndLeft, "PasteTopAndLeft");
            pasteTopAndLeftAutomationAction.Execute();
        }

        public void RunPastePositionMidpoint()
        {
            PasteFormatAutomationAction pastePositionMidpointAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.PositionMidpoint, "PastePositionMidpoint");
            pastePositionMidpointAutomationAction.Execute();
        }

        public void RunPasteTop()
        {
            PasteFormatAutomationAction pasteTopAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Top, "PasteTop");
            pasteTopAutomationAction.Execute();
        }

        public void RunPasteVerticalMidpoint()
        {
            PasteFormatAutomationAction pasteVerticalMidpointAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.VerticalMidpoint, "PasteVerticalMidpoint");
            pasteVerticalMidpointAutomationAction.Execute();
        }

        public void RunPasteBottom()
        {
            PasteFormatAutomationAction pasteBottomAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Bottom, "PasteBottom");
            pasteBottomAutomationAction.Execute();
        }

        public void RunPasteLeft()
        {
            PasteFormatAutomationAction pasteLeftAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Left, "PasteLeft");
            pasteLeftAutomationAction.Execute();
        }

        public void RunPasteHorizontalMidpoint()
        {
            PasteFormatAutomationAction pasteHorizontalMidpointAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.HorizontalMidpoint, "PasteHorizontalMidpoint");
            pasteHorizontalMidpointAutomationAction.Execute();
        }

        public void RunPasteRight()
        {
            PasteFormatAutomationAction pasteRightAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Right, "PasteRight");
            pasteRightAutomationAction.Execute();
        }

        public void RunPasteSize()
        {
            PasteFormatAutomationAction pasteSizeAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Size, "PasteSize");
            pasteSizeAutomationAction.Execute();
        }

        public void RunPasteWidth()
        {
            PasteFormatAutomationAction pasteWidthAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Width, "PasteWidth");
            pasteWidthAutomationAction.Execute();
        }

        public void RunPasteFormat()
        {
            // Uses the NativePowerPointFormat activity under the copy-paste category, unlike the
            // position and size pastes around it, which pass no category.
            PasteFormatAutomationAction pasteFormatAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.NativePowerPointFormat, "NativePowerPointPasteFormat", CommandCategory.COPY_PASTE);
            pasteFormatAutomationAction.Execute();
        }

        public void RunPasteColor()
        {
            PasteFormatAutomationAction pasteColorAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.PasteColor, "PasteColor", CommandCategory.COPY_PASTE, false, false);
            pasteColorAutomationAction.Execute();
        }

        public void RunPasteHeight()
        {
            PasteFormatAutomationAction pasteHeightAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.Height, "PasteHeight", CommandCategory.COPY_PASTE);
            pasteHeightAutomationAction.Execute();
        }

        public void RunPasteToSelectedSlides()
        {
            // Uses a separate action type that takes no PasteActivity and works on the selected
            // slides.
            PasteToSelectedSlidesAutomationAction pasteToSelectedSlidesAutomationAction = new PasteToSelectedSlidesAutomationAction(_application, "PasteToSelectedSlides", CommandCategory.COPY_PASTE);
            pasteToSelectedSlidesAutomationAction.Execute();
        }

        public void RunNativeAlignLeft()
        {
            // Runs PowerPoint's built-in align command named by the idMso value. The six align
            // methods differ only in that id and the command name.
            NativeShapeAlignmentAutomationAction nativeAlignShapeLeftAutomationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignLeftSmart, "NativeAlignShapeLeft");
            nativeAlignShapeLeftAutomationAction.Execute();
        }

        public void RunNativeAlignCenter()
        {
            NativeShapeAlignmentAutomationAction nativeAlignShapeCenterAutomationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignCenterHorizontalSmart, "NativeAlignShapeCenter");
            nativeAlignShapeCenterAutomationAction.Execute();
        }

        public void RunNativeAlignRight()
        {
            NativeShapeAlignmentAutomationAction nativeAlignShapeRightAutomationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignRightSmart, "NativeAlignShapeRight");
            nativeAlignShapeRightAutomationAction.Execute();
        }

        public void RunNativeAlignTop()
        {
            NativeShapeAlignmentAutomationAction nativeAlignShapeTopAutomationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignTopSmart, "NativeAlignShapeTop");
            nativeAlignShapeTopAutomationAction.Execute();
        }

        public void RunNativeAlignMiddle()
        {
            NativeShapeAlignmentAutomationAction nativeAlignShapeMiddleAutomationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignMiddleVerticalSmart, "NativeAlignShapeMiddle");
            nativeAlignShapeMiddleAutomationAction.Execute();
        }

        public void RunNativeAlignBottom()
        {
            NativeShapeAlignmentAutomationAction nativeAlignShapeBottomAutomationAction = new NativeShapeAlignmentAutomationAction(_application, PowerPointidMso.NativePowerPointObjectsAlignBottomSmart, "NativeAlignShapeBottom");
            nativeAlignShapeBottomAutomationAction.Execute();
        }

        public void RunMatchWidth()
        {
            // Match commands run as layout commands and then raise SelectedShapesResized, because
            // they change sizes the view is showing; the paste commands above raise nothing.
            PasteFormatAutomationAction pasteWidthAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.MatchWidth, "MatchWidth", CommandCategory.LAYOUT, false, false);
            pasteWidthAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        public void RunMatchHeight()
        {
            PasteFormatAutomationAction pasteHeightAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.MatchHeight, "MatchHeight", CommandCategory.LAYOUT, false, false);
            pasteHeightAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        public void RunMatchSize()
        {
            PasteFormatAutomationAction pasteSizeAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.MatchSize, "MatchSize", CommandCategory.LAYOUT, false, false);
            pasteSizeAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        public void RunIncreaseSize()
        {
            // Increase and decrease share one action type. Passing increaseShapeSize as false
            // selects shrinking, and both report the new sizes afterwards.
            IncreaseDecreaseShapeSizeAutomationAction increaseDecreaseAutomationAction = new IncreaseDecreaseShapeSizeAutomationAction(_application, "IncreaseShapeSize");
            increaseDecreaseAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        public void RunDecreaseSize()
        {
            IncreaseDecreaseShapeSizeAutomationAction increaseDecreaseAutomationAction = new IncreaseDecreaseShapeSizeAutomationAction(_application, "DecreaseShapeSize", increaseShapeSize: false);
            increaseDecreaseAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        /// <summary>
        /// Returns the active slide's theme colors as JSON. When the active view has no slide, an
        /// empty list is serialized instead.
        /// </summary>
        public string GetNativeFontColors()
        {
            List<NativeColor> colors = new List<NativeColor>();
            using (var window = _application.ActiveWindow)
            using (var view = window.View)
            {
                if (view.HasSlide())
                {
                    using (var slide = view.Slide)
                    using (var colorScheme = slide.ThemeColorScheme)
                    {
                        // Theme color scheme entries are indexed from 1 through Count inclusive.
                        for (int i = 1; i <= colorScheme.Count; i++)
                        {
                            using (var themeColor = colorScheme[i])
                            {
                                // Theme RGB values are OLE colors with red in the low byte, so
                                // FromOle splits them into channels; for example 0x0000FF reads as
                                // R=255, G=0, B=0.
                                var color = System.Drawing.ColorTranslator.FromOle(themeColor.RGB);
                                var nativeColor = new NativeColor
                                {
                                    A = color.A,
                                    R = color.R,
                                    G = color.G,
                                    B = color.B
                                };
                                colors.Add(nativeColor);
                            }
                        }
                    }
                }
            }

            return JsonUtilities.ToJson(colors);
        }

        /// <summary>
        /// Builds an OLE color value from ARGB channels. ToOle packs R + G*256 + B*65536 and drops
        /// alpha, so R=255, G=128, B=0 gives 33023 whatever the alpha is. That is why the fill and
        /// border methods pass transparency separately.
        /// </summary>
        private int TransformToOleColor(int alpha, int red, int green, int blue)
        {
            var color = System.Drawing.Color.FromArgb(alpha, red, green, blue);
            return System.Drawing.ColorTranslator.ToOle(color);
        }

        private List<NativeColor> GetNativeColors()
        {
            // Round-trips the theme colors through JSON to get a list, reading the active slide
            // each time it is called.
            return JsonUtilities.ParseJson<List<NativeColor>>(this.GetNativeFontColors());
        }

        private List<NativeColor> LoadAndTransformUserColors(string colorJson)
        {
            // Parses a JSON array of color strings from settings and converts each to channels.
            List<string> userHexColors = JsonUtilities.ParseJson<List<string>>(colorJson);
            return this.ConvertHexToArgb(userHexColors);
        }

        /// <summary>
        /// Builds a palette of user colors first, then theme colors, with an optional fully
        /// transparent entry put in front, then removes repeats. Example: user [red] plus theme
        /// [white, red] with transparency gives [transparent, red, white, red]. If the two reds
        /// compare equal, deduplication leaves [transparent, white, red].
        /// </summary>
        private string MergeAndNormalizeColors(string colorJson, bool addTransparentColor)
        {
            List<NativeColor> userNativeColors = this.LoadAndTransformUserColors(colorJson);
            List<NativeColor> nativeColors = this.GetNativeColors();

            userNativeColors.AddRange(nativeColors);

            if (addTransparentColor)
            {
                // native transparent color is not available in the color palette therefore adding it. 
                var transparent = new NativeColor { A = 0, R = 0, G = 0, B = 0 };
                userNativeColors.Insert(0, transparent);
            }

            RemoveDuplicateColors(userNativeColors);
            return JsonUtilities.ToJson(userNativeColors);
        }

        /// <summary>
        /// The font palette gets no transparent entry; the fill and border palettes do, since
        /// ApplyFillColor and ApplyBorderColor treat alpha 0 as transparent.
        /// </summary>
        public string GetCorporateFontColors()
        {
            string colorJson = CoreSettings.Instance.CorporateFontColors;
            bool addTransparentColor = false;
            return this.MergeAndNormalizeColors(colorJson, addTransparentColor);
        }

        public string GetCorporateFillColors()
        {
            string colorJson = CoreSettings.Instance.CorporateFillColors;
            bool addTransparentColor = true;
            return this.MergeAndNormalizeColors(colorJson, addTransparentColor);
        }

        public string GetCorporateBorderColors()
        {
            // Border colors come from the CorporateLineColors setting.
            string colorJson = CoreSettings.Instance.CorporateLineColors;
            bool addTransparentColor = true;
            return this.MergeAndNormalizeColors(colorJson, addTransparentColor);
        }

        /// <summary>
        /// Removes repeats in place, by whatever equality NativeColor defines. Every occurrence
        /// after the first is recorded, then List.Remove deletes the first element equal to each
        /// record. One copy survives, but it is the later one: [A, B, A] records [A], removes index
        /// 0 and leaves [B, A]. Three equal entries record two, remove two and keep the last.
        /// </summary>
        private void RemoveDuplicateColors(List<NativeColor> colors)
        {
            var hashset = new HashSet<NativeColor>();
            var duplicateColors = new List<NativeColor>();

            foreach (var color in colors)
            {
                if (hashset.Contains(color))
                {
                    duplicateColors.Add(color);
                }
                else
                {
                    hashset.Add(color);
                }
            }

            foreach (var duplicateColor in duplicateColors)
            {
                colors.Remove(duplicateColor);
            }
        }

        /// <summary>
        /// Uses WPF's ColorConverter, which reads forms such as #RRGGBB (alpha 255) and #AARRGGBB,
        /// so "#80FF0000" gives A=128, R=255, G=0, B=0. A string it cannot read throws, so one bad
        /// entry in settings fails the whole palette.
        /// </summary>
        private List<NativeColor> ConvertHexToArgb(List<string> colors)
        {
            List<NativeColor> nativeColors = new List<NativeColor>();
            foreach (var color in colors)
            {
                var transformedColor = (Color)System.Windows.Media.ColorConverter.ConvertFromString(color);
                NativeColor nativeColor = new NativeColor
                {
                    A = transformedColor.A,
                    R = transformedColor.R,
                    G = transformedColor.G,
                    B = transformedColor.B
                };
                nativeColors.Add(nativeColor);
            }

            return nativeColors;
        }

        public void ApplyFontColor(int alpha, int red, int green, int blue, bool isEmpower)
        {
            // isEmpower only switches the command name and category between content library and
            // formatting; the color is the same either way. Alpha does not survive the OLE
            // conversion, and font color has no transparency flag.
            var oleColor = this.TransformToOleColor(alpha, red, green, blue);
            if (isEmpower)
            {
                FontColorAutomationAction fontColorAutomationAction = new FontColorAutomationAction(_application, oleColor, "EmpowerSetFont", CommandCategory.CONTENT_LIBRARY);
                fontColorAutomationAction.Execute();
            }
            else
            {
                FontColorAutomationAction fontColorAutomationAction = new FontColorAutomationAction(_application, oleColor, "FontColor", CommandCategory.FORMATTING);
                fontColorAutomationAction.Execute();
            }
        }

        public void ApplyFillColor(int alpha, int red, int green, int blue, bool isEmpower)
        {
            var oleColor = this.TransformToOleColor(alpha, red, green, blue);
            // Transparency comes only from alpha being exactly 0. A partial alpha such as 128 is
            // applied as an opaque color, because the OLE value carries no alpha.
            bool isTransparent = alpha == 0;
            if (isEmpower)
            {
                FillColorAutomationAction fillColorAutomationAction = new FillColorAutomationAction(_application, oleColor, isTransparent, "EmpowerSetFillColor", CommandCategory.CONTENT_LIBRARY);
                fillColorAutomationAction.Execute();
            }
            else
            {
                FillColorAutomationAction fillColorAutomationAction = new FillColorAutomationAction(_application, oleColor, isTransparent, "FillColor", CommandCategory.FORMATTING);
                fillColorAutomationAction.Execute();
            }
        }

        public void ApplyBorderColor(int alpha, int red, int green, int blue, bool isEmpower)
        {
            var oleColor = this.TransformToOleColor(alpha, red, green, blue);
            // Same rule as fill: only alpha 0 marks the border transparent, and isEmpower selects
            // the command name and category.
            bool isTransparent = alpha == 0;
            if (isEmpower)
            {
                BorderColorAutomationAction borderColorAutomationAction = new BorderColorAutomationAction(_application, oleColor, isTransparent, "EmpowerSetLineColor", CommandCategory.CONTENT_LIBRARY);
                borderColorAutomationAction.Execute();
            }
            else
            {
                BorderColorAutomationAction borderColorAutomationAction = new BorderColorAutomationAction(_application, oleColor, isTransparent, "BorderColor", CommandCategory.FORMATTING);
                borderColorAutomationAction.Execute();
            }
        }

        public void RunNativeVerticalDistribute()
        {
            // Vertical and horizontal distribution each run their own action type against the
            // application with no further arguments.
            ShapeVerticalDistributeAutomationAction shapeVerticalDistributeAutomationAction = new ShapeVerticalDistributeAutomationAction(_application);
            shapeVerticalDistributeAutomationAction.Execute();
        }

        public void RunNativeHorizontalDistribute()
        {
            ShapeHorizontalDistributeAutomationAction shapeHorizontalDistributeAutomationAction = new ShapeHorizontalDistributeAutomationAction(_application);
            shapeHorizontalDistributeAutomationAction.Execute();
        }

        public int GetCopiedShapeCount()
        {
            // Reports the count held by the shared CopyShapeManager instance.
            return CopyShapeManager.Instance.Count;
        }

        #region Size Position
        public string GetSizeAndPositionOfSelectedShape()
        {
            // Reads the current selection's size and position through the manager and returns it
            // as JSON.
            SizeAndPositionInfo sizeAndPosition = sizeAndPositionManager.GetSizeAndPositionOfSelection(_application);
            return JsonUtilities.ToJson(sizeAndPosition);
        }

        public string GetStoredSizeAndPositionObjects()
        {
            // Stored entries live in settings as a JSON object keyed by string. Only the values
            // are returned, as a JSON array, so callers get the entries without their keys.
            Dictionary<string, SizeAndPositionInfo> allSizeAndPosition = JsonUtilities.ParseJson<Dictionary<string, SizeAndPositionInfo>>(CoreSettings.Instance.SizeAndPositionConfigurationSettings);
            return JsonUtilities.ToJson(allSizeAndPosition.Values);
        }

        /// <summary>
        /// A body that parses to null is ignored with no event or message. Otherwise the entry is
        /// saved and listeners are told to reload.
        /// </summary>
        public void SaveSizeAndPositionOfSelectedShape(string updatedSizeAndPositionSettingsJson)
        {
            var updatedSizeAndPositionSettings = JsonUtilities.ParseJson<SizeAndPositionInfo>(updatedSizeAndPositionSettingsJson);
            if (updatedSizeAndPositionSettings != null)
            {
                sizeAndPositionManager.SaveNewSizeAndPosition(updatedSizeAndPositionSettings);
                RaiseStoredShapeCollectionChanged();
            }
        }

        /// <summary>
        /// The apply options are read fresh from settings on every call, and the Guid argument is
        /// passed through as the entry identifier. A presentation marked as final is left
        /// untouched, and a warning toast is shown instead.
        /// </summary>
        public void ApplySizeAndPosition(string Guid)
        {
            ApplySizeAndPositionSettings applySizeAndPositionSettings = JsonUtilities.ParseJson<ApplySizeAndPositionSettings>(CoreSettings.Instance.ApplySizeAndPositionSettings);
            if (!this._application.ActivePresentation.Final)
            {
                sizeAndPositionManager.ApplySizeAndPositionToSelectedShape(this._application, Guid, applySizeAndPositionSettings);
            }
            else
            {
                var information = ToastNotificationManager.Instance;
                information.Show(ResourceStrings.PPT_Marked_As_Final_WarningText, ToastNotificationType.Warning);
                return;
            }
        }

        /// <summary>
        /// Unlike saving, a body that fails to parse is reported with a warning toast. On success a
        /// toast confirms the update and listeners are told to reload.
        /// </summary>
        public void UpdateSizeAndPositionInfoInSettings(string updatedSizeAndPositionSettingsJson)
        {
            var updatedSizeAndPositionSettings = JsonUtilities.ParseJson<SizeAndPositionInfo>(updatedSizeAndPositionSettingsJson);
            if (updatedSizeAndPositionSettings != null)
            {
                sizeAndPositionManager.UpdateSizeAndPosition(updatedSizeAndPositionSettings);
                var information = ToastNotificationManager.Instance;
                information.Show(ResourceStrings.PresentationToolsStoredShapeUpdated, ToastNotificationType.Success);
                RaiseStoredShapeCollectionChanged();
            }
            else
            {
                var information = ToastNotificationManager.Instance;
                information.Show(ResourceStrings.PresentationToolsStoredShapeUpdateFailed, ToastNotificationType.Warning);
            }
        }

        public void DeleteSavedShape(string deleteSizeAndPositionSettingsJson)
        {
            // A body that parses to null is ignored silently; otherwise the entry is removed, a
            // toast confirms it and listeners reload.
            var deleteSizeAndPositionSettings = JsonUtilities.ParseJson<SizeAndPositionInfo>(deleteSizeAndPositionSettingsJson);
            if (deleteSizeAndPositionSettings != null)
            {
                sizeAndPositionManager.RemoveSizeAndPosition(deleteSizeAndPositionSettings);
                var information = ToastNotificationManager.Instance;
                information.Show(ResourceStrings.PresentationToolsStoredShapeDeleted, ToastNotificationType.Information);
                RaiseStoredShapeCollectionChanged();
            }
        }

        /// <summary>
        /// Checks if the stored shape has duplicate name
        /// </summary>
        /// <param name="shapeJson">Json of SizeAndPositionInfo </param>
        public bool DoesShapeHaveDuplicateName(string shapeJson)
        {
            // The parsed entry is handed over even when parsing yields null; the manager decides
            // what counts as a duplicate name.
            var sizeAndPositionInfo = JsonUtilities.ParseJson<SizeAndPositionInfo>(shapeJson);
            return sizeAndPositionManager.HasDuplicateName(sizeAndPositionInfo);
        }

        #endregion

        public void RunVerticalAlignmentStep(int cycleIndex)
        {
            // Runs one step of the vertical distribution cycle. The dictionary indexer throws
            // KeyNotFoundException when the cycle is missing from the settings, and the index is
            // passed to the action as given.
            QuickKeySettings testSettings = PowerpointCycleManager.Instance.CycleSettings;
            ShapeFormatCycleStepAutomationAction formatCycleStepAutomationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "VerticalDistributionCycle", CommandCategory.LAYOUT, testSettings.FormatCycles["VerticalDistributionCycle"], cycleIndex, false);
            formatCycleStepAutomationAction.Execute();
        }

        public void RunHorizontalAlignmentStep(int cycleIndex)
        {
            // Horizontal counterpart of RunVerticalAlignmentStep, with the same
            // KeyNotFoundException on a missing cycle.
            QuickKeySettings testSettings = PowerpointCycleManager.Instance.CycleSettings;
            ShapeFormatCycleStepAutomationAction formatCycleStepAutomationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "HorizontalDistributionCycle", CommandCategory.LAYOUT, testSettings.FormatCycles["HorizontalDistributionCycle"], cycleIndex, false);
            formatCycleStepAutomationAction.Execute();
        }

        #region Height Width
        public string SetHeight(string heightJson)
        {
            // An empty string skips all work and returns an empty string. An empty string is also
            // returned when no sizing info is available after the change.
            string jsonString = "";
            if (heightJson != "")
            {
                var height = JsonUtilities.ParseJson<float>(heightJson);
                _sizingManager.ApplyHeight(_application, height);
                // Updating after applying makes the returned JSON reflect the new height; reading
                // before the update would return the old values.
                _sizingManager.UpdateSelectionInfo(_application);
                SizingInfo sizingInfo = _sizingManager.GetSizingInfo();
                if (sizingInfo != null)
                {
                    jsonString = JsonUtilities.ToJson(sizingInfo);
                }
            }

            return jsonString;
        }

        public string SetWidth(string widthJson)
        {
            // Same flow as SetHeight: an empty input returns an empty string, and the selection is
            // re-read after applying so the reply shows the new width.
            string jsonString = "";
            if (widthJson != "")
            {
                var width = JsonUtilities.ParseJson<float>(widthJson);
                _sizingManager.ApplyWidth(_application, width);

                _sizingManager.UpdateSelectionInfo(_application);
                SizingInfo sizingInfo = _sizingManager.GetSizingInfo();
                if (sizingInfo != null)
                {
                    jsonString = JsonUtilities.ToJson(sizingInfo);
                }
            }

            return jsonString;
        }

        public void SetLockAspectRatio(string lockAspect)
        {
            // Empty input is ignored. The argument is itself JSON and is parsed to a string before
            // the manager sees it; the cached selection info is then refreshed, and no event is
            // raised.
            if (lockAspect != "")
            {
                _sizingManager.ApplyLockAspectRatio(_application, JsonUtilities.ParseJson<string>(lockAspect));
                _sizingManager.UpdateSelectionInfo(_application);
            }
        }

        public void ResetAspectRatio()
        {
            // Resets through the manager, then re-reads the selection so subscribers see the
            // resulting sizes.
            _sizingManager.ResetAspectRatio(_application);
            this.RaiseSelectedShapeResized();
        }
        public void GetInitialHeightWidthAndLockAspectRatio()
        {
            // Refreshes the selection info and pushes it to the view under the same handler name
            // the selection-change handler uses. The view thus gets its initial state without
            // waiting for a selection change; nothing is sent when there is no sizing info.
            string nameOfHandler = "shapeSelectionChangeEventHandler";
            _sizingManager.UpdateSelectionInfo(_application);
            SizingInfo sizingInfo = _sizingManager.GetSizingInfo();

            if (sizingInfo != null)
            {
                _bridge.InvokeViewAction(UiActionConstants.LaunchPresentationTools, nameOfHandler, JsonUtilities.ToJson(sizingInfo));
            }
        }

        public string GetInitialHeightWidthAndLockAspectRatioWpf()
        {
            // Returns the same refreshed info to the caller directly instead of through the
            // bridge.
            _sizingManager.UpdateSelectionInfo(_application);
            return JsonUtilities.ToJson(_sizingManager.GetSizingInfo());
        }
        #endregion

        #region Apply Size & Position

        public string GetApplySettings()
        {
            // Parses and reserializes the stored apply options, so the caller receives them in the
            // shape of ApplySizeAndPositionSettings rather than as the raw stored text.
            return JsonUtilities.ToJson(JsonUtilities.ParseJson<ApplySizeAndPositionSettings>(CoreSettings.Instance.ApplySizeAndPositionSettings));
        }

        public void SetApplySettings(string json)
        {
            // Stores the serialized parsed object, not the incoming text, so what is kept is the
            // form ApplySizeAndPositionSettings serializes to.
            var applyInfo = JsonUtilities.ParseJson<ApplySizeAndPositionSettings>(json);
            CoreSettings.Instance.ApplySizeAndPositionSettings = JsonUtilities.ToJson(applyInfo);
        }
        #endregion

        public void RunSwapPositions()
        {
            SwapPositionsAutomationAction swapPositionsAutomationAction = new SwapPositionsAutomationAction(_application, false, false);
            swapPositionsAutomationAction.Execute();
        }

        public void RunNativeOrder(string commandId)
        {
            // Compares the incoming id text with the text form of four command ids and runs the
            // matching built-in ordering command, passing the export command name alongside. Any
            // other id does nothing.
            if (commandId == PowerPointCommandIds.NativePowerPointBringObjectToFront.ToString())
            {
                var exportCommandId = "ObjectBringToFront";
                NativePowerPointFunctionalityAutomationAction bringObjectToFrontAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, exportCommandId, "NativePowerPointBringObjectToFront", CommandCategory.LAYOUT, false, true);
                bringObjectToFrontAction.Execute();
            }
            else if (commandId == PowerPointCommandIds.NativePowerPointBringObjectForward.ToString())
            {
                var exportCommandId = "ObjectBringForward";
                NativePowerPointFunctionalityAutomationAction bringObjectForwardAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, exportCommandId, "NativePowerPointBringObjectForward", CommandCategory.LAYOUT, false, true);
                bringObjectForwardAction.Execute();
            }
            else if (commandId == PowerPointCommandIds.NativePowerPointSendObjectBackward.ToString())
            {
                var exportCommandId = "ObjectSendBackward";
                NativePowerPointFunctionalityAutomationAction sendObjectBackwardAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, exportCommandId, "NativePowerPointSendObjectBackward", CommandCategory.LAYOUT, false, true);
                sendObjectBackwardAction.Execute();
            }
            else if (commandId == PowerPointCommandIds.NativePowerPointSendObjectToBack.ToString())
            {
                var exportCommandId = "ObjectSendToBack";
                NativePowerPointFunctionalityAutomationAction sendObjectToBackAction = new NativePowerPointFunctionalityAutomationAction(_application, false, false, exportCommandId, "NativePowerPointSendObjectToBack", CommandCategory.LAYOUT, false, true);
                sendObjectToBackAction.Execute();
            }
        }

        private void RunNativeOrder(int commandId)
        {
            // Turns a numeric id into text so the string overload's comparisons apply;
            // BringToFront and its three siblings come in through here.
            var stringCommandId = commandId.ToString();
            this.RunNativeOrder(stringCommandId);
        }

        public void RunCustomPaste()
        {
            PasteFormatAutomationAction pasteColorAutomationAction = new PasteFormatAutomationAction(_application, PasteActivity.CustomPaste, "CustomPaste", CommandCategory.COPY_PASTE);
            pasteColorAutomationAction.Execute();
        }
        public string GetCustomPasteSettings()
        {
            // Returns the stored text as is, unlike GetApplySettings, which parses and
            // reserializes.
            return CoreSettings.Instance.CustomPasteSettings;
        }

        public void SetCustomPasteSettings(string property)
        {
            // Parses into CustomPasteSettings and stores the reserialized form.
            var updatedSettings = JsonUtilities.ParseJson<CustomPasteSettings>(property);
            CoreSettings.Instance.CustomPasteSettings = JsonUtilities.ToJson(updatedSettings);
        }

        public void OpenSetScale()
        {
            // Opens the set-scale action, then reports sizes, since the action may have resized
            // the selection.
            LaunchSetScaleAutomationAction launchSetScale = new LaunchSetScaleAutomationAction(_application);
            launchSetScale.Execute();
            this.RaiseSelectedShapeResized();
        }

        public string RunSetScale(string json)
        {
            // Applies the parsed scale through the action, then returns the shared
            // SetScaleSettings state as it stands afterwards. The state is serialized before the
            // resize event is raised.
            ScaleInfo scaleInfo = JsonUtilities.ParseJson<ScaleInfo>(json);
            SetScaleAutomationAction setScaleAutomationAction = new SetScaleAutomationAction(_automationContext.PowerPointApplication, scaleInfo, "LaunchSetScale");
            setScaleAutomationAction.Execute();

            string jsonString = JsonUtilities.ToJson(SetScaleSettings.GetInstance);
            this.RaiseSelectedShapeResized();
            return jsonString;
        }

        public string SetScaleHeight(string json)
        {
            // The sizing info is captured before RaiseSelectedShapeResized, which re-reads the
            // live selection into the manager when anyone is subscribed. The returned JSON
            // therefore reflects this scaling call, not that later read.
            SizingInfo scalingInfo = JsonUtilities.ParseJson<SizingInfo>(json);
            _sizingManager.SetScaleHeight(scalingInfo);
            SizingInfo sizingInfo = _sizingManager.GetSizingInfo();
            this.RaiseSelectedShapeResized();

            return JsonUtilities.ToJson(sizingInfo);
        }

        public string SetScaleWidth(string json)
        {
            // Width counterpart of SetScaleHeight, with the same capture-before-raise order.
            SizingInfo scalingInfo = JsonUtilities.ParseJson<SizingInfo>(json);
            _sizingManager.SetScaleWidth(scalingInfo);
            SizingInfo sizingInfo = _sizingManager.GetSizingInfo();
            this.RaiseSelectedShapeResized();

            return JsonUtilities.ToJson(sizingInfo);
        }

        public string GetDefaultScaleInfoWpf()
        {
            // Refreshes and returns the sizing info and also raises SelectedShapesResized, so
            // subscribers get the same numbers.
            _sizingManager.UpdateSelectionInfo(_application);
            string jsonString = JsonUtilities.ToJson(_sizingManager.GetSizingInfo());
            this.RaiseSelectedShapeResized();
            return jsonString;
        }

        public string GetDefaultScaleInfo()
        {
            // Counts selected shapes and how many have a locked aspect ratio, then picks TRUE when
            // the counts are equal, INDETERMINANT when some but not all are locked, else FALSE.
            // For 3 shapes with 2 locked the result is INDETERMINANT. With no shape range both
            // counts stay 0, so the result is TRUE.
            int aspectRatioCount = 0;
            int selectionShapeCount = 0;
            using (var selection = this.GetCurrentSelection(_automationContext.PowerPointApplication))
            {
                if (selection != null && selection.HasShapeRange())
                {
                    using (var shoperange = selection.ShapeRange)
                    {
                        selectionShapeCount = shoperange.Count;
                        // The shape range is indexed from 0 up to Count - 1 here.
                        for (int i = 0; i < shoperange.Count; i++)
                        {
                            using (var shape = shoperange[i])
                            {
                                if (shape.LockAspectRatio == EnumsWrapper.MsoTriState.msoTrue)
                                {
                                    aspectRatioCount++;
                                }
                            }
                        }
                    }
                }

                if (selectionShapeCount == aspectRatioCount)
                {
                    SetScaleSettings.GetInstance.MaintainAspectRatio = TRUE;
                }
                else if (aspectRatioCount > 0)
                {
                    SetScaleSettings.GetInstance.MaintainAspectRatio = INDETERMINANT;
                }
                else
                {
                    SetScaleSettings.GetInstance.MaintainAspectRatio = FALSE;
                }

                // setting dummy values to 100 as intially when hieght or weight is not set and if user tries to select any of the lock aspect ratio
                // false values( which replaces the true values) are applied to the shapes
                SetScaleSettings.GetInstance.ScaledHeightPercentage = SetScaleSettings.GetInstance.ScaledHeightPercentage == 0 ? 100 : SetScaleSettings.GetInstance.ScaledHeightPercentage;
                SetScaleSettings.GetInstance.ScaledWidthPercentage = SetScaleSettings.GetInstance.ScaledWidthPercentage == 0 ? 100 : SetScaleSettings.GetInstance.ScaledWidthPercentage;

            }

            // Returns the whole shared SetScaleSettings object, so any nonzero percentages left
            // from earlier calls are kept.
            return JsonUtilities.ToJson(SetScaleSettings.GetInstance);
        }

        private void SendSelectedShapesCount(SelectionWrapper selectionWrapper)
        {
            // Sends the selected shape count to the view as JSON, 0 when the selection is null or
            // has no shape range.
            string countSelectedShapes = "";
            int selectionShapeCount = 0;
            if (selectionWrapper != null && selectionWrapper.HasShapeRange())
            {
                using (var shoperange = selectionWrapper.ShapeRange)
                {
                    selectionShapeCount = shoperange.Count;
                }
            }

            countSelectedShapes = JsonUtilities.ToJson(selectionShapeCount);
            _bridge.InvokeViewAction(UiActionConstants.LaunchPresentationTools, "setScaleShapeSelectionChanged", countSelectedShapes);
        }

        public string GetSlideDimensions()
        {
            // Fills a fresh SizeAndPositionInfo with the slide's dimensions and returns it as
            // JSON.
            SizeAndPositionInfo sizeAndPosition = new SizeAndPositionInfo();
            sizeAndPositionManager.CaptureSlideDimensions(_application, sizeAndPosition);
            return JsonUtilities.ToJson(sizeAndPosition);
        }

        public string FindQuickKeyCycleFormatChangeValue(string cycleName, int cycleStepIndex, string propertyName)
        {
            // Looks up a named cycle, checks the step index and returns, as JSON, the Value of the
            // first FormatChange in that step whose Property matches. A missing cycle, an
            // out-of-range index or no matching property all give the JSON form of null. For
            // example, the horizontal narrow padding getter asks for step 4, so a cycle with only
            // four steps (0 to 3) fails the bounds check.
            string value = null;
            QuickKeySettings testSettings = PowerpointCycleManager.Instance.CycleSettings;
            FormatCycle cycle = null;
            if (testSettings.FormatCycles.TryGetValue(cycleName, out cycle) && IsCycleStepIndexWithinBounds(cycle, cycleStepIndex))
            {
                List<FormatChange> formatChanges = GetFormatChanges(cycle, cycleStepIndex);
                value = GetPropertyValue(formatChanges, propertyName);
            }

            return JsonUtilities.ToJson(value);
        }

        private bool IsCycleStepIndexWithinBounds(FormatCycle cycle, int cycleStepIndex)
        {
            // Valid indexes run from 0 through Count - 1: with 7 steps, index 6 passes and 7
            // fails.
            return cycle.FormatCycleSteps.Count > cycleStepIndex && cycleStepIndex >= 0;
        }

        private List<FormatChange> GetFormatChanges(FormatCycle cycle, int cycleStepIndex)
        {
            // The change list is the FormatChanges property nested inside the step's own
            // FormatChanges object.
            return cycle.FormatCycleSteps[cycleStepIndex].FormatChanges.FormatChanges;
        }

        private string GetPropertyValue(List<FormatChange> formatChanges, string propertyName)
        {
            FormatChange formatChange = FindFormatChangeWithMatchingProperty(formatChanges, propertyName);
            return formatChange?.Value;
        }

        private FormatChange FindFormatChangeWithMatchingProperty(List<FormatChange> formatChanges, string propertyName)
        {
            // Uses an exact, case-sensitive comparison; the first match wins and later entries
            // with the same property are ignored.
            FormatChange returnFormatChange = null;
            foreach (var formatChange in formatChanges)
            {
                if (formatChange.Property == propertyName)
                {
                    returnFormatChange = formatChange;
                    break;
                }
            }

            return returnFormatChange;
        }

        #region Alignment and Distribution

        public void BringToFront()
        {
            // The four ordering methods route through the int overload of RunNativeOrder.
            this.RunNativeOrder(PowerPointCommandIds.NativePowerPointBringObjectToFront);
        }

        public void BringForward()
        {
            this.RunNativeOrder(PowerPointCommandIds.NativePowerPointBringObjectForward);
        }

        public void SendBackward()
        {
            this.RunNativeOrder(PowerPointCommandIds.NativePowerPointSendObjectBackward);
        }

        public void SendToBack()
        {
            this.RunNativeOrder(PowerPointCommandIds.NativePowerPointSendObjectToBack);
        }

        public void HorizontalEdgeToEdge()
        {
            // Each distribution method runs a fixed step of its cycle, chosen by the index
            // constants at the top of the class.
            RunHorizontalAlignmentStep(_horizontalEdgeToEdgeCycleIndex);
        }

        public void HorizontalNarrowPadding()
        {
            RunHorizontalAlignmentStep(_horizontalNarrowPaddingCycleIndex);
        }

        public void HorizontalStandardPadding()
        {
            RunHorizontalAlignmentStep(_horizontalStandardPaddingCycleIndex);
        }

        public void HorizontalWidePadding()
        {
            RunHorizontalAlignmentStep(_horizontalWidePaddingCycleIndex);
        }

        public void HorizontalDistributeToWorkingArea()
        {
            RunHorizontalAlignmentStep(_horizontalWorkingAreaCycleIndex);
        }

        public void HorizontalDistributeToSlide()
        {
            RunHorizontalAlignmentStep(_horizontalSlideCycleIndex);
        }

        public void VerticalEdgeToEdge()
        {
            RunVerticalAlignmentStep(_verticalEdgeToEdgeCycleIndex);
        }

        public void VerticalNarrowPadding()
        {
            RunVerticalAlignmentStep(_verticalNarrowPaddingCycleIndex);
        }

        public void VerticalStandardPadding()
        {
            RunVerticalAlignmentStep(_verticalStandardPaddingCycleIndex);
        }

        public void VerticalWidePadding()
        {
            RunVerticalAlignmentStep(_verticalWidePaddingCycleIndex);
        }

        public void VerticalDistributeToWorkingArea()
        {
            RunVerticalAlignmentStep(_verticalDistributeToWorkingAreaCycleIndex);
        }

        public void VerticalDistributeToSlide()
        {
            RunVerticalAlignmentStep(_verticalDistributeToSlideCycleIndex);
        }

        public string GetHorizontalNarrowPaddingSetting()
        {
            // Each padding getter reads the Padding value stored in the same step that the
            // matching distribution method runs.
            return FindQuickKeyCycleFormatChangeValue(_horizontalDistributionCycleName, _horizontalNarrowPaddingCycleIndex, _cyclePaddingSettingName);
        }

        public string GetHorizontalStandardPaddingSetting()
        {
            return FindQuickKeyCycleFormatChangeValue(_horizontalDistributionCycleName, _horizontalStandardPaddingCycleIndex, _cyclePaddingSettingName);
        }

        public string GetHorizontalWidePaddingSetting()
        {
            return FindQuickKeyCycleFormatChangeValue(_horizontalDistributionCycleName, _horizontalWidePaddingCycleIndex, _cyclePaddingSettingName);
        }

        public string GetVerticalNarrowPaddingSetting()
        {
            return FindQuickKeyCycleFormatChangeValue(_verticalDistributionCycleName, _verticalNarrowPaddingCycleIndex, _cyclePaddingSettingName);
        }

        public string GetVerticalStandardPaddingSetting()
        {
            return FindQuickKeyCycleFormatChangeValue(_verticalDistributionCycleName, _verticalStandardPaddingCycleIndex, _cyclePaddingSettingName);
        }

        public string GetVerticalWidePaddingSetting()
        {
            return FindQuickKeyCycleFormatChangeValue(_verticalDistributionCycleName, _verticalWidePaddingCycleIndex, _cyclePaddingSettingName);
        }

        #endregion

        #region Text Formatting
        public void SetTextFormatLeftMargin(double margin)
        {
            // The four margin setters differ only in which side is passed to the manager.
            _textFormattingManager.SetMargin(margin, PptTextMargin.Left);
        }

        public void SetTextFormatRightMargin(double margin)
        {
            _textFormattingManager.SetMargin(margin, PptTextMargin.Right);
        }

        public void SetTextFormatTopMargin(double margin)
        {
            _textFormattingManager.SetMargin(margin, PptTextMargin.Top);
        }

        public void SetTextFormatBottomMargin(double margin)
        {
            _textFormattingManager.SetMargin(margin, PptTextMargin.Bottom);
        }

        public string GetShapeTextFormattingInfo()
        {
            // Both getters serialize what the text formatting manager reports.
            return JsonUtilities.ToJson(_textFormattingManager.GetShapeTextFormattingInfo());
        }

        public string GetShapeMarginInfo()
        {
            return JsonUtilities.ToJson(_textFormattingManager.GetTextFormattingMarginInfo());
        }

        public void SetTextFormatOverFlow(PptTextOverflowOptions selectedTextOverflowOption)
        {
            // Overflow, alignment and wrapping are passed straight to the manager.
            _textFormattingManager.SetTextOverflowOption(selectedTextOverflowOption);
        }

        public void SetTextFormatAlignment(PptTextAlignmentOptions selectedAlignmentOption)
        {
            _textFormattingManager.SetAlignment(selectedAlignmentOption);
        }

        public void SetTextFormatWrapText(bool wrapText)
        {
            _textFormattingManager.SetWrapText(wrapText);
        }

        #endregion

        public void RunHorizontalResizeAndDistribute()
        {
            // Runs step 0 of the HorizontalResizeAndDistribute cycle, then reports the new sizes;
            // a missing cycle throws KeyNotFoundException.
            QuickKeySettings testSettings = PowerpointCycleManager.Instance.CycleSettings;
            int cycleIndex = 0;
            ShapeFormatCycleStepAutomationAction formatCycleStepAutomationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "HorizontalResizeAndDistribute", CommandCategory.LAYOUT, testSettings.FormatCycles["HorizontalResizeAndDistribute"], cycleIndex, false);
            formatCycleStepAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        public void RunVerticalResizeAndDistribute()
        {
            // Vertical counterpart: step 0 of VerticalResizeAndDistribute, followed by a resize
            // report.
            QuickKeySettings testSettings = PowerpointCycleManager.Instance.CycleSettings;
            int cycleIndex = 0;
            ShapeFormatCycleStepAutomationAction formatCycleStepAutomationAction = new ShapeFormatCycleStepAutomationAction(_automationContext, "VerticalResizeAndDistribute", CommandCategory.LAYOUT, testSettings.FormatCycles["VerticalResizeAndDistribute"], cycleIndex, false);
            formatCycleStepAutomationAction.Execute();
            this.RaiseSelectedShapeResized();
        }

        public void Dispose()
        {
            // Disposes the bridge once and sets the field to null, so a second call skips it. It
            // also detaches both handlers from the application, which is not disposed here.
            if (_bridge != null)
            {
                _bridge.Dispose();
                _bridge = null;
            }

            _application.WindowSelectionChangeEvent -= this.OnShapeSelectionChangeEvent;
            _application.SlideSelectionChangeEvent -= Application_SlideSelectionChangeEvent;
        }

        /// <summary>
        /// This function gets the JSON string of all formats
        /// [FONT_COLORS, FILL_COLORS, LINE_COLORS]
        /// </summary>
        /// <returns>JSON string representing a JSON Array[3] of JSON arrays.</returns>
        public string GetEmpowerColors()
        {
            // if bridge is unavailable return empty string.
            if (_automationContext.Bridge == null || !_automationContext.Bridge.IsEnabled || !_automationContext.Bridge.IsInitialized())
                return string.Empty;

            // The bridge returns allowed formats as JSON text, which Newtonsoft deserializes into
            // the allowed-formats model.
            var allowedFormatsStr = _automationContext.Bridge.GetAllowedFormats();
            var allowedFormats = JsonConvert.DeserializeObject<EmpowerAllowedFormats>(allowedFormatsStr);

            // The order is font, fill, line, matching GetCustomColors, so the caller reads each
            // palette by position.
            return JsonUtilities.ToJson(new List<List<NativeColor>>
            {
                this.EmpowerColorToNativeColor(allowedFormats.FontColors),
                this.EmpowerColorToNativeColor(allowedFormats.FillColors),
                this.EmpowerColorToNativeColor(allowedFormats.LineColors),
            });
        }

        /// <summary>
        /// This function gets the JSON string of all formats
        /// [FONT_COLORS, FILL_COLORS, LINE_COLORS]
        /// </summary>
        /// <returns>JSON string representing the JSON array of JSON arrays.</returns>
        public string GetCustomColors()
        {
            // Each corporate palette is serialized by its getter and deserialized here so the
            // three can be nested in one array. The theme colors are read from the active slide
            // three times in the process.
            return JsonUtilities.ToJson(new List<List<NativeColor>> {
                    JsonConvert.DeserializeObject<List<NativeColor>>(this.GetCorporateFontColors()),
                    JsonConvert.DeserializeObject<List<NativeColor>>(this.GetCorporateFillColors()),
                    JsonConvert.DeserializeObject<List<NativeColor>>(this.GetCorporateBorderColors())
                });
        }

        private NativeColor EmpowerColorToNativeColor(EmpowerColor color)
        {
            // Copies the four channels across one by one.
            return new NativeColor { R = color.Red, G = color.Green, B = color.Blue, A = color.Alpha };
        }
        private List<NativeColor> EmpowerColorToNativeColor(IList<EmpowerColor> colors)
        {
            // Keeps the order of the incoming list.
            return colors.Select(color => EmpowerColorToNativeColor(color)).ToList();
        }
    }
}
