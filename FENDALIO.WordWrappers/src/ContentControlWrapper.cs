/*
 * Wraps a Word content control, giving access to its range as a RangeWrapper and a way to remove
 * it. Instances are obtained through the pooled CreateWrapper factory.
 */
using Microsoft.Office.Interop.Word;
using System;
using Word = Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
  public class ContentControlWrapper : FENDALIO.ComWrappers.ComWrapper<Word.ContentControl>
  {
    public static ContentControlWrapper CreateWrapper(ContentControl wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(ContentControlWrapper)) as ContentControlWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new ContentControlWrapper(wrappedObject);
    }

    private ContentControlWrapper(ContentControl wrappedObject)
      : base(wrappedObject)
    { }

    public RangeWrapper Range
    {
      get
      {
        return RangeWrapper.CreateWrapper(WrappedObject.Range);
      }
    }

    public void Delete()
    {
      // false is Word's DeleteContents argument, so the control is removed while the text it held
      // stays in the document.
      WrappedObject.Delete(false);
    }
  }
}
