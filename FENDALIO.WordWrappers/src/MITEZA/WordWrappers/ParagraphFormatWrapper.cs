/*
 * Wraps a Word interop ParagraphFormat so callers can read and set paragraph spacing, indents,
 * alignment and line-spacing rule through the wrapper library's own types. Callers obtain
 * instances only through CreateWrapper, because the constructor is private. CreateWrapper reuses a
 * wrapper from WrapperPoolsManager when one is available and otherwise builds a new one. Every
 * property reads or writes straight through to WrappedObject. The enum properties convert between
 * the wrapper enums and Word's Wd enums by casting their values.
 */
using System.Diagnostics.CodeAnalysis;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using Microsoft.Office.Interop.Word;
using FENDALIO.WordWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

// ReSharper disable ReferenceEqualsWithValueType
namespace MITEZA.WordWrappers
{
    public class ParagraphFormatWrapper:ComWrapper<ParagraphFormat>
    {
        public static ParagraphFormatWrapper CreateWrapper(ParagraphFormat wrappedObject)
        {
            // If the pool returns nothing, or an object of some other type, the pattern match
            // fails and the else branch builds a new wrapper.
            if ((WrapperPoolsManager.GetWrapper(typeof(ParagraphFormatWrapper)) is ParagraphFormatWrapper returnValue))
            {
                // A pooled wrapper is bound to the new COM object through Initialize instead of
                // being constructed again.
                returnValue.Initialize(wrappedObject);
            }
            else
            {
                returnValue = new ParagraphFormatWrapper(wrappedObject);
            }

            return returnValue;
        }

        private ParagraphFormatWrapper(ParagraphFormat wrappedObject)
            :base(wrappedObject)
        { }

        public float LineSpacing
        {
            get
            {
                return WrappedObject.LineSpacing;
            }
            set
            {
                WrappedObject.LineSpacing = value;
            }
        }

        public float SpaceBefore
        {
            get
            {
                return WrappedObject.SpaceBefore;
            }
            set
            {
                WrappedObject.SpaceBefore = value;
            }
        }

        public float SpaceAfter
        {
            get
            {
                return WrappedObject.SpaceAfter;
            }
            set
            {
                WrappedObject.SpaceAfter = value;
            }
        }

        public OfficeWrapperEnums.WordLineSpacing LineSpacingRule
        {
            get
            {
                // The cast maps values one-to-one with no range check, so a Word value that has no
                // matching wrapper member comes back as an undefined enum value.
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordLineSpacing)WrappedObject.LineSpacingRule;
            }
            set
            {
                // This is the reverse cast, and it is unchecked in the same way, so any wrapper
                // value is passed to Word unchanged.
                WrappedObject.LineSpacingRule = (Microsoft.Office.Interop.Word.WdLineSpacing)value;
            }
        }

        public float LeftIndent
        {
            get
            {
                return WrappedObject.LeftIndent;
            }
            set
            {
                WrappedObject.LeftIndent = value;
            }
        }

        public float RightIndent
        {
            get
            {
                return WrappedObject.RightIndent;
            }
            set
            {
                WrappedObject.RightIndent = value;
            }
        }

        public OfficeWrapperEnums.WordParagraphAlignment Alignment
        {
            get
            {
                return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.WordParagraphAlignment)WrappedObject.Alignment;
            }
            set
            {
                WrappedObject.Alignment = (Microsoft.Office.Interop.Word.WdParagraphAlignment)value;
            }
        }

        /// <summary>
        /// Each read calls ShadingWrapper.CreateWrapper on the current Shading object, so every
        /// access yields a wrapper obtained anew.
        /// </summary>
        public ShadingWrapper Shading => ShadingWrapper.CreateWrapper(WrappedObject.Shading);
    }
}
