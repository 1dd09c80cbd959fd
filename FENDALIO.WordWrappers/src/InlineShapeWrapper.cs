/*
 * Wraps a Word InlineShape as a ShapeWrapper, so shared shape code can treat inline pictures,
 * charts and SmartArt alike. CreateWrapper reuses pooled instances, and the Initialize override
 * clears the held alternative text before reuse. Location queries open a RangeWrapper over the
 * shape and dispose it once the answer is read. Alternative text lives in one field that every
 * read or write of AlternativeText refreshes and that CachedAlternativeText reuses.
 */
using Microsoft.Office.Interop.Word;
using System;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using FENDALIO.OfficeWrappers;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
   public class InlineShapeWrapper : ShapeWrapper<DocWord.InlineShape>, FENDALIO.OfficeWrappers.IShape<ChartWrapper>
   {
      // For optimization purpose, caching alternative text
      private string _cachedAlternativeText = null;

      public static InlineShapeWrapper CreateWrapper(DocWord.InlineShape wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(InlineShapeWrapper)) as InlineShapeWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new InlineShapeWrapper(wrappedObject);
         }

         return wrapper;
      }

      /// <summary>
      /// The cached alternative text is cleared, so a reused wrapper never returns the value of a
      /// shape it wrapped earlier.
      /// </summary>
      protected override void Initialize()
      {
         _cachedAlternativeText = null;
         base.Initialize();
      }

      public override void Dispose()
      {
         // Note:
         // _cachedAlternativeText does not need disposing or any special consideration not in the parent class!
         base.Dispose();
      }

      /// <summary>
      /// Protected rather than private, so derived shape wrappers can build on it.
      /// </summary>
      protected InlineShapeWrapper(DocWord.InlineShape wrappedObject)
         : base(wrappedObject)
      {
      }

      //returns the object - raw format - when it is really needed
      public InlineShape GetUnsafeInlineShapeWrapper()
      {
         return this.WrappedObject;
      }
      public override ApplicationWrapper Application
      {
         get
         {
            return ApplicationWrapper.CreateWrapper(this.WrappedObject.Application);
         }
      }
      public override RangeWrapper Range
      {
         get
         {
            return RangeWrapper.CreateWrapper(this.WrappedObject.Range);
         }
      }

      public TextEffectWrapper TextEffect
      {
         get
         {
            return TextEffectWrapper.CreateWrapper(this.WrappedObject.TextEffect);
         }
      }

      /// <summary>
      /// The using block disposes the temporary RangeWrapper as soon as the page number is read,
      /// and each access builds a new one.
      /// </summary>
      public override int PageNumber { get { using (var range = this.Range) { return range.PageNumber; } } }
      public override bool InHeaderOrFooter { get { using (var range = this.Range) { return range.InHeaderFooter; } } }
      public override bool InFootnote { get { using (var range = this.Range) { return range.InFootnote; } } }
      // Overriding public bool InEndnote because there is strange behaviour in Word regarding endnotes
      // Sometimes it returns true even when there is no Endnote
      public override bool InEndnote { get { using (var range = this.Range) { return range.InFootnote; } } }
      /// <summary>
      /// Casts Word's shape type to the project enum by numeric value.
      /// </summary>
      public WordEnums.WordInlineShapeType Type { get { return (WordEnums.WordInlineShapeType)this.WrappedObject.Type; } }
      public float Width { get { return WrappedObject.Width; } set { this.WrappedObject.Width = value; } }
      public float Height { get { return WrappedObject.Height; } set { this.WrappedObject.Height = value; } }

      public float ScaleHeight { get { return WrappedObject.ScaleHeight; } set { this.WrappedObject.ScaleHeight = value; } }

      public float ScaleWidth { get { return WrappedObject.ScaleWidth; } set { this.WrappedObject.ScaleWidth = value; } }

      /// <summary>
      /// Only msoTrue counts as true, and every other tri-state value gives false.
      /// </summary>
      public bool HasSmartArt { get { return WrappedObject.HasSmartArt == Microsoft.Office.Core.MsoTriState.msoTrue; } }

      /// <summary>
      /// Returns the stored text when present and otherwise calls AlternativeText, which fills the
      /// field. A null text from Word leaves the field null, so the next read asks Word again.
      /// </summary>
      public string CachedAlternativeText
      {
         get
         {
            if (_cachedAlternativeText != null)
            {
               return _cachedAlternativeText;
            }

            _cachedAlternativeText = AlternativeText;

            return _cachedAlternativeText;
         }
      }

      // This is the access point to the Alternative text for this inline shape.
      public override string AlternativeText
      {
         get
         {
            // Assigning always, reason: late binding
            _cachedAlternativeText = WrappedObject.AlternativeText;
            return _cachedAlternativeText;
         }
         // The chained assignment stores value in the field and hands the same value to Word, so
         // CachedAlternativeText then returns it without another call.
         set
         {
            // Assigning always, reason: late binding
            WrappedObject.AlternativeText = _cachedAlternativeText = value;
         }
      }

      /// <summary>
      /// TriState and MsoTriState are converted by numeric value in both directions.
      /// </summary>
      public OfficeWrapperEnums.TriState LockAspectRatio
      {
         get
         {
            return (FENDALIO.OfficeWrappers.OfficeWrapperEnums.TriState)WrappedObject.LockAspectRatio;
         }
         set
         {
            WrappedObject.LockAspectRatio = (Microsoft.Office.Core.MsoTriState)value;
         }
      }

      /// <summary>
      /// Asks Word to turn the inline shape into a floating shape and returns that new shape in a
      /// pooled FloatingShapeWrapper.
      /// </summary>
      public FloatingShapeWrapper ConvertToShape()
      {
         return FloatingShapeWrapper.CreateWrapper(WrappedObject.ConvertToShape());
      }

      /// <summary>
      /// Hides the inherited Name and maps it to the shape's Title in Word. Because it uses new
      /// rather than override, code that holds this object as its base type reaches the base Name
      /// instead.
      /// </summary>
      new public string Name
      {
         get
         {
            return this.WrappedObject.Title;
         }
         set
         {
            this.WrappedObject.Title = value;
         }
      }

      #region Chart

      public bool HasChart
      {
         get
         {
            if (this.WrappedObject.HasChart == Microsoft.Office.Core.MsoTriState.msoTrue)
            {
               return true;
            }

            return false;
         }
      }

      public ChartWrapper Chart
      {
         get
         {
            // Reads Word's Chart on every access and does not check HasChart itself.
            return ChartWrapper.CreateWrapper(this.WrappedObject.Chart);
         }
      }

      #endregion Chart

      #region Methods
      /// <summary>
      /// Removes the shape from the document through Word.
      /// </summary>
      public void Delete()
      {
         this.WrappedObject.Delete();
      }
      #endregion
   }
}
