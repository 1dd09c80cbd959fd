/*
 * Provides the PowerPoint-side behaviour shared by link destinations that sit on a slide shape
 * held in _shape. Navigation goes to the parent slide through the presentation's first window, or
 * to the source through PresentationUtils. Z-order and highlight calls forward to the shape when
 * one is present. Table destinations are routed to the table highlight helper and other eligible
 * types to the general one. Highlight failures are logged and swallowed, so callers get false
 * instead of an exception. Thumbnail data is keyed by the parent slide's number.
 */
using FENDALIO.ExcelLinking;
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Logging;
using FENDALIO.Notification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using MITEZA.PowerPointLinking;
using MITEZA.Localization;
using MITEZA.PowerPointLinking.HighlightLinks;
using System;
using FENDALIO.UsageTracking;

namespace FENDALIO.PowerPointLinking
{
  public abstract class BasePowerPointLinkDestination : BaseLinkDestination
  {
    /// <summary>
    /// reference to PowerPoint object representing this link
    /// </summary>
    protected DestinationShapeWrapper _shape;

    /// <summary>
    /// Stamps LastUpdate with the local time on every call. The serialized LinkInfo is written into
    /// the tag named by LinkInfo.TagName only when the destination is a ShapeWrapper; any other
    /// object leaves only the new timestamp, in memory.
    /// </summary>
    protected virtual void TagLinkInfo(object destination)
    {
      LinkInfo.LastUpdate = DateTime.Now;

      if (destination is ShapeWrapper)
      {
        (destination as ShapeWrapper).SetTag(LinkInfo.TagName, LinkInfo.ToString());
      }
    }

    /// <summary>
    /// Gets the slide containing this link.
    /// </summary>
    public virtual SlideWrapper ParentSlide
    {
      get;
      set;
    }


    public override bool IsSendToAction
    {
      get; 
      set;      
    }

    /// <summary>
    /// Goes to the parent slide that contains this link.
    /// </summary>
    public void GoToParentSlide()
    {
      // Uses the first window of the presentation; the using chain disposes the view, window,
      // windows and presentation wrappers in reverse order once the jump is done.
      using (var presentation = ParentSlide.Parent)
      using (var allWindows = presentation.Windows)
      using (var window = allWindows[0])
      using (var view = window.View)
      {
        window.Activate();
        view.GotoSlide(ParentSlide.SlideIndex);
      }
    }

    /// <summary>
    /// Goes to where the destination data (link source) originates (e.g. worksheet, workbook).
    /// </summary>
    public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
    {
        PresentationUtils.GoToSource(this, usageTrackingToken);
    }

    /// <summary>
    /// Integer that represents ZOrder position of this link's shape; index are 0based and relative to topmost parent,
    /// e.g, slide; 1st (very lowest) is at index 0, 2nd is at index 1, 3rd is at index 2 , and 4th (very topmost) is
    /// at index 3.
    /// </summary>
    public int ZOrderPosition
    {
      get
      {
        // -1 signals that there is no shape, since real positions start at 0.
        return this._shape != null ? _shape.ZOrderPosition : -1;
      }
    }

    public void ZOrder(ZOrderCmd zOrderCmd)
    {
      if (this._shape != null)
      {
        this._shape.ZOrder(zOrderCmd);
      }
    }

    public void PutThisLinkOnTop()
    {
      this.ZOrder(ZOrderCmd.BringToFront);
    }

    public override void HighlightLinkDestination()
    {
      bool isDestinationValid = false;

      // The helper receives whether validation reported ValidLink. Any exception is logged and
      // swallowed, so highlighting never throws to the caller.
      isDestinationValid = base.ValidationResult == ValidationResult.ValidLink;

      try
      {
        if (IsLinkDestinationValidForHighlightOrUnhighlight())
        {
          if (this is TableLinkDestination)
          {
            TableHighlightLinkedItemsHelper.HighlightLinkDestination(_shape, isDestinationValid);
          }
          else
          {
            HighlightLinkedItemsHelper.HighlightLinkDestination(_shape, isDestinationValid);
          }          
        }
      }
      catch (Exception ex)
      {
        Logger.Default.Error(ex);
      }
    }

    /// <summary>
    /// Returns the helper's result, or false when the destination is not eligible or the helper
    /// throws.
    /// </summary>
    public override bool UnHighlightLinkDestination()
    {
      try
      {
        bool isDestinationValid = false;
        isDestinationValid = base.ValidationResult == ValidationResult.ValidLink;

        if (IsLinkDestinationValidForHighlightOrUnhighlight())
        {
          if (this is TableLinkDestination)
          {
            return TableHighlightLinkedItemsHelper.UnHighlightLinkDestination(_shape, isDestinationValid);
          }
          else
          {
            return HighlightLinkedItemsHelper.UnHighlightLinkDestination(_shape, isDestinationValid);
          }          
        }
      }
      catch (Exception ex)
      {
        Logger.Default.Error(ex);
      }

      return false;
    }

    /// <summary>
    /// Uses the same eligibility and routing as highlighting; false also covers errors, so a failed
    /// check reads as not highlighted.
    /// </summary>
    public override bool IsLinkDestinationHighlighted(bool isRemoveCanExecuteAction)
    {
      try
      {
        if (IsLinkDestinationValidForHighlightOrUnhighlight())
        {
          if (this is TableLinkDestination)
          {
            return TableHighlightLinkedItemsHelper.IsShapeHighlighted(_shape, false, isRemoveCanExecuteAction);
          }
          else
          {
            return HighlightLinkedItemsHelper.IsShapeHighlighted(_shape, false, isRemoveCanExecuteAction);
          }
        }
      }
      catch (Exception ex)
      {
        Logger.Default.Error(ex);
      }

      return false;
    }
    
    /// <summary>
    /// Only picture, inline text and table destinations that have a shape qualify; for example, a
    /// table destination whose _shape is null returns false.
    /// </summary>
    private bool IsLinkDestinationValidForHighlightOrUnhighlight()
    {
      if (_shape != null && (this is PictureLinkDestination || this is InlineTextLinkDestination || this is TableLinkDestination))
      {
        return true;
      }

      return false;
    }
    #region "Source Thumb NailURL"

    public override string ThumbnailImage
    {
      get 
      {
        // Uses SlideNumber, the number displayed on the slide, rather than the SlideIndex used for
        // navigation.
        return LinkInfoHelper.GetThumbnailImage(ParentSlide.SlideNumber);
      }
    }

    public override int ThumbnailIndex
    {
      get 
      {
        return ParentSlide.SlideNumber;
      }
    }

    #endregion "Source Thumb NailURL"
  }
}
