/*
 * Exposes the Formula of a Word chart display unit label through IDisplayUnitLabel, reading and
 * writing it directly on the wrapped object.
 */
namespace LanbeLio.Word.Wrappers
{
   using FENDALIO.ComWrappers;
   using FENDALIO.OfficeWrappers;

   using Word = Microsoft.Office.Interop.Word;

   internal class DisplayUnitLabelWrapperWord : ComWrapper<Word.DisplayUnitLabel>, IDisplayUnitLabel
   {
      #region Constructor

      /// <summary>
      /// Unlike the pooled wrappers, this one is built directly through its public constructor.
      /// </summary>
      public DisplayUnitLabelWrapperWord(Word.DisplayUnitLabel obj)
         : base(obj)
      {
      }

      #endregion Constructor

      #region Public Properties

      public string Formula
      {
         get { return WrappedObject.Formula; }
         set { WrappedObject.Formula = value; }
      }

      #endregion Public Properties
   }
}
