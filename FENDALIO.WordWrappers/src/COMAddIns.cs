/*
 * Wraps the Office COM add-ins collection and hands out COMAddIn wrappers by zero-based position,
 * by ProgID, or through enumeration via ComWrapperEnumerator. Construction uses the same
 * pool-or-new CreateWrapper pattern as the item wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FENDALIO.ComWrappers;
using MITEZA.Localization;
using Microsoft.Office.Core;

namespace FENDALIO.WordWrappers
{
  public class COMAddIns : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.COMAddIns>, IEnumerable<COMAddIn>, IEnumerableComWrapper<COMAddIn>
  {
    public static COMAddIns CreateWrapper(Microsoft.Office.Core.COMAddIns wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(COMAddIns)) as COMAddIns;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new COMAddIns(wrappedObject);
    }

    private COMAddIns(Microsoft.Office.Core.COMAddIns addins)
      : base(addins)
    { }

    public int Count
    {
      get
      {
        return this.WrappedObject.Count;
      }
    }

    public COMAddIn this[Int32 index]
    {
      get
      {
        // Valid positions are 0 through Count - 1; anything else throws before the COM call.
        if (index < 0 || index > Count - 1)
        {
          throw new IndexOutOfRangeException(String.Format(ResourceStrings.IndexOutOfRangeExceptionMessage, index, Count, ResourceStrings.Addins));
        }

        // Boxed into an object because Item takes its key by ref. The +1 shifts to the
        // collection's one-based numbering, so index 0 asks for item 1.
        object item = index + 1;
        return COMAddIn.CreateWrapper(this.WrappedObject.Item(ref item));
      }
    }

    public COMAddIn GetByProgId(String progId)
    {
      // The same Item call also accepts a string key, here the ProgID, with no range check
      // beforehand.
      object item = progId;
      return COMAddIn.CreateWrapper(this.WrappedObject.Item(ref item));
    }

    public new IEnumerator<COMAddIn> GetEnumerator()
    {
      return new ComWrapperEnumerator<COMAddIn>(this);
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
  }
}
