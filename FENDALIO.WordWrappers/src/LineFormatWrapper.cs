/*
 * Wraps a Word LineFormat, the outline settings of a shape or chart element, and obtains instances
 * through CreateWrapper's pool. It forwards dash style, line style, visibility, weight and
 * transparency to Word, converting the project's enums to and from the Office core Mso types by
 * numeric value.
 */
using System.Windows.Forms;
using FENDALIO.ComWrappers;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers;
using MITEZA.Utilities;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
   public class LineFormatWrapper : ComWrapper<DocWord.LineFormat>
   {
      public static LineFormatWrapper CreateWrapper(DocWord.LineFormat wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(LineFormatWrapper)) as LineFormatWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new LineFormatWrapper(wrappedObject);
         }

         return wrapper;
      }

      private LineFormatWrapper(DocWord.LineFormat wrappedObject)
         : base(wrappedObject)
      {
      }

      /// <summary>
      /// Color and ForeColor both wrap Word's ForeColor, so they give equivalent wrappers over the
      /// same Word object.
      /// </summary>
      public ColorFormatWrapper Color { get { return ColorFormatWrapper.CreateWrapper(this.WrappedObject.ForeColor); } }
      public OfficeWrapperEnums.LineDashStyle DashStyle { get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.LineDashStyle)WrappedObject.DashStyle; } set { WrappedObject.DashStyle = (Microsoft.Office.Core.MsoLineDashStyle)value; } }
      public OfficeWrapperEnums.LineStyle Style { get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.LineStyle)WrappedObject.Style; } set { WrappedObject.Style = (Microsoft.Office.Core.MsoLineStyle)value; } }

      public OfficeWrapperEnums.TriState Visible { get { return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.Visible; } set { WrappedObject.Visible = (Microsoft.Office.Core.MsoTriState)value; } }

      /// <summary>
      /// Weight is in points, as Word reports it.
      /// </summary>
      public float Weight { get { return WrappedObject.Weight; } set { WrappedObject.Weight = value; } }

      /// <summary>
      /// Passed through unchecked, so Word's own range applies, from 0 for opaque to 1 for fully
      /// clear.
      /// </summary>
      public float Transparency { get { return WrappedObject.Transparency; } set { WrappedObject.Transparency = value; } }
      public ColorFormatWrapper ForeColor { get { return ColorFormatWrapper.CreateWrapper(this.WrappedObject.ForeColor); } }

   }
}
