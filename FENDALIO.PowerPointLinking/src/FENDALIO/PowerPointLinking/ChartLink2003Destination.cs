/*
 * Represents a linked chart shape that is always treated as invalid. Its validator always reports
 * an invalid link, source navigation shows a message instead of navigating, and unlinking strips
 * the shape's tags.
 */
using FENDALIO.Linking;
using FENDALIO.Linking.Interfaces;
using FENDALIO.Linking.Validators;
using FENDALIO.Notification;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using FENDALIO.PowerPointWrappers;
using MITEZA.Localization;
using System.Linq;
using FENDALIO.UsageTracking;

namespace FENDALIO.PowerPointLinking
{
  public class ChartLink2003Destination : PowerPointUnknownLinkDestination
  {
    public ChartLink2003Destination(LinkInfo li, DestinationShapeWrapper sh)
      : base(li, sh)
    {
    }

    public override string DisplayName
    {
      get
      {
        // The label is "Chart " followed by the value of the shape's MELMEFENId tag.
        return "Chart " + DestinationShape.GetTag("MELMEFENId");
      }
    }

    public override SourceValidator SourceValidator
    {
      get
      {
        // Created once and then cached; ProgID Excel.Sheet.8 yields the old-workbook result, and
        // any other ProgID yields the chart-type result.
        if (this._sourceValidator == null)
        {
          if (_shape.OLEFormat.ProgID == "Excel.Sheet.8")
            this._sourceValidator = new InvalidLinkValidator(this.LinkInfo, ValidationResult.OldWorkbook_InvalidLink);
          else
            this._sourceValidator = new InvalidLinkValidator(this.LinkInfo, ValidationResult.ChartType_InvalidLink);
        }

        return _sourceValidator;
      }
    }

    public override void GoToDestination()
    {
      if (this._shape != null)
      {
        // Moves the active window to the parent slide before selecting the shape, and does nothing
        // when there is no shape.
        _shape.Application.ActiveWindow.View.GotoSlide(this._parentSlide.SlideIndex);
        _shape.Select(TriState.msoTrue);
      }
    }

    public override void GoToSource(UsageTrackingToken usageTrackingToken = null)
    {
      if (_shape.OLEFormat.ProgID == "Excel.Sheet.8")
        OfficeMessageBox.Instance.Show(ResourceStrings.General_Validation_UnsupportedType);
      else
        OfficeMessageBox.Instance.Show(ResourceStrings.General_Validation_UnsupportedChartType);
    }

    public override ILinkDestination Clone()
    {
      // The copy shares this LinkInfo instance and is built on the top-level wrapper of the
      // current shape.
      return new ChartLink2003Destination(this.LinkInfo, DestinationShapeWrapper.GetTopLevelDestinationShapeWrapperFromShapeWrapper(this._shape));
    }

    public override void Unlink()
    {
      // Removes the link tag plus the two fixed tags, leaving the shape itself in place.
      _shape.DeleteTag(LinkInfo.TagName);
      _shape.DeleteTag("MELMEFENId");
      _shape.DeleteTag("MELMEFEN_PPT_TABLE");
    }
  }
}
