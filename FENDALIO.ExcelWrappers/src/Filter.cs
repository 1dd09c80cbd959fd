/*
 * Wraps an Excel interop AutoFilter Filter, pooling instances in the same way as the other
 * wrappers. The criteria properties return only strings or arrays. A COM object found as a
 * criterion is released, and then either an exception is thrown or null is returned, depending on
 * the property.
 */
using System;
using FENDALIO.OfficeWrappers;
using InteropExcel = Microsoft.Office.Interop.Excel;
using FENDALIO.ComWrappers;
using System.Runtime.InteropServices;
using MITEZA.Localization;

namespace FENDALIO.ExcelWrappers
{
  public class Filter : ComWrapper<InteropExcel.Filter>
  {
    public static Filter CreateWrapper(InteropExcel.Filter wrappedObject)
    {
      // A pooled instance is reinitialised. A new wrapper is made only when the pool returns none.
      Filter wrapper = WrapperPoolsManager.GetWrapper(typeof(Filter)) as Filter;
      if (wrapper != null)
        wrapper.Initialize(wrappedObject);
      else
        wrapper = new Filter(wrappedObject);
      return wrapper;
    }

    private Filter(InteropExcel.Filter wrappedObject)
      : base(wrappedObject)
    { }

    public int Count
    {
      get { return WrappedObject.Count; }
    }

    public object Criteria1
    {
      get
      {
        object result = WrappedObject.Criteria1;
        // A string or array is returned from a second read of Criteria1. Values of any other type,
        // such as a number, give null.
        if (result is string || result is Array)
          return WrappedObject.Criteria1;

        if (result != null && Marshal.IsComObject(result))
        {
          // The COM object is released before throwing, so the exception does not leave a
          // reference behind.
          ComWrapperHelperFunctions.SafeComRelease(result);
          throw new NotImplementedException("AutoFilters with COM objects as criteria are not supported!");
        }

        return null;
      }
    }

    public Array CriteriaValues
    {
      get
      {
        object result = WrappedObject.Criteria1;
        // Only arrays are returned. A string criterion gives null here, even though Criteria1
        // would return it.
        if (result is Array)
        {
          // if the items in the array are COM objects, we need to throw an exception
          bool comObjects = false;
          foreach (object t in ((Array)result))
          {
            // The scan stops at the first COM element. Only that element is released before the
            // throw.
            if (t != null && Marshal.IsComObject(t))
            {
              ComWrapperHelperFunctions.SafeComRelease(t);
              comObjects = true;
              break;
            }
          }

          if (comObjects)
            throw new NotImplementedException("AutoFilters with COM objects as criteria are not supported!");

          return (Array)WrappedObject.Criteria1;
        }

        // A non-array COM value is released and null is returned, without throwing.
        if (result != null && Marshal.IsComObject(result))
          ComWrapperHelperFunctions.SafeComRelease(result);

        return null;
      }
    }

    public object Criteria2
    {
      get
      {
        object result = WrappedObject.Criteria2;
        // Same rules as Criteria1, applied to the second criterion.
        if (result is string || result is Array)
          return WrappedObject.Criteria2;

        if (result != null && Marshal.IsComObject(result))
        {
          ComWrapperHelperFunctions.SafeComRelease(result);
          throw new NotImplementedException("AutoFilters with COM objects as criteria are not supported!");
        }

        return null;
      }
    }

    public bool On
    {
      get { return WrappedObject.On; }
    }

    public OfficeWrapperEnums.ExcelAutoFilterOperator Operator
    {
      get
      {
        return (OfficeWrapperEnums.ExcelAutoFilterOperator)WrappedObject.Operator;
      }
      set
      {
        // The cast relies on ExcelAutoFilterOperator sharing XlAutoFilterOperator's numbers.
        WrappedObject.Operator = (InteropExcel.XlAutoFilterOperator)value;
      }
    }

  }
}
