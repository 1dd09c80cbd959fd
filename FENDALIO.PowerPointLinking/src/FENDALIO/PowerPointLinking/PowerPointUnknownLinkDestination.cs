/*
 * Stands for a PowerPoint link destination whose type is not recognised. It is backed either by a
 * tagged shape or, when only a slide is known, by that slide. The slide is found from the shape's
 * parent on first use and cached, and it feeds the location text and navigation. Operations that
 * need a shape, such as unlinking and selecting, do nothing when only a slide is held.
 */
using System.Linq;

using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using PowerPointInterop = Microsoft.Office.Interop.PowerPoint;
using PowerPointWrappers = FENDALIO.PowerPointWrappers;
using FENDALIO.ExcelLinking;
using FENDALIO.Utilities;

namespace FENDALIO.PowerPointLinking
{
    /// <summary>
    /// The PowerPoint host for a link whose destination type is not recognised. It supports only
    /// naming, navigation, unlinking and cloning.
    /// </summary>
    public class PowerPointUnknownLinkDestination : UnknownLinkDestination
    {
        public PowerPointUnknownLinkDestination(LinkInfo li, PowerPointWrappers.DestinationShapeWrapper sh)
            : base(li)
        {
            _shape = sh;
        }

        public PowerPointUnknownLinkDestination(LinkInfo li, PowerPointWrappers.SlideWrapper sl)
            : base(li)
        {
            _parentSlide = sl;
        }

        /// <summary>
        /// When only a shape is held, the slide is wrapped from the shape's parent on first read
        /// and reused afterwards. With neither a shape nor a slide it returns null.
        /// </summary>
        public PowerPointWrappers.SlideWrapper ParentSlide
        {
            get
            {
                if (_parentSlide == null)
                {
                    if (_shape == null)
                        return null;
                    else
                        _parentSlide = PowerPointWrappers.SlideWrapper.CreateWrapper(_shape.Parent as PowerPointInterop.Slide);
                }
                return _parentSlide;
            }
            set
            {
                _parentSlide = value;
            }
        }
        protected PowerPointWrappers.DestinationShapeWrapper _shape;
        protected PowerPointWrappers.SlideWrapper _parentSlide;

        protected PowerPointWrappers.ShapeWrapper DestinationShape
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
                // Without a shape, the name falls back to the location text, for example "Slide
                // 3".
                if (_shape == null)
                    return DisplayLocation;
                else
                {
                    // The name shows the MELMEFENId tag when it is present. Otherwise the shape stays
                    // anonymous, because no display name exists for it.
                    if (_shape.ContainsTag("MELMEFENId"))
                        return "Shape " + _shape.GetTag("MELMEFENId");
                    else
                        return "Unknown Shape";
                }
            }
        }

        public override string DisplayLocation
        {
            get
            {
                return "Slide " + ParentSlide.SlideNumber;
            }
        }

        public override DocumentType DocumentType
        {
            get
            {
                return DocumentType.PowerPoint;
            }
        }
        public override void Unlink()
        {
            if (_shape == null)
                return;
            // Both the link tag and the id tag are removed, so DisplayName afterwards reports
            // "Unknown Shape" for this shape.
            _shape.DeleteTag(LinkInfo.TagName);
            _shape.DeleteTag("MELMEFENId");
        }

        public override void GoToDestination()
        {
            if (_shape != null)
            {
                // The view moves to the slide by its index before selecting, so the selection is
                // made on the slide that is now shown.
                _shape.Application.ActiveWindow.View.GotoSlide(ParentSlide.SlideIndex);
                _shape.Select(TriState.msoTrue);
            }
        }
        public override ILinkDestination Clone()
        {
            // A slide-only clone reuses the same slide wrapper. A shape clone gets a new wrapper
            // over the underlying shape, so each instance disposes its own.
            if (_shape == null)
                return new PowerPointUnknownLinkDestination(this.LinkInfo.Clone(), _parentSlide);
            return new PowerPointUnknownLinkDestination(this.LinkInfo.Clone(),
                PowerPointWrappers.DestinationShapeWrapper.CreateWrapper(_shape.GetUnsafeShape()));
        }

        public override void DisposeImpl()
        {
            if (this._shape != null)
            {
                // Only the shape wrapper is released here. The slide wrapper, which a slide-only
                // clone may share, is not disposed by this method.
                this._shape.Dispose();
            }

            base.DisposeImpl();
        }
    }
}
