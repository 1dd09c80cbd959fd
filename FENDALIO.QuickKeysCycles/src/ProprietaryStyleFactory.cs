/*
 * Builds named, identified cell styles from one kind of setting at a time: a number format,
 * borders, font and fill, alignment, row and column size, or a font name. Each factory method
 * takes the data returned by CellStyle.DefaultCellStyle, writes the given GUID into Id and the
 * name into Name, then overwrites only the properties of its own kind. It passes that data to
 * CellStyle.CreateFrom and wraps the result in a ProprietaryCellStyleDescriptor with the same name
 * and GUID. The class has no fields, so nothing is kept between calls.
 */
namespace FENDALIO.QuickKeysCycles
{
  using System;
  using FENDALIO.ExcelWrappers;
  using FENDALIO.OfficeWrappers;
  using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
  using System.Drawing;

  /// <summary>
  /// Properties a method does not write keep whatever DefaultCellStyle supplied, so each style made
  /// here sets only its own kind of setting on top of those defaults.
  /// </summary>
  public static class ProprietaryStyleFactory
  {
    #region Public Methods and Operators

    /// <summary>
    /// Creates the number format style.
    /// </summary>
    /// <param name="numberFormat">
    /// The number format.
    /// </param>
    /// <param name="styleName">
    /// The style name.
    /// </param>
    /// <param name="styleGUID">
    /// The style GUID.
    /// </param>
    public static ProprietaryCellStyleDescriptor CreateNumberFormatStyle(string numberFormat, string styleName, string styleGUID)
    {
      // Starting point for the style; only Id, Name and NumberFormat are written after this.
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      // IsSet is forced to true whatever numberFormat holds, so a null or empty format string is
      // still marked as set and passed on.
      cellStyleData.NumberFormat = new Settable<string>() { IsSet = true, Value = numberFormat };
      // The name and GUID go both into the data and into the descriptor, which gives the two the
      // same identity.
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }

    /// <summary>
    /// Creates the number format style with coerce.
    /// </summary>
    /// <param name="numberFormat">
    /// The number format.
    /// </param>
    /// <param name="styleName">
    /// The style name.
    /// </param>
    /// <param name="styleGUID">
    /// The style GUID.
    /// </param>
    /// <param name="act">
    /// The act.
    /// </param>
    public static ProprietaryCellStyleDescriptor CreateNumberFormatStyleWithCoerce(
      string numberFormat, 
      string styleName, 
      string styleGUID, 
      Action<CellStyleData> act)
    {
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      // The callback sees the default data before anything else is written, so it can adjust other
      // properties. Any change it makes to Id, Name or NumberFormat is overwritten by the next
      // three lines. A null act throws NullReferenceException here, before any style is built.
      act(cellStyleData);
      // These assignments come after act so that the caller's name, GUID and format take priority
      // over anything the callback set.
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      cellStyleData.NumberFormat = new Settable<string>() { IsSet = true, Value = numberFormat };
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }

