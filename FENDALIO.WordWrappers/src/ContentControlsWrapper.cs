/*
 * Wraps a Word content-control collection so callers receive pooled ContentControlWrapper objects.
 * CreateWrapper either rebinds a pooled instance or constructs a new one, and the indexer and
 * enumerator both hand out element wrappers, with the indexer mapping zero-based positions onto
 * Word's one-based items.
 */
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using Word = Microsoft.Office.Interop.Word;
using System.Collections;
using FENDALIO.ComWrappers;
using MITEZA.Localization;

namespace FENDALIO.WordWrappers
{
  /// <summary>
  /// Wraps a document's content-control collection. The collection is only enumerable; there is no
  /// indexer.
  /// </summary>
  public class ContentControlsWrapper : FENDALIO.ComWrappers.ComWrapper<Word.ContentControls>, IEnumerable<ContentControlWrapper>, IEnumerableComWrapper<ContentControlWrapper>
  {
    /// <summary>
    /// Takes a pooled wrapper if one exists, otherwise creates one.
    /// </summary>
    public static ContentControlsWrapper CreateWrapper(ContentControls wrappedObject)
    {
      var poolObject = WrapperPoolsManager.GetWrapper(typeof(ContentControlsWrapper)) as ContentControlsWrapper;
      if (poolObject != null)
      {
        // Initialize rebinds the reused wrapper to the new collection before it is returned.
        poolObject.Initialize(wrappedObject);
        return poolObject;
      }
      return new ContentControlsWrapper(wrappedObject);
    }

    private ContentControlsWrapper(ContentControls wrappedObject)
      : base(wrappedObject)
    { }

    public Int32 Count
    {
      get
      {
        return WrappedObject.Count;
      }
    }

    public ContentControlWrapper this[int index]
    {
      // Index 0 maps to Word item 1; nothing checks the range here, so the value goes straight to
      // the collection.
      get { return ContentControlWrapper.CreateWrapper(WrappedObject[index + 1]); }
    }

    public new IEnumerator<ContentControlWrapper> GetEnumerator()
    {
      return new ComWrapperEnumerator<ContentControlWrapper>(this);
    }

    System.Collections.IEnumerator IEnumerable.GetEnumerator()
    {
      // Non-generic enumeration reuses the typed enumerator above.
      return GetEnumerator();
    }
  }
}
