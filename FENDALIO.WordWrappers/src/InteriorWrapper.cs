/*
 * Wraps the Interior fill area of a Word chart element for IInterior and turns Word's loosely
 * typed object values into .NET types. Colors convert between OLE integers and
 * System.Drawing.Color: a DBNull read gives Color.Empty, and writing an empty Color is ignored.
 * The nullable index properties read DBNull, or any failure while reading, as null. Their setters
 * skip null and discard exceptions, so a write that Word refuses leaves no trace.
 */
using System;
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers;
using System.Drawing;
using MITEZA.Utilities;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
   public class InteriorWrapper : ComWrapper<DocWord.Interior>, IInterior
   {
      public static InteriorWrapper CreateWrapper(DocWord.Interior wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(InteriorWrapper)) as InteriorWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new InteriorWrapper(wrappedObject);
         }

         return wrapper;
      }

      private InteriorWrapper(DocWord.Interior wrappedObject)
         : base(wrappedObject)
      {
      }

      /// <summary>
      /// Both sides go through Convert.ToInt32 because ColorIndex arrives as an untyped object.
      /// IsColorIndexNull tests for the DBNull case separately.
      /// </summary>
      public bool IsColorIndexNone()
      {
         return (Convert.ToInt32(this.WrappedObject.ColorIndex) == Convert.ToInt32(DocWord.XlColorIndex.xlColorIndexNone));
      }
      /// <summary>
      /// Tests the raw value for DBNull without converting it.
      /// </summary>
      public bool IsColorIndexNull()
      {
         return (this.WrappedObject.ColorIndex is System.DBNull);
      }
      public Color Color
      {
         get
         {
            Color color = Color.Empty;
            // A DBNull value yields Color.Empty. For example, an OLE value of 255 gives a color
            // with red 255 and green and blue 0, since OLE keeps red in the low byte.
            if (! Convert.IsDBNull(this.WrappedObject.Color))
            {
               color = ColorTranslator.FromOle(Convert.ToInt32(this.WrappedObject.Color));
            }
            return color;
         }
         set
         {
            // Writing Color.Empty is ignored, so an empty result from the getter can be written
            // back without changing Word.
            if (value != Color.Empty)
            {
               this.WrappedObject.Color = ColorTranslator.ToOle(value);
            }
         }
      }
      public OfficeWrapperEnums.ExcelColorIndex? PatternColorIndex
      {
         get
         {
            OfficeWrapperEnums.ExcelColorIndex? r;
            try
            {
               // The unboxing cast to the enum works only when Word hands back an int. Any other
               // type throws, is caught, and the result is null.
               r = (Convert.IsDBNull(this.WrappedObject.PatternColorIndex) ? (OfficeWrapperEnums.ExcelColorIndex?)null : (OfficeWrapperEnums.ExcelColorIndex)this.WrappedObject.PatternColorIndex);
            }
            catch
            {
               r = null;
            }

            return r;
         }
         set
         {
            try
            {
               if (value.HasValue)
               {
                  // The nullable is passed as its boxed enum value, and any exception from Word is
                  // discarded.
                  this.WrappedObject.PatternColorIndex = value;
               }
            }
            catch
            {
            }
         }
      }
      public OfficeWrapperEnums.ExcelColorIndex? ColorIndex
      {
         get
         {
            OfficeWrapperEnums.ExcelColorIndex? r;
            try
            {
               r = (Convert.IsDBNull(this.WrappedObject.ColorIndex) ? (OfficeWrapperEnums.ExcelColorIndex?)null : (OfficeWrapperEnums.ExcelColorIndex)this.WrappedObject.ColorIndex);
            }
            catch
            {
               r = null;
            }

            return r;
         }
         set
         {
            try
            {
               if (value.HasValue)
               {
                  this.WrappedObject.ColorIndex = value;
               }
            }
            catch
            {
            }
         }
      }
      /// <summary>
      /// Follows the same DBNull and Color.Empty rules as Color.
      /// </summary>
      public Color PatternColor
      {
         get
         {
            Color color = Color.Empty;
            if (!Convert.IsDBNull(this.WrappedObject.PatternColor))
            {
               color = ColorTranslator.FromOle(Convert.ToInt32(this.WrappedObject.PatternColor));
            }
            return color;
         }
         set
         {
            if (value != Color.Empty)
            {
               this.WrappedObject.PatternColor = ColorTranslator.ToOle(value);
            }
         }
      }
      /// <summary>
      /// Kept as a raw object with no conversion. DBNull and read failures become null, and setting
      /// null does nothing.
      /// </summary>
      public object InvertIfNegative
      {
         get
         {
            try
            {
               return (Convert.IsDBNull(this.WrappedObject.InvertIfNegative) ? null : this.WrappedObject.InvertIfNegative);
            }
            catch
            {
               return null;
            }
         }
         set
         {
            try
            {
               if (value != null)
               {
                  this.WrappedObject.InvertIfNegative = value;
               }
            }
            catch
            {
            }
         }
      }
   }
}