    /// <param name="cellBorderStyle">
    /// The cell border style.
    /// </param>
    /// <param name="styleName">
    /// The style name.
    /// </param>
    /// <param name="styleGUID">
    /// The style GUID.
    /// </param>
    public static ProprietaryCellStyleDescriptor CreateBorderStyle(
      CellBorderStyle cellBorderStyle, 
      string styleName, 
      string styleGUID)
    {
      // Every border read below starts with cellBorderStyle.IfNotNull. Each side is read through
      // its own BorderTop, BorderBottom, BorderLeft or BorderRight entry, which exposes IsSet and
      // a Value.
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      // The four flags copy each side's IsSet as given. A side marked as unset still gets its
      // style, weight and colour written below, but its flag says it is not set.
      cellStyleData.IsTopBorderSet = cellBorderStyle.IfNotNull(s => s.BorderTop.IfNotNull(e => e.IsSet));
      cellStyleData.IsBottomBorderSet = cellBorderStyle.IfNotNull(s => s.BorderBottom.IfNotNull(e => e.IsSet));
      cellStyleData.IsRightBorderSet = cellBorderStyle.IfNotNull(s => s.BorderRight.IfNotNull(e => e.IsSet));
      cellStyleData.IsLeftBorderSet = cellBorderStyle.IfNotNull(s => s.BorderLeft.IfNotNull(e => e.IsSet));
      // The line-style reads pass ExcelLineStyle.xlLineStyleNone as the second IfNotNull argument
      // for each side, unlike the flag and colour reads, which pass none.
      cellStyleData.BorderStyleLeft =
        cellBorderStyle.IfNotNull(
          s => s.BorderLeft.IfNotNull(e => e.Value.BorderStyle, ExcelLineStyle.xlLineStyleNone));
      cellStyleData.BorderStyleRight =
        cellBorderStyle.IfNotNull(
          s => s.BorderRight.IfNotNull(e => e.Value.BorderStyle, ExcelLineStyle.xlLineStyleNone));
      cellStyleData.BorderStyleTop =
        cellBorderStyle.IfNotNull(
          s => s.BorderTop.IfNotNull(e => e.Value.BorderStyle, ExcelLineStyle.xlLineStyleNone));
      cellStyleData.BorderStyleBottom =
        cellBorderStyle.IfNotNull(
          s => s.BorderBottom.IfNotNull(e => e.Value.BorderStyle, ExcelLineStyle.xlLineStyleNone));
      // The weight reads follow the same pattern with ExcelBorderWeight.xlBorderWeightThin as the
      // second argument, so left, right, top and bottom each get their weight independently.
      cellStyleData.BorderWeightLeft =
        cellBorderStyle.IfNotNull(
          s => s.BorderLeft.IfNotNull(e => e.Value.BorderWeight, ExcelBorderWeight.xlBorderWeightThin));
      cellStyleData.BorderWeightRight =
        cellBorderStyle.IfNotNull(
          s => s.BorderRight.IfNotNull(e => e.Value.BorderWeight, ExcelBorderWeight.xlBorderWeightThin));
      cellStyleData.BorderWeightTop =
        cellBorderStyle.IfNotNull(
          s => s.BorderTop.IfNotNull(e => e.Value.BorderWeight, ExcelBorderWeight.xlBorderWeightThin));
      cellStyleData.BorderWeightBottom =
        cellBorderStyle.IfNotNull(
          s => s.BorderBottom.IfNotNull(e => e.Value.BorderWeight, ExcelBorderWeight.xlBorderWeightThin));
      // Each side's colour entity is converted with ColorEntity.CreateSettingsData into the form
      // CellStyleData stores. This conversion runs for every side, including sides with no border
      // entry.
      cellStyleData.BorderColorLeft =
        ColorEntity.CreateSettingsData(cellBorderStyle.IfNotNull(s => s.BorderLeft.IfNotNull(e => e.Value.BorderColorEntity)));
      cellStyleData.BorderColorRight =
        ColorEntity.CreateSettingsData(cellBorderStyle.IfNotNull(s => s.BorderRight.IfNotNull(e => e.Value.BorderColorEntity)));
      cellStyleData.BorderColorTop =
        ColorEntity.CreateSettingsData(cellBorderStyle.IfNotNull(s => s.BorderTop.IfNotNull(e => e.Value.BorderColorEntity)));
      cellStyleData.BorderColorBottom =
        ColorEntity.CreateSettingsData(cellBorderStyle.IfNotNull(s => s.BorderBottom.IfNotNull(e => e.Value.BorderColorEntity)));
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }

