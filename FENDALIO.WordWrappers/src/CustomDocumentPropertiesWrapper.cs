/*
 * Reads, adds and deletes a document's custom properties by late binding on an untyped COM object.
 * It calls Item, Count, Add, Name, Value and Delete through reflection on the cached runtime type.
 * Lookups by index or name go through GetProperty, which turns an ArgumentException from Item into
 * null. The indexers, TryGetValue, Contains and Delete can then treat null as not found. CleanUp
 * deletes CIQTID_ properties whose 32-character tag is absent from a given set.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Linq;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
  public class CustomDocumentPropertiesWrapper : FENDALIO.ComWrappers.ComWrapper<dynamic>
  {
    /// <summary>
    /// This caches the wrapped object's runtime type. It is set in Initialize and cleared in
    /// Dispose, and Count, Add and GetProperty need it to be set.
    /// </summary>
    private Type _customPropertiesType;

    public static CustomDocumentPropertiesWrapper CreateWrapper(dynamic wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(CustomDocumentPropertiesWrapper)) as CustomDocumentPropertiesWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new CustomDocumentPropertiesWrapper(wrappedObject);
    }

    public override void Dispose()
    {
      if (_customPropertiesType != null)
      {
        _customPropertiesType = null;
      }
      base.Dispose();
    }

    private CustomDocumentPropertiesWrapper(object wrappedObject)
      : base(wrappedObject)
    { }

    protected override void Initialize()
    {
      base.Initialize();
      _customPropertiesType = _wrappedObject.GetType();
    }

    /// <summary>
    /// i is passed unchanged to Item, so numbering follows the COM collection; CleanUp reads
    /// indexes 1 through Count.
    /// </summary>
    public string this[int i]
    {
      get
      {
        string propValue = GetPropertyValue(i);
        if (propValue == null)
          throw new IndexOutOfRangeException(GetIndexOutOfRangeExceptionMessage(i));

        return propValue;
      }
    }

    public string this[string propName]
    {
      get
      {
        string propValue;
        if (TryGetValue(propName, out propValue))
          return propValue;

        throw new ArgumentException(propName + ResourceStrings.Word_PropNameNotFound);
      }
    }

    public bool TryGetValue(string propertyName, out string propertyValue)
    {
      propertyValue = GetPropertyValue(propertyName);

      if (propertyValue != null)
        return true;
      else
        return false;
    }

    public bool Contains(string propertyName)
    {
      return GetProperty(propertyName) != null;
    }

    public string GetPropertyName(int i)
    {
      dynamic prop = GetProperty(i);
      if (prop != null)
      {
        return prop.GetType().InvokeMember("Name", BindingFlags.GetProperty, null, prop, null).ToString();
      }

      throw new IndexOutOfRangeException(GetIndexOutOfRangeExceptionMessage(i));
    }

    public int Count
    {
      get
      {
        return (int)_customPropertiesType.InvokeMember("Count", BindingFlags.GetProperty, null, _wrappedObject, null);
      }
    }

    public void Add(string propertyName, object value, FENDALIO.OfficeWrappers.OfficeWrapperEnums.DocProperties type, bool linkToContent = false, object linkSource = null)
    {
      // The array order (name, linkToContent, type, value, linkSource) differs from this method's
      // parameter order. It is the positional order the COM Add call receives.
      _customPropertiesType.InvokeMember("Add", BindingFlags.InvokeMethod, null, _wrappedObject
        , new object[] { propertyName, linkToContent, type, value, linkSource });
    }

    public bool Delete(string propertyName)
    {
      dynamic prop = GetProperty(propertyName);
      if (prop != null)
      {
        prop.GetType().InvokeMember("Delete", BindingFlags.InvokeMethod, null, prop, null);
        return true;
      }

      return false;
    }

    private string GetPropertyValue(object indexOrName)
    {
      dynamic prop = GetProperty(indexOrName);
      if (prop != null)
      {
        // The value goes through ToString, so numbers, dates and booleans come back as their text
        // form.
        return prop.GetType().InvokeMember("Value", BindingFlags.GetProperty, null, prop, null).ToString();
      }

      return null;
    }

    private dynamic GetProperty(object indexOrName)
    {
      try
      {
        return _customPropertiesType.InvokeMember("Item", BindingFlags.GetProperty, null, _wrappedObject, new object[] { indexOrName });
      }
      catch (TargetInvocationException ex)
      {
        // An ArgumentException from Item is read as an absent name or index; any other failure is
        // rethrown.
        if (ex.InnerException is ArgumentException)
        {
          return null;
        }

        throw;
      }
    }

    private string GetIndexOutOfRangeExceptionMessage(int i)
    {
      return string.Format(ResourceStrings.Word_NoPropertyWithIndexFound, i, this.Count);
    }

    private static readonly List<string> DocumentPropertiesToCleanup = new List<string>()
    {
      "CIQTID_CIQLI_"
      , "CIQTID_MELMEFENId_"
      , "CIQTID_MELMEFENLink_"
      , "CIQTID_CIQAD_"
    };

    internal void CleanUp(HashSet<string> documentTagIds)
    {
      var propertiesToDelete = new List<string>();

      // Count is read once and all deletions wait until after the loop, so indexes 1 to propCount
      // keep pointing at the same properties while they are read.
      int propCount = this.Count;

      for (int i = 1; i <= propCount; i++)
      {
        var propertyName = this.GetPropertyName(i);

        // Names outside the CIQTID_ family, and all CIQTID_PresCenterChart_ names, are skipped.
        if (!propertyName.StartsWith("CIQTID_") || propertyName.StartsWith("CIQTID_PresCenterChart_"))
        {
          continue;
        }

        if (!DocumentPropertiesToCleanup.Any(t => propertyName.StartsWith(t)))
        {
          // An unlisted CIQTID_ prefix throws before anything has been deleted.
          throw new InvalidOperationException(ResourceStrings.Word_InvalidCIQTID);
        }

        // For CIQTID_CIQLI_ followed by a tag, splitting on '_' gives CIQTID, CIQLI and the tag,
        // so segment 2 is the tag. It is queued only if it passes the pattern check, is exactly 32
        // characters long and is missing from documentTagIds.
        var splitByDots = propertyName.Split('_');
        if (splitByDots.Length >= 3)
        {
          string tagName = splitByDots[2];
          if (System.Text.RegularExpressions.Regex.IsMatch(tagName, @"[a-zA-Z0-9]")
            && tagName.Length == 32 
            && !documentTagIds.Contains(tagName))
          {
            propertiesToDelete.Add(propertyName);
          }
        }
      }

      foreach (var property in propertiesToDelete)
      {
        this.Delete(property);
      }
    }
  }
}
