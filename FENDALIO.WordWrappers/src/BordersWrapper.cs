/*
 * Wraps Word's Borders collection and single Border objects so border settings can be read and
 * changed through this library's enum types. Both wrappers come from pooled CreateWrapper
 * factories. The BordersWrapper indexer produces a BorderWrapper for a given border type, and
 * Toggle uses six of them to flip each border's visibility separately.
 */
namespace FENDALIO.WordWrappers
{
   using FENDALIO.ComWrappers;

   using Word = Microsoft.Office.Interop.Word;

   public class BordersWrapper : ComWrapper<Word.Borders>
   {
      #region Factory Method

      /// <summary>
      /// Reuses a pooled BordersWrapper when the pool yields one; otherwise it wraps the object in
      /// a new instance.
      /// </summary>
      public static BordersWrapper CreateWrapper(Word.Borders wrappedObject)
      {
         BordersWrapper result = WrapperPoolsManager.GetWrapper(typeof(BordersWrapper)) as BordersWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new BordersWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      #region Constructor

      private BordersWrapper(Word.Borders wrappedObject)
         : base(wrappedObject)
      {
      }

      #endregion Constructor

      #region Public Properties

      /// <summary>
      /// Passes Word's integer Enable value through without conversion.
      /// </summary>
      public int Enable
      {
         get { return WrappedObject.Enable; }
         set { WrappedObject.Enable = value; }
      }

      public bool Shadow
      {
         get { return WrappedObject.Shadow; }
         set { WrappedObject.Shadow = value; }
      }

      public BorderWrapper this[WordEnums.WordBorderType borderType]
      {
         get
         {
            // WordBorderType is cast numerically to WdBorderType. Every read creates a
            // BorderWrapper that the caller must dispose, as Toggle does.
            return BorderWrapper.CreateWrapper(WrappedObject[(Microsoft.Office.Interop.Word.WdBorderType)borderType]);
         }
      }

      #endregion Public Properties

      #region Public Methods

      /// <summary>
      /// Toggels the visiblity of all borders.
      /// </summary>
      public void Toggle()
      {
         // Each of the six borders is inverted on its own, so mixed states stay mixed: a visible
         // top and hidden left become a hidden top and visible left. The using blocks dispose all
         // six wrappers after the flips.
         using (BorderWrapper topBorder = this[WordEnums.WordBorderType.wdBorderTop])
         using (BorderWrapper leftBorder = this[WordEnums.WordBorderType.wdBorderLeft])
         using (BorderWrapper rightBorder = this[WordEnums.WordBorderType.wdBorderRight])
         using (BorderWrapper bottomBorder = this[WordEnums.WordBorderType.wdBorderBottom])
         using (BorderWrapper horizontalBorder = this[WordEnums.WordBorderType.wdBorderHorizontal])
         using (BorderWrapper verticalBorder = this[WordEnums.WordBorderType.wdBorderVertical])
         {
            topBorder.ToggleVisibility();
            leftBorder.ToggleVisibility();
            rightBorder.ToggleVisibility();
            bottomBorder.ToggleVisibility();
            horizontalBorder.ToggleVisibility();
            verticalBorder.ToggleVisibility();
         }
      }

      #endregion Public Methods
   }

   public class BorderWrapper : ComWrapper<Word.Border>
   {
      #region Factory Method

      public static BorderWrapper CreateWrapper(Word.Border wrappedObject)
      {
         BorderWrapper result = WrapperPoolsManager.GetWrapper(typeof(BorderWrapper)) as BorderWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new BorderWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      #region Constructors

      private BorderWrapper(Word.Border wrappedObject)
         : base(wrappedObject)
      {
      }

      #endregion Constructors

      #region Public Properties

      public bool Visible
      {
         get { return WrappedObject.Visible; }
         set { WrappedObject.Visible = value; }
      }

      #endregion Public Properties

      #region Public Methods
      /// <summary>
      /// Toggle visibility of this border.
      /// </summary>
      public void ToggleVisibility()
      {
         // Reads Visible and then writes its negation, which takes two separate COM calls.
         Visible = !Visible;
      }
      #endregion Public Methods

      public WordEnums.WordColor Color
      {
         // These casts assume the library's color, line style and line width enums share numeric
         // values with Word's.
         get { return (WordEnums.WordColor)WrappedObject.Color;  }
         set { WrappedObject.Color = (Word.WdColor)value; }
      }

      public WordEnums.WordLineStyle LineStyle
      {
         get { return (WordEnums.WordLineStyle)WrappedObject.LineStyle; }
         set { WrappedObject.LineStyle = (Word.WdLineStyle)value; }
      }

      public WordEnums.WordLineWidth LineWidth
      {
         get { return (WordEnums.WordLineWidth)WrappedObject.LineWidth; }
         set { WrappedObject.LineWidth = (Word.WdLineWidth)value; }
      }
   }
}
