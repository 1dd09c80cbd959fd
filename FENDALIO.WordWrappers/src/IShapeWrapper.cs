/*
 * Exposes a Word shape through wrapper objects: its document and application, formatting
 * sub-wrappers for fill, line, picture, wrap, OLE and shadow, its position and rotation, where it
 * sits (header or footer, footnote, endnote), and a string tag store keyed by tag name. It is
 * disposable, so callers release it when done.
 */
using FENDALIO.Logging;
using FENDALIO.OfficeWrappers;
using FENDALIO.WindowsHelper;
using Microsoft.Office.Interop.Word;
using System;

namespace FENDALIO.WordWrappers
{
    public interface IShapeWrapper : IDisposable
    {
        DocumentWrapper Document { get; }
        ApplicationWrapper Application { get; }

        // Specific properties of special type of shape

        FillFormatWrapper Fill { get; }
        LineFormatWrapper Line { get; }
        PictureFormatWrapper PictureFormat { get; } // If type of shape is picture
        WrapFormatWrapper WrapFormat { get; }
        OLEFormatWrapper OLEFormat { get; } // if type of shape is Object, difference than InlineShape
        ShadowWrapper Shadow { get; }

        // Common Properties        
        float Rotation { get; set; }
        int PageNumber { get; }
        /// <summary>
        /// ShapeTags reads the object tag id out of this text, so overwriting it can drop or change
        /// that id.
        /// </summary>
        string AlternativeText { get; set; }
        string ObjectTagId { get; }

        void SetTag(string tagName, string tagValue);
        void DeleteTag(string tagName);
        string GetTag(string tagName);
        bool ContainsTag(string tagName);
        /// <summary>
        /// Try-form of ContainsTag plus GetTag: reports presence and hands back the value through
        /// the out parameter.
        /// </summary>
        bool TryGetTag(string tagName, out string linkInfo);

        bool InHeaderOrFooter { get; }
        bool InFootnote { get; }
        bool InEndnote { get; }
        RangeWrapper Range { get; }
        WordEnums.WordRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        WordEnums.WordRelativeVerticalPosition RelativeVerticalPosition { get; set; }


        void Select();
    }
}
