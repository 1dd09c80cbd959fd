/*
 * Wraps a Word table conditional style, the formatting for one region of a table style. Padding
 * values pass straight through to the COM object in both directions. Borders, Font and Shading
 * each build a new child wrapper on every read through that type's pooled CreateWrapper.
 */
using Microsoft.Office.Interop.Word;
using System;
using Word = Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
  public class ConditionalStyleWrapper : FENDALIO.ComWrappers.ComWrapper<Word.ConditionalStyle>
  {
    public static ConditionalStyleWrapper CreateWrapper(ConditionalStyle wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(ConditionalStyleWrapper)) as ConditionalStyleWrapper;
      if (poolObject != null)
      {
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new ConditionalStyleWrapper(wrappedObject);
    }

    private ConditionalStyleWrapper(ConditionalStyle wrappedObject)
      : base(wrappedObject)
    { }

    /// <summary>
    /// Each read returns a new BordersWrapper, so repeated reads do not share one instance.
    /// </summary>
    public BordersWrapper Borders
    {
      get
      {
        return BordersWrapper.CreateWrapper(WrappedObject.Borders);
      }
    }

    /// <summary>
    /// Padding is in points as Word reports it; no validation or conversion happens here, and the
    /// same holds for the other three sides.
    /// </summary>
    public float BottomPadding
    {
      get
      {
        return WrappedObject.BottomPadding;
      }
      set
      {
        WrappedObject.BottomPadding = value;
      }
    }

    public Int32 Creator
    {
      get
      {
        return WrappedObject.Creator;
      }
    }

    /// <summary>
    /// Like Borders and Shading, this builds a new FontWrapper on each access.
    /// </summary>
    public FontWrapper Font
    {
      get
      {
        return FontWrapper.CreateWrapper(WrappedObject.Font);
      }
    }

    public float LeftPadding
    {
      get
      {
        return WrappedObject.LeftPadding;
      }
      set
      {
        WrappedObject.LeftPadding = value;
      }
    }

    public float RightPadding
    {
      get
      {
        return WrappedObject.RightPadding;
      }
      set
      {
        WrappedObject.RightPadding = value;
      }
    }

    public ShadingWrapper Shading
    {
      get
      {
        return ShadingWrapper.CreateWrapper(WrappedObject.Shading);
      }
    }

    public float TopPadding
    {
      get
      {
        return WrappedObject.TopPadding;
      }
      set
      {
        WrappedObject.TopPadding = value;
      }
    }
  }
}
