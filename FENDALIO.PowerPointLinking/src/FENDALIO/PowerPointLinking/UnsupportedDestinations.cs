/*
 * Defines two link destinations for links that cannot be processed: one tied to a single shape and
 * one tied to a whole slide. Both report a fixed InvalidLinkValidator result and show a message
 * instead of going to the source. Both keep their link data only in tags on their shape or slide.
 * UpdateLinkInfo writes LinkInfo as text under LinkInfo.TagName and clears the cached validator.
 * UpgradeLinkInfo removes the "MELMEFENLink" tag before rewriting, and the slide version first
 * upgrades each of its shapes that carry that tag. DisposeImpl releases the held wrappers before
 * calling the base.
 */
using MITEZA.PowerPointAutomation;
using FENDALIO.PowerPointWrappers;
using FENDALIO.UsageTracking;
using FENDALIO.Utilities;
using MITEZA.Localization;
using System;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Notification;
using FENDALIO.PowerPoint.Linking;
using FENDALIO.Linking;

namespace FENDALIO.PowerPointLinking
{
    public class UnsupportedShapeLinkDestination : UnsupportedLinkDestination
    {

        protected ShapeWrapper _shape;
        protected SlideWrapper _parentSlide;

        public UnsupportedShapeLinkDestination(LinkInfo li, ShapeWrapper sh) 
            : base(li)  
        {
            this._shape = sh;
            // The parent slide is taken from the shape, so both wrappers are held and released
            // together in DisposeImpl.
            this._parentSlide = sh.ParentSlide;
        }

        public UnsupportedShapeLinkDestination(LinkInfo li, SlideWrapper slide)
            : base(li)
        {
           
            // Leaves _shape null; DisplayName then falls back to the slide location.
            this._parentSlide = slide;
        }

      
        public SlideWrapper ParentSlide
        {

            get { return _parentSlide; }
            set { _parentSlide = value; }
        }

        public override SourceValidator SourceValidator
        {
            get
            {
                // The validator is built lazily; UpdateLinkInfo resets it to null, so the next
                // read builds a new one from the current LinkInfo.
                if (_sourceValidator == null)
                {
                    _sourceValidator = new InvalidLinkValidator(this.LinkInfo, ValidationResult.SourceUnsupportedShape);
                }
                return _sourceValidator;
            }
        }

        protected ShapeWrapper DestinationShape
        {
            get
            {
                return _shape;
            }
        }

        public override string DisplayName
        {
            get
            {
                if (_shape == null) return DisplayLocation;
                // Uses the same "MELMEFENId" tag that PresentationLinkManager.SetDisplayTag
                // writes; for example, a tag value of "7" displays "Unsupported Shape 7".
                if (_shape.ContainsTag("MELMEFENId"))
                {
                    return "Unsupported Shape " + _shape.GetTag("MELMEFENId");
                }
                else
                {
                    return "Unsupported Shape";
                }
            }
        }

        public override string DisplayLocation
        {
            get { return "Slide " + ParentSlide.SlideNumber.ToString(); }
        }

        public override FENDALIO.Linking.Interfaces.DocumentType DocumentType
        {
            get
            {
                return 0;
            }
        }

        public override void GoToDestination()
        {
            // GotoSlide takes the slide's position in the presentation, so the view moves there
            // before the shape is selected.
            _shape.Application.ActiveWindow.View.GotoSlide(ParentSlide.SlideIndex);
            _shape.Select(FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState.msoTrue);
        }

        public override void UpdateLinkInfo()
        {
            DestinationShape.SetTag(FENDALIO.Linking.LinkInfo.TagName, this.LinkInfo.ToString());
            _sourceValidator = null;
        }

        public override void UpgradeLinkInfo()
        {
            // The "MELMEFENLink" tag is removed before the current tag is written, so only the current
            // tag remains on the shape.
            DestinationShape.DeleteTag("MELMEFENLink");
            UpdateLinkInfo();
        }

        public override FENDALIO.Linking.Interfaces.ILinkDestination Clone()
        {
            // The copy gets a cloned LinkInfo and a new wrapper over the same underlying shape, so
            // it can be changed and disposed on its own.
            return new UnsupportedShapeLinkDestination(this.LinkInfo.Clone(),
                DestinationShapeWrapper.CreateWrapper(_shape.GetUnsafeShape()));
        }

        public override void Unlink()
        {
            // Removes the link tag, the display id and "MELMEFENShapeNameTag" from the shape.
            DestinationShape.DeleteTag(LinkInfo.TagName);
            DestinationShape.DeleteTag("MELMEFENId");
            DestinationShape.DeleteTag("MELMEFENShapeNameTag");
        }

