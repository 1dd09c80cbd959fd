using System;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
  /// <summary>
  /// One-based COM collection exposed with zero-based indexing.
  /// </summary>
  public class Filters : ComWrapper<Microsoft.Office.Interop.Excel.Filters>, IEnumerable<Filter>, IEnumerableComWrapper<Filter>
  {
    public static Filters CreateWrapper(Microsoft.Office.Interop.Excel.Filters wrappedObject)
    {
      Filters wrapper = WrapperPoolsManager.GetWrapper(typeof(Filters)) as Filters;
      if (wrapper != null)
        wrapper.Initialize(wrappedObject);
      else
        wrapper = new Filters(wrappedObject);
      return wrapper;
    }

    private Filters(Microsoft.Office.Interop.Excel.Filters wrappedObject)
      : base(wrappedObject)
    { }

    public int Count
    {
      get { return WrappedObject.Count; }
    }

    public Filter this[int index]
    {
      get
      {
        // Valid range is 0 to Count-1; with zero filters every index throws.
        if (index < 0 || index > Count - 1)
          throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Filters));

        // Shifts to the one-based COM index; index 0 reads item 1.
        return Filter.CreateWrapper(WrappedObject[index + 1]);
      }
    }

    #region IEnumerable<Filter> Members

    public IEnumerator<Filter> GetEnumerator()
    {
      // !don't remove the generic type parameter in the following call - 
      // for some reason the ComWrapperEnumerator constructor cannot infer
      // the actual generic type and makes it object - resulting in the invalid cast
      return new ComWrapperEnumerator<Filter>(this);
    }

    #endregion

    #region IEnumerable Members

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    #endregion
  }
}
