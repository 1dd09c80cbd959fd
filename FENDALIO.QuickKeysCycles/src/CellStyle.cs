/*
 * Converts cell formatting between three forms: the CellStyle object model, the flat CellStyleData
 * record, and a CustomCellStyleDescriptor that wraps a style. A CellStyle holds one concrete
 * sub-style for each area (number format, alignment, font, border and size) and exposes each
 * through an interface getter. The static factories write into those sub-styles by casting the
 * getters back to their concrete classes. CreateFrom(CellStyleData) builds a style from a record,
 * CreateFrom(CustomCellStyleDescriptor) flattens a descriptor's style back into a record, and
 * CloneCellStyle copies any ICellStyle into a new CellStyle. DefaultCellStyle supplies a fully
 * populated record to start from.
 */
using FENDALIO.ExcelWrappers;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;
using MITEZA.Localization;
using System;
using System.Drawing;
namespace FENDALIO.QuickKeysCycles
{
    //
    // This is an instantiation of a style - it contains concrete objects for attributes.
    //

    /// <summary>
    /// this class handles the collection of cell styles and formats
    /// </summary>
    public class CellStyle : ICellStyle
    {
        /// <summary>
        /// Each sub-style is created together with the CellStyle, and the class never assigns these
        /// fields again. The getters below return these same instances, which is why the as-casts
        /// in the factories find the concrete classes.
        /// </summary>
        private CellNumberFormatStyle _cellNumberFormatStyle = new CellNumberFormatStyle();
        private CellAlignmentStyle _alignmentStyle = new CellAlignmentStyle();
        private CellFontStyle _font = new CellFontStyle();
        private CellBorderStyle _cellBorder = new CellBorderStyle();
        private CellSizeStyle _sizeStyle = new CellSizeStyle();

        /// <summary>
        /// Every getter returns the live sub-style, so callers get the same object on each read.
        /// </summary>
        public INumberFormatStyle NumberFormatStyle
        {
            get { return this._cellNumberFormatStyle; }
        }

        public ICellAlignmentStyle AlignmentStyle
        {
            get { return this._alignmentStyle; }
        }

        public ICellFontStyle Font
        {
            get { return this._font; }
        }

        public IBorderStyle CellBorder
        {
            get { return this._cellBorder; }
        }

        public ICellSizeStyle SizeStyle
        {
            get { return this._sizeStyle; }
        }

        /// <summary>
        /// Creates a CellStyle from CellStyleData.
        /// </summary>
        /// <param name="data">The CellStyleData</param>
        /// <returns>a filled CellStyle</returns>
        public static CellStyle CreateFrom(CellStyleData data)
        {
            // A null record is rejected before anything is built. The exception's message and
            // parameter caption both come from localized resources.
            if (data == null)
            {
                throw new ArgumentException(
                                ResourceStrings.QuickKeys_CellStyleDataNull,
                                ResourceStrings.QuickKeys_CellStyleDataParamCaption);
            }

            // Null color data is replaced by a black record (RGB 0,0,0, full alpha, ItemType 0,
            // TintAndShade 1.0) before conversion, so the converter never receives null. The same
            // lambda serves font, fill and all four border colors.
            Func<ColorEntitySettingsData, ColorEntity> getColorEntity = delegate(ColorEntitySettingsData entityData)
            {
                if (entityData != null)
                {
                    return ColorEntity.CreateFromColorEntitySettingsData(entityData);
                }
                else
                {
                    return ColorEntity.CreateFromColorEntitySettingsData(
                        new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0),
                            ItemType = 0,
                            TintAndShade = 1.0
                        }
                        );
                }
            };
            // A new CellStyle already holds concrete sub-styles, so the steps below only overwrite
            // their properties and never replace a sub-style.
            CellStyle newStyle = new CellStyle();

            var numFormatIface = newStyle.NumberFormatStyle;
            // The cast gives write access through the concrete class. For a freshly built
            // CellStyle it succeeds, so the null check only matters if the field types change.
            var numFormatStyle = numFormatIface as CellNumberFormatStyle;
            if (numFormatStyle != null)
            {
                numFormatStyle.Format = data.NumberFormat;
            }

