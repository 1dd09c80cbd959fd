/*
 * Wraps Word's interop bookmark collection and single bookmarks in pooled wrapper objects. Both
 * wrapper classes have private constructors, so callers get instances only through their static
 * CreateWrapper factories. Each factory reuses an instance from WrapperPoolsManager when one is
 * available and builds a new one otherwise. Every member reads or writes the interop object live,
 * and indexers, Add, enumeration and Range hand back further wrappers that come from the same
 * factories.
 */
namespace FENDALIO.WordWrappers
{
   using System.Collections;
   using System.Collections.Generic;

   using FENDALIO.ComWrappers;

   using Word = Microsoft.Office.Interop.Word;

   /// <summary>
   /// Wraps a document's bookmark collection, and enumeration yields pooled bookmark wrappers.
   /// </summary>
   public class BookmarksWrapper : ComWrapper<Word.Bookmarks>, IEnumerable<BookmarkWrapper>, IEnumerableComWrapper<BookmarkWrapper>
   {
      #region Factory Method

      /// <summary>
      /// The pool may return null, or an object that the `as` cast turns into null. In either case
      /// a fresh wrapper is built; otherwise Initialize rebinds the recycled instance to the new
      /// interop object.
      /// </summary>
      public static BookmarksWrapper CreateWrapper(Word.Bookmarks wrappedObject)
      {
         BookmarksWrapper result = WrapperPoolsManager.GetWrapper(typeof(BookmarksWrapper)) as BookmarksWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new BookmarksWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      #region Constructors

      private BookmarksWrapper(Word.Bookmarks wrappedObject)
         : base(wrappedObject)
      {
      }

      #endregion

      #region Public Properties

      public int Count
      {
         // The count is read from Word on every call, so it reflects bookmarks added or deleted
         // since the last read.
         get { return WrappedObject.Count; }
      }

      public bool ShowHidden
      {
         get { return WrappedObject.ShowHidden; }
         set { WrappedObject.ShowHidden = value; }
      }

      /// <summary>
      /// Returns True if the specified bookmark exists.
      /// </summary>
      public bool Exists(string bookmarkName)
      {
         return WrappedObject.Exists(bookmarkName);
      }

      public BookmarkWrapper Add(string name, RangeWrapper range)
      {
         // The range is passed as its raw interop object and must not be null.
         return BookmarkWrapper.CreateWrapper(this.WrappedObject.Add(name, range.GetUnsafeRange()));
      }

      public BookmarkWrapper Add(string name)
      {
         return BookmarkWrapper.CreateWrapper(this.WrappedObject.Add(name));
      }
      #endregion Public Properties


      #region IEnumerable<BookmarkWrapper> Members

      public BookmarkWrapper this[int index]
      {
         // Callers index from zero while Word's collection is one-based, so index 0 fetches Word
         // item 1 and the last valid index is Count - 1.
         get { return BookmarkWrapper.CreateWrapper(WrappedObject[index + 1]); }
      }

      public BookmarkWrapper this[string name]
      {
         // Each access creates or reuses a wrapper, so two lookups of the same name give two
         // wrapper objects.
         get { return BookmarkWrapper.CreateWrapper(WrappedObject[name]); }
      }

      public IEnumerator<BookmarkWrapper> GetEnumerator()
      {
         // Each enumerated wrapper is pooled and should be disposed by the consumer.
         return new ComWrapperEnumerator<BookmarkWrapper>(this);
      }

      #endregion


      #region IEnumerable Members

      /// <summary>
      /// The non-generic enumerator forwards to the generic one, so both paths walk the collection
      /// the same way.
      /// </summary>
      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion

   }

   /// <summary>
   /// Wraps one bookmark. Start and End are character positions in the document.
   /// </summary>
   public class BookmarkWrapper : ComWrapper<Word.Bookmark>
   {
      #region Factory Method

      /// <summary>
      /// This follows the same pool-or-construct pattern as the collection factory, and Add, the
      /// indexers and enumeration all obtain their wrappers through it.
      /// </summary>
      public static BookmarkWrapper CreateWrapper(Word.Bookmark wrappedObject)
      {
         BookmarkWrapper result = WrapperPoolsManager.GetWrapper(typeof(BookmarkWrapper)) as BookmarkWrapper;
         if (result != null)
         {
            result.Initialize(wrappedObject);
         }
         else
         {
            result = new BookmarkWrapper(wrappedObject);
         }

         return result;
      }

      #endregion Factory Method

      #region Constructors

      private BookmarkWrapper(Word.Bookmark wrappedObject)
         : base(wrappedObject)
      {
      }

      #endregion

      #region Public Properties

      public RangeWrapper Range
      {
         get
         {
            // Every read asks RangeWrapper's factory for a wrapper over Word's current range, so
            // repeated reads do not return one shared object.
            return RangeWrapper.CreateWrapper(this.WrappedObject.Range);
         }
      }

      public int Start
      {
         get { return WrappedObject.Start; }
         // The value goes straight to Word with no checking here, so the relation between Start
         // and End is left to Word.
         set { WrappedObject.Start = value; }
      }

      public int End
      {
         get { return WrappedObject.End; }
         set { WrappedObject.End = value; }
      }

      public string Name
      {
         get { return WrappedObject.Name; }
      }

      #endregion Public Properties

      public void Delete()
      {
         WrappedObject.Delete();
      }

   }
}
