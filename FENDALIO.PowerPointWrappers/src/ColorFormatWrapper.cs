/*
 * Wraps a PowerPoint ColorFormat so a color can be read and set as RGB, scheme color, theme color,
 * tint and brightness. SetColorFormat copies another wrapper's values onto this one.
 * GetUnsafeColorFormat hands out the raw COM object for calls the wrapper does not cover.
 */
using Microsoft.Office.Interop.PowerPoint;
using FENDALIO.ComWrappers;

namespace FENDALIO.PowerPointWrappers
{
   public class ColorFormatWrapper : ComWrapper<ColorFormat>
   {
      public static ColorFormatWrapper CreateWrapper(ColorFormat wrappedObject)
      {
         ColorFormatWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(ColorFormatWrapper)) as ColorFormatWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new ColorFormatWrapper(wrappedObject);
         }
         return wrapper;
      }

      private ColorFormatWrapper(ColorFormat wrappedObject)
         : base(wrappedObject)
      { }

      public int RGB
      {
         get
         {
            return _wrappedObject.RGB;
         }
         set
         {
            _wrappedObject.RGB = value;
         }
      }

      /// <summary>
      /// Type is an auto-property held on the wrapper, not read from the COM object.
      /// </summary>
      public Microsoft.Office.Core.MsoColorType Type { get; }

      public PpColorSchemeIndex SchemeColor
      {
         get { return _wrappedObject.SchemeColor; }
         set { _wrappedObject.SchemeColor = value; }
      }

      public float TintAndShade
      {
         get { return _wrappedObject.TintAndShade; }
         set { _wrappedObject.TintAndShade = value; }
      }

      public Microsoft.Office.Core.MsoThemeColorIndex ObjectThemeColor
      {
         get { return _wrappedObject.ObjectThemeColor; }
         set { _wrappedObject.ObjectThemeColor = value; }
      }

      public float Brightness
      {
         get { return _wrappedObject.Brightness; }
         set { _wrappedObject.Brightness = value; }
      }

      /// <summary>
      /// Returns the wrapped COM object itself rather than a new wrapper, for APIs that take a
      /// ColorFormat directly.
      /// </summary>
      public ColorFormat GetUnsafeColorFormat()
      {
         return _wrappedObject;
      }

      /// <summary>
      /// Copies RGB and TintAndShade unconditionally, then SchemeColor and Brightness only when
      /// they differ. Each value is read from the source through its own getter. ObjectThemeColor
      /// is not copied.
      /// </summary>
      public void SetColorFormat(ColorFormatWrapper colorFormatWrapper)
      {
         // Any exception thrown while copying is caught and discarded. Values assigned before the
         // failing one stay on this format, and the call returns normally.
         try
         {
            RGB = colorFormatWrapper.RGB;
            TintAndShade = colorFormatWrapper.TintAndShade;
            // Because of this comparison, an equal SchemeColor, and likewise an equal Brightness
            // below, is never written back to the COM object.
            if (SchemeColor != colorFormatWrapper.SchemeColor)
            {
               SchemeColor = colorFormatWrapper.SchemeColor;
            }

            if (Brightness != colorFormatWrapper.Brightness)
            {
               Brightness = colorFormatWrapper.Brightness;
            }
         }
         catch
         {}
       }
   }
}