            var alignmentIface = newStyle.AlignmentStyle;
            var alignmentStyle = alignmentIface as CellAlignmentStyle;
            if (alignmentStyle != null)
            {
                // Alignment attributes map one to one by name, including Orientation and Indent,
                // which DefaultCellStyle sets to 0.
                alignmentStyle.HorizontalAlignment = data.HorizontalAlignment;
                alignmentStyle.VerticalAlignment = data.VerticalAlignment;
                alignmentStyle.WrapText = data.WrapText;
                alignmentStyle.MergeCells = data.MergeCells;
                alignmentStyle.ShrinkToFit = data.ShrinkToFit;
                alignmentStyle.TextDirection = data.TextDirection;
                alignmentStyle.Orientation = data.Orientation;
                alignmentStyle.Indent = data.Indent;
            }

            var fontIface = newStyle.Font;
            var fontStyle = fontIface as CellFontStyle;
            if (fontStyle != null)
            {
                // Scalar font attributes are assigned straight from the record's Settable
                // properties, keeping both value and flag.
                fontStyle.Strikethrough = data.Strikethrough;
                
                // The color is always converted, whatever the flag, and IsSet is copied
                // separately. For example, FontColor with IsSet false and Value null yields a
                // Settable holding the black entity with IsSet still false.
                fontStyle.Color = new Settable<ColorEntity>()
                    {
                        Value = getColorEntity(data.FontColor.Value),
                        IsSet = data.FontColor.IsSet
                    };

                // Fill color lives on the font sub-style here, while CellStyleData keeps it as its
                // own field next to the border fields.
                fontStyle.FillColor = new Settable<ColorEntity>()
                    {
                        Value = getColorEntity(data.FillColor.Value),
                        IsSet = data.FillColor.IsSet
                    };
                    
                // CellStyleData.Font holds the font name and becomes FontName here. FontStyle
                // carries the separate FontDecorationStyle value.
                fontStyle.FontName = data.Font;
                
                fontStyle.FontStyle = data.FontStyle;
                
                fontStyle.FontSize = data.FontSize;
                fontStyle.Underline = data.Underline;
                fontStyle.Bold = data.Bold;
                fontStyle.Italics = data.Italics;
            }

            // The border sub-style is reached the same way, through a cast of the interface getter
            // to the concrete class.
            var borderIface = newStyle.CellBorder;
            var cellBorder = borderIface as CellBorderStyle;
            if (cellBorder != null)
            {
                // The record stores each border side as three loose values plus a bool flag. Here
                // they are regrouped into one BorderStyleItem inside a Settable whose IsSet comes
                // from that flag. The item is built even when the flag is false, so an unset side
                // still carries a color, line style and weight.
                cellBorder.BorderTop = new Settable<IBorderStyleItem>()
                    {
                        Value = new BorderStyleItem()
                        {
                            BorderColorEntity = getColorEntity(data.BorderColorTop),
                            BorderStyle = data.BorderStyleTop,
                            BorderWeight = data.BorderWeightTop
                        },
                        IsSet = data.IsTopBorderSet
                    };
                
                // Bottom side, using the same regrouping: BorderColorBottom, BorderStyleBottom and
                // BorderWeightBottom, gated by IsBottomBorderSet.
                cellBorder.BorderBottom = new Settable<IBorderStyleItem>()
                    {
                        Value = new BorderStyleItem()
                        {
                            BorderColorEntity = getColorEntity(data.BorderColorBottom),
                            BorderStyle = data.BorderStyleBottom,
                            BorderWeight = data.BorderWeightBottom
                        },
                        IsSet = data.IsBottomBorderSet
                    };
                
                // Left side, using the same regrouping. Each side reads only its own three fields
                // and flag, so a typo in one side's field names would silently mix two sides.
                cellBorder.BorderLeft = new Settable<IBorderStyleItem>()
                    {
                        Value = new BorderStyleItem()
                        {
                            BorderColorEntity = getColorEntity(data.BorderColorLeft),
                            BorderStyle = data.BorderStyleLeft,
                            BorderWeight = data.BorderWeightLeft
                        },
                        IsSet = data.IsLeftBorderSet
                    };
                
                // Right side, completing the four sides. They are independent, so their order here
                // has no effect on the result.
                cellBorder.BorderRight = new Settable<IBorderStyleItem>()
                    {
                        Value = new BorderStyleItem()
                        {
                            BorderColorEntity = getColorEntity(data.BorderColorRight),
                            BorderStyle = data.BorderStyleRight,
                            BorderWeight = data.BorderWeightRight
                        },
                        IsSet = data.IsRightBorderSet
                    };
            }
            
