/*
 * Wraps an Office COM add-in entry and exposes its description, GUID, ProgID, connection state and
 * automation object as read-only properties. Instances come from CreateWrapper, which reuses a
 * pooled wrapper from WrapperPoolsManager when one is available and reinitializes it with the new
 * COM object. Otherwise it constructs a fresh one, and the private constructor means callers must
 * go through that factory. The string getters turn null or empty COM values into String.Empty.
 */
using System;
using C =Microsoft.Office.Interop.Excel;
using MITEZA.Localization;
using FENDALIO.ComWrappers;
using Microsoft.Office.Core;

namespace FENDALIO.WordWrappers
{
  public class COMAddIn : FENDALIO.ComWrappers.ComWrapper<Microsoft.Office.Core.COMAddIn>
  {
    public static COMAddIn CreateWrapper(Microsoft.Office.Core.COMAddIn wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(COMAddIn)) as COMAddIn;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new COMAddIn(wrappedObject);
    }

    private COMAddIn(Microsoft.Office.Core.COMAddIn addin)
      : base(addin)
    { }

    public string Desciption
    {
      get
      {
        var description = this._wrappedObject.Description;
        if (!String.IsNullOrEmpty(description))
        {
          return description;
        }
        return String.Empty;
      }
    }

    public string Guid
    {
      get
      {
        var guid = this._wrappedObject.Guid;
        if (!String.IsNullOrEmpty(guid))
        {
          return guid;
        }
        return String.Empty;
      }
    }

    public string Progid
    {
      get
      {
        var progid = this._wrappedObject.ProgId;
        if (!String.IsNullOrEmpty(progid))
        {
          return progid;
        }
        return String.Empty;
      }
    }

    public bool Connected
    {
      get
      {
        return this._wrappedObject.Connect;
      }
    }

    /// <summary>
    /// Returned as dynamic so callers bind late to whatever object the add-in exposes.
    /// </summary>
    public dynamic Object
    {
      get
      {
        return this._wrappedObject.Object;
      }
    }
  }
}