    /// <summary>
    /// Creates the font style.
    /// </summary>
    /// <param name="cellFontStyle">
    /// The cell font style.
    /// </param>
    /// <param name="styleName">
    /// The style name.
    /// </param>
    /// <param name="styleGUID">
    /// The style GUID.
    /// </param>
    public static ProprietaryCellStyleDescriptor CreateFontStyle(
      CellFontStyle cellFontStyle, 
      string styleName, 
      string styleGUID)
    {
      // Font name, colour, fill, size, decoration, strikethrough, bold, italics and underline are
      // each copied as a pair, with Value and IsSet both read from the same entry of
      // cellFontStyle.
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      // For example, if cellFontStyle.FontName holds a name with IsSet false, Font gets that name
      // as Value but IsSet false, so the value is carried yet marked unset.
      cellStyleData.Font = new Settable<string>()
        {
          Value =
            cellFontStyle.IfNotNull(s => s.FontName.IfNotNull(e => e.Value)), 
          IsSet =
            cellFontStyle.IfNotNull(s => s.FontName.IfNotNull(e => e.IsSet))
        };
      // Colours pass through ColorEntity.CreateSettingsData before being stored, while IsSet comes
      // straight from the source entry.
      cellStyleData.FontColor = new Settable<ColorEntitySettingsData>()
        {
          Value = ColorEntity.CreateSettingsData(cellFontStyle.IfNotNull(s => s.Color.IfNotNull(e => e.Value))), 
          IsSet = cellFontStyle.IfNotNull(s => s.Color.IfNotNull(e => e.IsSet))
        };
      // The fill colour is taken from the font settings object and written into FillColor, so a
      // fill travels with the font settings rather than with a separate style.
      cellStyleData.FillColor = new Settable<ColorEntitySettingsData>()
        {
          Value = ColorEntity.CreateSettingsData(cellFontStyle.IfNotNull(s => s.FillColor.IfNotNull(e => e.Value))), 
          IsSet = cellFontStyle.IfNotNull(s => s.FillColor.IfNotNull(e => e.IsSet))
        };
      cellStyleData.FontSize = new Settable<double>()
        {
          Value =
            cellFontStyle.IfNotNull(s => s.FontSize.IfNotNull(e => e.Value)), 
          IsSet =
            cellFontStyle.IfNotNull(s => s.FontSize.IfNotNull(e => e.IsSet))
        };
      cellStyleData.FontStyle = new Settable<FontDecorationStyle>()
        {
          Value =
            cellFontStyle.IfNotNull(s => s.FontStyle.IfNotNull(e => e.Value)), 
          IsSet =
            cellFontStyle.IfNotNull(s => s.FontStyle.IfNotNull(e => e.IsSet))
        };
      // Strikethrough, Bold and Italics are ExcelYesNoGuess values rather than bool, and each is
      // copied in whatever state the source holds.
      cellStyleData.Strikethrough = new Settable<ExcelYesNoGuess>()
        {
          Value =
            cellFontStyle.IfNotNull(s => s.Strikethrough.IfNotNull(e => e.Value)), 
          IsSet = cellFontStyle.IfNotNull(s => s.Strikethrough.IfNotNull(e => e.IsSet))
        };
      cellStyleData.Bold = new Settable<ExcelYesNoGuess>()
        {
          Value = cellFontStyle.IfNotNull(s => s.Bold.IfNotNull(e => e.Value)), 
          IsSet = cellFontStyle.IfNotNull(s => s.Bold.IfNotNull(e => e.IsSet))
        };
      cellStyleData.Italics = new Settable<ExcelYesNoGuess>()
        {
          Value =
            cellFontStyle.IfNotNull(s => s.Italics.IfNotNull(e => e.Value)), 
          IsSet = cellFontStyle.IfNotNull(s => s.Italics.IfNotNull(e => e.IsSet))
        };
      // Underline uses ExcelUnderlineStyle, so the kind of underline is carried over, not just
      // whether there is one.
      cellStyleData.Underline = new Settable<ExcelUnderlineStyle>()
        {
          Value = cellFontStyle.IfNotNull(s => s.Underline.IfNotNull(e => e.Value)), 
          IsSet = cellFontStyle.IfNotNull(s => s.Underline.IfNotNull(e => e.IsSet))
        };
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }

