using Microsoft.Office.Interop.Word;
using FENDALIO.ComWrappers;
using System;
using System.Collections;
using System.Collections.Generic;
using MITEZA.Localization;
using DocWord = Microsoft.Office.Interop.Word;
using FENDALIO.OfficeWrappers;
using System.Reflection;
using OfficeWrapperEnums = FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.WordWrappers
{
   /// <summary>
   /// Zero-based, enumerable view of Word inline shapes, plus helpers to add charts and pictures.
   /// </summary>
   public class InlineShapesWrapper : ComWrapper<DocWord.InlineShapes>, IEnumerable<InlineShapeWrapper>, IEnumerableComWrapper<InlineShapeWrapper>
   {
      public static InlineShapesWrapper CreateWrapper(DocWord.InlineShapes wrappedObject)
      {
         var wrapper = WrapperPoolsManager.GetWrapper(typeof(InlineShapesWrapper)) as InlineShapesWrapper;
         if (wrapper != null)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new InlineShapesWrapper(wrappedObject);
         }

         return wrapper;
      }

      private InlineShapesWrapper(DocWord.InlineShapes wrappedObject)
         : base(wrappedObject)
      {
      }

      // Several objects within Word use collections with 1 based indexing
      public InlineShapeWrapper this[int index]
      {
         get
         {
            // Valid indexes run from 0 to Count - 1, and the bounds are checked before Word is
            // called. For example, index 0 reads Word's item 1.
            if (index < 0 || index > this.Count - 1)
            {
               throw new IndexOutOfRangeException(string.Format(ResourceStrings.IndexOutOfRangeExceptionMessage,
                  index, this.Count, ResourceStrings.InlineShapes));
            }

            return InlineShapeWrapper.CreateWrapper(this.WrappedObject[index + 1]);
         }
      }

      public int Count { get { return WrappedObject.Count; } }

      public InlineShapeWrapper AddChart(OfficeWrapperEnums.ExcelChartType chartType, RangeWrapper range = null)
      {
         // When no range is given, Type.Missing is passed so Word chooses where to put the chart.
         return InlineShapeWrapper.CreateWrapper(range == null ? WrappedObject.AddChart((Microsoft.Office.Core.XlChartType)chartType, Type.Missing) : WrappedObject.AddChart((Microsoft.Office.Core.XlChartType)chartType, range.GetUnsafeRange()));
      }

      /// <summary>
      /// Adds a picture to the collection of InlineShape objects.
      /// </summary>
      /// <param name="fileName">The name, including the path, for the graphics file to add.</param>
      /// <param name="linkToFile">True to link the inserted picture to the file it was created from. If this argument is True, Word inserts a graphic and creates a reference to it. If this argument is False, Word inserts a copy of the graphic.</param>
      /// <param name="saveWithDocument">True to save the linked picture with the document. If this argument is True, Word saves a copy of the inserted graphic with the document and updates the copy of the graphic each time the source file on disk is changed. If this argument is False, Word saves only a reference to the linked graphic with the document.</param>
      /// <param name="range">The location where you want to add the picture.</param>
      /// <returns>An InlineShape object that represents the shape that can have an alternative text.</returns>
      public InlineShapeWrapper AddPicture(string fileName, bool linkToFile, bool saveWithDocument, RangeWrapper range)
      {
         // Range is dereferenced with no null check, so callers must supply one.
         return InlineShapeWrapper.CreateWrapper(WrappedObject.AddPicture(fileName, linkToFile, saveWithDocument, range.GetUnsafeRange()));
      }

      #region Implementation of IEnumerable

      public IEnumerator<InlineShapeWrapper> GetEnumerator()
      {
         return new ComWrapperEnumerator<InlineShapeWrapper>(this);
      }

      System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }
}