        public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
        {
            OfficeMessageBox.Instance.Show(ResourceStrings.General_UnsupportedLink_PowerPointLinkType, ResourceStrings.General_UnsupportedLinkCaption);
        }

        public override void DisposeImpl()
        {
            // Releases both the shape and its parent slide, since either may be held depending on
            // the constructor used.
            if (_shape != null)
                _shape.Dispose();
            if (_parentSlide != null)
                _parentSlide.Dispose();
            base.DisposeImpl();
        }
    }

    /// <summary>
    /// Represents an unsupported Slide type link on a PowerPoint slide.
    /// </summary>
    public class UnsupportedSlideLinkDestination : UnsupportedLinkDestination
    {
        protected SlideWrapper _slide;
        protected string _displayName;
        protected string _displayLocation;

        public UnsupportedSlideLinkDestination(LinkInfo li, SlideWrapper slide)
            : base(li)
        {
            _slide = slide;

            // Both names are fixed from the slide number at construction. The getters rebuild them
            // only when empty, so a later renumbering is not shown.
            _displayName = "Unsupported Slide " + _slide.SlideNumber.ToString();
            _displayLocation = "Unsupported Slide " + _slide.SlideNumber.ToString();
        }

        public override SourceValidator SourceValidator
        {
            get
            {
                if (_sourceValidator == null)
                {
                    _sourceValidator = new InvalidLinkValidator(this.LinkInfo, ValidationResult.SourceUnsupportedSlide);
                }
                return _sourceValidator;
            }
        }

        public override string DisplayName
        {
            get
            {
                if (String.IsNullOrEmpty(_displayName))
                    _displayName = "Unsupported Slide " + _slide.SlideNumber.ToString();
                return _displayName;
            }
        }

        public override string DisplayLocation
        {
            get
            {
                if (String.IsNullOrEmpty(_displayLocation))
                    _displayLocation = "Unsupported Slide " + _slide.SlideNumber.ToString();
                return _displayLocation;
            }
        }

        public override void GoToDestination()
        {
            _slide.Select();
        }

        public override void UpdateLinkInfo()
        {
            _slide.SetTag(FENDALIO.Linking.LinkInfo.TagName, this.LinkInfo.ToString());
            _sourceValidator = null;
        }

        public override void UpgradeLinkInfo()
        {
            // Only shapes on the slide that carry a "MELMEFENLink" tag are upgraded.
            foreach (ShapeWrapper shape in _slide.Shapes)
            {
                // Each tagged shape is upgraded through a temporary
                // UnsupportedShapeLinkDestination built from its old tag, which deletes that tag
                // and writes the current one.
                if (shape.ContainsTag("MELMEFENLink"))
                {
                    new UnsupportedShapeLinkDestination(new LinkInfo(shape.GetTag("MELMEFENLink")), shape).UpgradeLinkInfo();
                }
            }
            // The slide's own "MELMEFENLink" tag is removed only after its shapes are upgraded, then
            // the current tag is written.
            _slide.DeleteTag("MELMEFENLink");
            UpdateLinkInfo();
        }

        public override FENDALIO.Linking.Interfaces.ILinkDestination Clone()
        {
            // Clones LinkInfo and wraps the same underlying slide in a new wrapper, so the copy
            // disposes its own wrapper.
            return new UnsupportedSlideLinkDestination(this.LinkInfo.Clone(), SlideWrapper.CreateWrapper(this._slide.GetUnsafeSlide()));
        }

        public override void Unlink()
        {
            // Clears the link tag from the slide and from every shape that has it. Unlike the
            // shape version, it leaves "MELMEFENId" in place.
            _slide.DeleteTag(LinkInfo.TagName);
            foreach (ShapeWrapper shape in _slide.Shapes)
            {
                if (shape.ContainsTag(LinkInfo.TagName))
                {
                    shape.DeleteTag(LinkInfo.TagName);
                }
            }
        }

        public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
        {
            // Shows the message without a caption, unlike the shape version.
            OfficeMessageBox.Instance.Show(ResourceStrings.General_UnsupportedLink_PowerPointLinkType);
        }

        #region IDisposable

        public override void DisposeImpl()
        {
            // Only the slide wrapper is held here, so it is the only one released before the base
            // cleanup.
            if (_slide != null)
                _slide.Dispose();
            base.DisposeImpl();
        }

        #endregion
    }
}