            // Cell size sits in its own sub-style, separate from the alignment and font
            // attributes.
            var sizeIface = newStyle.SizeStyle;
            var sizeStyle = sizeIface as CellSizeStyle;
            if (sizeStyle != null)
            {
                // The sizes are rewrapped in new Settable instances with the same value and flag,
                // so the style never holds the record's Settable objects. For example, ColumnWidth
                // 8.43 with IsSet true becomes a new Settable holding 8.43 and true.
                sizeStyle.ColumnWidth = new Settable<double>()
                    {
                        Value = data.ColumnWidth.Value,
                        IsSet = data.ColumnWidth.IsSet
                    };
                
                sizeStyle.RowHeight = new Settable<double>()
                    {
                        Value = data.RowHeight.Value,
                        IsSet = data.RowHeight.IsSet
                    };
            }
            
            return newStyle;
        }

        // This is the empty style, which is used as a fall through element and as a start point for all our other format nodes.
        // Pretty much everything should feed from here.
        public static CellStyleData DefaultCellStyle
        {
            get
            {
                // Each read builds a new record with a new Id (a Guid in "N" form: 32 hex digits,
                // no hyphens). Two reads therefore differ by Id, and changing one record leaves
                // later reads unaffected. Plain values are assigned to the Settable properties
                // through an implicit conversion. The string cast on NumberFormat makes null go
                // through that conversion instead of leaving the property itself null. CopyOf and
                // the four border flags are not assigned, so they keep their defaults, null and
                // false. A style built from this record therefore has every border unset even
                // though each side's color, line style and weight are filled in.
                return new CellStyleData()
                {
                    Name = "Default Style",
                    Id = Guid.NewGuid().ToString("N"),
                    HorizontalAlignment = ExcelHAlign.xlLeft,
                    MergeCells = ExcelYesNoGuess.xlNo,
                    ShrinkToFit = ExcelYesNoGuess.xlNo,
                    WrapText = ExcelYesNoGuess.xlNo,
                    TextDirection = TextDirection.xlContext,
                    VerticalAlignment = ExcelVAlign.xlCenter,

                    Strikethrough = ExcelYesNoGuess.xlNo,
                    Bold = ExcelYesNoGuess.xlNo,
                    Italics = ExcelYesNoGuess.xlNo,

                    BorderColorLeft = new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0), 
                            ItemType = 0, 
                            TintAndShade = 1.0 
                        },
                    BorderColorRight = new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0), 
                            ItemType = 0, 
                            TintAndShade = 1.0 
                        },
                    BorderColorTop = new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0), 
                            ItemType = 0, 
                            TintAndShade = 1.0 
                        },
                    BorderColorBottom = new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0), 
                            ItemType = 0, 
                            TintAndShade = 1.0 
                        },
                    BorderStyleBottom = ExcelLineStyle.xlContinuous,
                    BorderStyleLeft = ExcelLineStyle.xlContinuous,
                    BorderStyleRight = ExcelLineStyle.xlContinuous,
                    BorderStyleTop = ExcelLineStyle.xlContinuous,
                    BorderWeightBottom = ExcelBorderWeight.xlMedium,
                    BorderWeightLeft = ExcelBorderWeight.xlMedium,
                    BorderWeightRight = ExcelBorderWeight.xlMedium,
                    BorderWeightTop = ExcelBorderWeight.xlMedium,
                    Font = "Arial",
                    FontColor = new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0), 
                            ItemType = 0, 
                            TintAndShade = 1.0 
                        },
                    FillColor = new ColorEntitySettingsData() 
                        { 
                            Color = Color.FromArgb(0,0,0), 
                            ItemType = 0, 
                            TintAndShade = 1.0 
                        },
                    FontStyle = FontDecorationStyle.Regular,
                    Indent = 0,
                    NumberFormat = (string)null,
                    Orientation = 0,
                    FontSize = 12,
                    Underline = ExcelUnderlineStyle.xlUnderlineStyleNone,
                    ColumnWidth = 8.43,  //default column width
                    RowHeight = 15.00 //default row height
                };                
            }
        }

        /// <summary>
        /// Creates a CellStyleData from a CustomCellStyleDescriptor.
        /// </summary>
        /// <param name="descriptor">The descriptor.</param>
        /// <returns>a filled CellStyleData</returns>
        public static CellStyleData CreateFrom(CustomCellStyleDescriptor descriptor)
        {
            // The reverse of getColorEntity, but without a fallback: a null entity maps to null
            // data, and ItemType is stored as its int value. Round trip: a null font color here
            // becomes null data, which CreateFrom(CellStyleData) later turns into black.
            Func<ColorEntity, ColorEntitySettingsData> createData = delegate(ColorEntity colorEntity)
            {
                if (colorEntity != null)
                {
                    return new ColorEntitySettingsData()
                    {
                        Color = colorEntity.Color,
                        TintAndShade = colorEntity.TintAndShade,
                        ItemType = (int)colorEntity.ItemType
                    };
                }
                else
                {
                    return null;
                }
            };

            // The record takes Id, Name and CopyOf from the descriptor, so it keeps the
            // descriptor's identity instead of getting a new Guid as DefaultCellStyle does. Scalar
            // attributes pass through CloneToSettable. Each border side is split back into a bool
            // flag plus plain style, weight and color fields, dropping the Settable wrapper the
            // style uses. Font and fill colors keep a Settable whose value goes through createData
            // and whose flag is copied.
            return new CellStyleData
            {
                Id = descriptor.Id,
                Name = descriptor.Name,
                CopyOf = descriptor.CopyOf,
                            
                HorizontalAlignment = descriptor.Style.AlignmentStyle.HorizontalAlignment.CloneToSettable(),
                VerticalAlignment = descriptor.Style.AlignmentStyle.VerticalAlignment.CloneToSettable(),
                WrapText = descriptor.Style.AlignmentStyle.WrapText.CloneToSettable(),
                MergeCells = descriptor.Style.AlignmentStyle.MergeCells.CloneToSettable(),
                ShrinkToFit = descriptor.Style.AlignmentStyle.ShrinkToFit.CloneToSettable(),
                TextDirection = descriptor.Style.AlignmentStyle.TextDirection.CloneToSettable(),

                Strikethrough = descriptor.Style.Font.Strikethrough.CloneToSettable(),
                Bold = descriptor.Style.Font.Bold.CloneToSettable(),
                Italics = descriptor.Style.Font.Italics.CloneToSettable(),

                IsBottomBorderSet = descriptor.Style.CellBorder.BorderBottom.IsSet,
                IsTopBorderSet = descriptor.Style.CellBorder.BorderTop.IsSet,
                IsLeftBorderSet = descriptor.Style.CellBorder.BorderLeft.IsSet,
                IsRightBorderSet = descriptor.Style.CellBorder.BorderRight.IsSet,

                BorderColorBottom = createData(descriptor.Style.CellBorder.BorderBottom.Value.BorderColorEntity),
                BorderColorLeft = createData(descriptor.Style.CellBorder.BorderLeft.Value.BorderColorEntity),
                BorderColorRight = createData(descriptor.Style.CellBorder.BorderRight.Value.BorderColorEntity),
                BorderColorTop = createData(descriptor.Style.CellBorder.BorderTop.Value.BorderColorEntity),

                BorderStyleBottom = descriptor.Style.CellBorder.BorderBottom.Value.BorderStyle,
                BorderStyleLeft = descriptor.Style.CellBorder.BorderLeft.Value.BorderStyle,
                BorderStyleRight = descriptor.Style.CellBorder.BorderRight.Value.BorderStyle,
                BorderStyleTop = descriptor.Style.CellBorder.BorderTop.Value.BorderStyle,
                
                BorderWeightBottom = descriptor.Style.CellBorder.BorderBottom.Value.BorderWeight,
                BorderWeightLeft = descriptor.Style.CellBorder.BorderLeft.Value.BorderWeight,
                BorderWeightRight = descriptor.Style.CellBorder.BorderRight.Value.BorderWeight,
                BorderWeightTop = descriptor.Style.CellBorder.BorderTop.Value.BorderWeight,

                FillColor = new Settable<ColorEntitySettingsData>()
                    {
                        Value = createData(descriptor.Style.Font.FillColor.Value),
                        IsSet = descriptor.Style.Font.FillColor.IsSet
                    },
                Font = descriptor.Style.Font.FontName.CloneToSettable(),
                
                FontColor = new Settable<ColorEntitySettingsData>()
                    {
                        Value = createData(descriptor.Style.Font.Color.Value),
                        IsSet = descriptor.Style.Font.Color.IsSet
                    },
                FontStyle = descriptor.Style.Font.FontStyle.CloneToSettable(),
                
                Indent = descriptor.Style.AlignmentStyle.Indent.CloneToSettable(),
                NumberFormat = descriptor.Style.NumberFormatStyle.Format.CloneToSettable(),
                Orientation = descriptor.Style.AlignmentStyle.Orientation.CloneToSettable(),

                FontSize = descriptor.Style.Font.FontSize.CloneToSettable(),
                Underline = descriptor.Style.Font.Underline.CloneToSettable(),

                ColumnWidth = descriptor.Style.SizeStyle.ColumnWidth.CloneToSettable(),
                RowHeight = descriptor.Style.SizeStyle.RowHeight.CloneToSettable()
            };
                                                
        }

        /// <summary>
        /// Clones a cell style into a new CellStyle.
        /// </summary>
        /// <param name="styleToClone">The style to clone.</param>
        /// <returns>a new CellStyle, which is a clone of the input style</returns>
        public static CellStyle CloneCellStyle(ICellStyle styleToClone)
        {
            // A null source is rejected with an ArgumentException before a new style is built.
            if (styleToClone == null)
            {
                throw new ArgumentException(
                                ResourceStrings.QuickKeys_CellStyleCloneParamCaption,
                                ResourceStrings.QuickKeys_CellStyleCloneParamCaption);
            }

            // Color entities are copied through ColorEntity.CloneColorEntity, and null stays null.
            // Unlike CreateFrom(CellStyleData), no black fallback is substituted, so a missing
            // color in the source stays missing in the clone.
            Func<ColorEntity, ColorEntity> clone = delegate(ColorEntity entityToClone)
            {
                if (entityToClone != null)
                {
                    return ColorEntity.CloneColorEntity(entityToClone);
                }
                else
                {
                    return null;
                }
            };

            // The source may be any ICellStyle implementation, but the result is always a
            // CellStyle built on its own concrete sub-styles.
            var style = new CellStyle();

            // Copy NumberFormat attributes.
            var numFormatIface = style.NumberFormatStyle;
            var numFormatStyle = numFormatIface as CellNumberFormatStyle;
            if (numFormatStyle != null)
            {
                // Each Settable attribute goes through its own Clone method rather than sharing
                // the source's Settable instance.
                numFormatStyle.Format = styleToClone.NumberFormatStyle.Format.Clone();
            }

            // Copy Alignment attributes.
            var alignmentIface = style.AlignmentStyle;
            var alignmentStyle = alignmentIface as CellAlignmentStyle;
            if (alignmentStyle != null)
            {
                // All eight alignment attributes are cloned one by one. An attribute added to the
                // alignment sub-style would be left at its default unless it is added here too.
                alignmentStyle.HorizontalAlignment = styleToClone.AlignmentStyle.HorizontalAlignment.Clone();
                alignmentStyle.VerticalAlignment = styleToClone.AlignmentStyle.VerticalAlignment.Clone();
                alignmentStyle.WrapText = styleToClone.AlignmentStyle.WrapText.Clone();
                alignmentStyle.MergeCells = styleToClone.AlignmentStyle.MergeCells.Clone();
                alignmentStyle.ShrinkToFit = styleToClone.AlignmentStyle.ShrinkToFit.Clone();
                alignmentStyle.TextDirection = styleToClone.AlignmentStyle.TextDirection.Clone();
                alignmentStyle.Orientation = styleToClone.AlignmentStyle.Orientation.Clone();
                alignmentStyle.Indent = styleToClone.AlignmentStyle.Indent.Clone();
            }

            // Copy Font attributes.
            var fontIface = style.Font;
            var fontStyle = fontIface as CellFontStyle;
            if (fontStyle != null)
            {
                // Unlike CreateFrom(CellStyleData), which assigns Bold and Italics last, these are
                // cloned first. The order of these independent assignments has no effect on the
                // result.
                fontStyle.Strikethrough = styleToClone.Font.Strikethrough.Clone();
                fontStyle.Bold = styleToClone.Font.Bold.Clone();
                fontStyle.Italics = styleToClone.Font.Italics.Clone();

                // Colors are rebuilt as new Settable wrappers so that the entity inside can pass
                // through the null-aware clone above. IsSet is carried over unchanged.
                fontStyle.Color = new Settable<ColorEntity>()
                {
                    Value = clone(styleToClone.Font.Color.Value),
                    IsSet = styleToClone.Font.Color.IsSet
                };

                fontStyle.FillColor = new Settable<ColorEntity>()
                {
                    Value = clone(styleToClone.Font.FillColor.Value),
                    IsSet = styleToClone.Font.FillColor.IsSet
                };
                
                // The remaining font attributes use Settable.Clone like the scalar attributes
                // above.
                fontStyle.FontName = styleToClone.Font.FontName.Clone();
                fontStyle.FontStyle = styleToClone.Font.FontStyle.Clone();
                fontStyle.FontSize = styleToClone.Font.FontSize.Clone();
                fontStyle.Underline = styleToClone.Font.Underline.Clone();
            }

            // Copy cell border attributes.
            var borderIface = style.CellBorder;
            var cellBorder = borderIface as CellBorderStyle;
            if (cellBorder != null)
            {
                // Each border side gets a new BorderStyleItem: the color is cloned, the line style
                // and weight are assigned directly, and the side's IsSet flag is kept. The
                // source's border item must be non-null even when IsSet is false, because its
                // members are read unconditionally.
                cellBorder.BorderTop = new Settable<IBorderStyleItem>()
                {
                    Value = new BorderStyleItem()
                    {
                        BorderColorEntity = clone(styleToClone.CellBorder.BorderTop.Value.BorderColorEntity),
                        BorderStyle = styleToClone.CellBorder.BorderTop.Value.BorderStyle,
                        BorderWeight = styleToClone.CellBorder.BorderTop.Value.BorderWeight
                    },
                    IsSet = styleToClone.CellBorder.BorderTop.IsSet
                };
                
                // Bottom side, handled with the same pattern as the top side.
                cellBorder.BorderBottom = new Settable<IBorderStyleItem>()
                {
                    Value = new BorderStyleItem()
                    {
                        BorderColorEntity = clone(styleToClone.CellBorder.BorderBottom.Value.BorderColorEntity),
                        BorderStyle = styleToClone.CellBorder.BorderBottom.Value.BorderStyle,
                        BorderWeight = styleToClone.CellBorder.BorderBottom.Value.BorderWeight
                    },
                    IsSet = styleToClone.CellBorder.BorderBottom.IsSet
                };
                
                // Right side, handled with the same pattern. The sides are written in a different
                // order than in CreateFrom, which does not change the result.
                cellBorder.BorderRight = new Settable<IBorderStyleItem>()
                {
                    Value = new BorderStyleItem()
                    {
                        BorderColorEntity = clone(styleToClone.CellBorder.BorderRight.Value.BorderColorEntity),
                        BorderStyle = styleToClone.CellBorder.BorderRight.Value.BorderStyle,
                        BorderWeight = styleToClone.CellBorder.BorderRight.Value.BorderWeight
                    },
                    IsSet = styleToClone.CellBorder.BorderRight.IsSet
                };
                
                // Left side, completing the four borders.
                cellBorder.BorderLeft = new Settable<IBorderStyleItem>()
                {
                    Value = new BorderStyleItem()
                    {
                        BorderColorEntity = clone(styleToClone.CellBorder.BorderLeft.Value.BorderColorEntity),
                        BorderStyle = styleToClone.CellBorder.BorderLeft.Value.BorderStyle,
                        BorderWeight = styleToClone.CellBorder.BorderLeft.Value.BorderWeight
                    },
                    IsSet = styleToClone.CellBorder.BorderLeft.IsSet
                };
            }

            // Copy Cell Size attributes.
            var sizeIface = style.SizeStyle;
            var sizeStyle = sizeIface as CellSizeStyle;
            if (sizeStyle != null)
            {
                // Sizes copy through Clone like the other scalar attributes, which keeps value and
                // flag together.
                sizeStyle.ColumnWidth = styleToClone.SizeStyle.ColumnWidth.Clone();
                sizeStyle.RowHeight = styleToClone.SizeStyle.RowHeight.Clone();
            }

            return style;
        }
    }

}