    /// <param name="cellAlignment">
    /// The cell alignment.
    /// </param>
    /// <param name="styleName">
    /// The style name.
    /// </param>
    /// <param name="styleGUID">
    /// The style GUID.
    /// </param>
    public static ProprietaryCellStyleDescriptor CreateAlignmentStyle(
      CellAlignmentStyle cellAlignment, 
      string styleName, 
      string styleGUID)
    {
      // Alignment settings follow the same pair copying as the font method, with each Settable
      // built from one entry of cellAlignment.
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      cellStyleData.HorizontalAlignment = new Settable<ExcelHAlign>()
        {
          Value =
            cellAlignment.IfNotNull(
              a => a.HorizontalAlignment.IfNotNull(e => e.Value)), 
          IsSet =
            cellAlignment.IfNotNull(
              a => a.HorizontalAlignment.IfNotNull(e => e.IsSet))
        };
      cellStyleData.VerticalAlignment = new Settable<ExcelVAlign>()
        {
          Value =
            cellAlignment.IfNotNull(
              a => a.VerticalAlignment.IfNotNull(e => e.Value)), 
          IsSet =
            cellAlignment.IfNotNull(
              a => a.VerticalAlignment.IfNotNull(e => e.IsSet))
        };
      cellStyleData.TextDirection = new Settable<TextDirection>()
        {
          Value =
            cellAlignment.IfNotNull(
              a => a.TextDirection.IfNotNull(e => e.Value)), 
          IsSet =
            cellAlignment.IfNotNull(
              a => a.TextDirection.IfNotNull(e => e.IsSet))
        };
      cellStyleData.WrapText = new Settable<ExcelYesNoGuess>()
        {
          Value =
            cellAlignment.IfNotNull(
              a => a.WrapText.IfNotNull(e => e.Value)), 
          IsSet =
            cellAlignment.IfNotNull(
              a => a.WrapText.IfNotNull(e => e.IsSet))
        };
      cellStyleData.ShrinkToFit = new Settable<ExcelYesNoGuess>()
        {
          Value = cellAlignment.IfNotNull(a => a.ShrinkToFit.IfNotNull(e => e.Value)), 
          IsSet = cellAlignment.IfNotNull(a => a.ShrinkToFit.IfNotNull(e => e.IsSet))
        };
      // MergeCells is carried as part of the alignment style, so applying this style can request
      // merging alongside text placement.
      cellStyleData.MergeCells = new Settable<ExcelYesNoGuess>()
        {
          Value = cellAlignment.IfNotNull(a => a.MergeCells.IfNotNull(e => e.Value)), 
          IsSet = cellAlignment.IfNotNull(a => a.MergeCells.IfNotNull(e => e.IsSet))
        };
      // Orientation and Indent are integers copied as given; no range is checked here.
      cellStyleData.Orientation = new Settable<int>()
        {
          Value =
            cellAlignment.IfNotNull(
              a => a.Orientation.IfNotNull(e => e.Value)), 
          IsSet =
            cellAlignment.IfNotNull(
              a => a.Orientation.IfNotNull(e => e.IsSet))
        };
      cellStyleData.Indent = new Settable<int>()
        {
          Value = cellAlignment.IfNotNull(a => a.Indent.IfNotNull(e => e.Value)), 
          IsSet = cellAlignment.IfNotNull(a => a.Indent.IfNotNull(e => e.IsSet))
        };
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }


    public static ProprietaryCellStyleDescriptor CreateSizeStyle(
      CellSizeStyle cellSizeStyle, 
      string styleName,
      string styleGUID)
    {
      // Unlike the border, font and alignment methods, this one reads cellSizeStyle.RowHeight and
      // ColumnWidth directly, so cellSizeStyle must not be null.
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      // When RowHeight is null, the property is left as DefaultCellStyle supplied it rather than
      // being replaced with an unset Settable.
      if (cellSizeStyle.RowHeight != null)
      {
        cellStyleData.RowHeight = new Settable<double>()
        {
          Value =
            cellSizeStyle.IfNotNull(
              a => a.RowHeight.Value), 
          IsSet =
            cellSizeStyle.IfNotNull(
              a => a.RowHeight.IsSet)
        };
      }
      // ColumnWidth is handled independently of RowHeight, so a style can set one size, both or
      // neither. For example, a null RowHeight with a ColumnWidth of 20 changes only ColumnWidth.
      if (cellSizeStyle.ColumnWidth != null)
      {
        cellStyleData.ColumnWidth = new Settable<double>()
        {
          Value =
            cellSizeStyle.IfNotNull(
              a => a.ColumnWidth.Value), 
          IsSet =
            cellSizeStyle.IfNotNull(
              a => a.ColumnWidth.IsSet)
        };
      }
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }
    /// <summary>
    /// Creates the font name style.
    /// </summary>
    /// <param name="fontName">Name of the font.</param>
    /// <param name="styleName">Name of the style.</param>
    /// <param name="styleGUID">The style unique identifier.</param>
    public static ProprietaryCellStyleDescriptor CreateFontNameStyle(
      string fontName, 
      string styleName, 
      string styleGUID)
    {
      // A shortcut for a style that changes only the font name, without building a CellFontStyle.
      CellStyleData cellStyleData = CellStyle.DefaultCellStyle;
      cellStyleData.Id = styleGUID;
      cellStyleData.Name = styleName;
      // IsSet is true even for a null or empty fontName, so the given name is treated as set in
      // every case.
      cellStyleData.Font = new Settable<string>()
        {
          IsSet = true, 
          Value = fontName
        };
      return new ProprietaryCellStyleDescriptor(CellStyle.CreateFrom(cellStyleData), styleName, styleGUID);
    }

    #endregion
  }
}
