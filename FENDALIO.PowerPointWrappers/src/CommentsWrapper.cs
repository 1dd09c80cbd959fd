/*
 * Wraps a PowerPoint Comments collection as a zero-based, enumerable list of CommentWrapper
 * objects. The indexer checks the range against Count, then maps to the COM collection's 1-based
 * position and wraps the item. Enumeration goes through ComWrapperEnumerator.
 */
using Microsoft.Office.Interop.PowerPoint;
using System;
using FENDALIO.ComWrappers;

using System.Collections;
using System.Collections.Generic;
using MITEZA.Localization;

namespace FENDALIO.PowerPointWrappers
{
   public class CommentsWrapper : ComWrapper<Comments>, IEnumerable<CommentWrapper>, IEnumerableComWrapper<CommentWrapper>
   {
      public static CommentsWrapper CreateWrapper(Comments wrappedObject)
      {
         CommentsWrapper wrapper = WrapperPoolsManager.GetWrapper(typeof(CommentsWrapper)) as CommentsWrapper;
         if (null != wrapper)
         {
            wrapper.Initialize(wrappedObject);
         }
         else
         {
            wrapper = new CommentsWrapper(wrappedObject);
         }
         return wrapper;
      }

      private CommentsWrapper(Comments wrappedObject)
         : base(wrappedObject)
      {}

      public int Count 
      {
         get { return WrappedObject.Count; }
      }

      public CommentWrapper this[int index]
      {
         get
         {
            // Negative indexes and any index at or past Count throw IndexOutOfRangeException with
            // a localized message naming the comments collection.
            if (index < 0 || index  > Count - 1)
            {
               throw new IndexOutOfRangeException(
                  String.Format(
                     ResourceStrings.IndexOutOfRangeExceptionMessage,
                     index,
                     Count,
                     ResourceStrings.Comments));
            }

            // Index 0 reads COM item 1. Each call yields a wrapper from the pooled factory, which
            // the caller disposes.
            return CommentWrapper.CreateWrapper(WrappedObject[index + 1]);
         }
      }

      #region IEnumerable Implementation

      public IEnumerator<CommentWrapper> GetEnumerator()
      {
         return new ComWrapperEnumerator<CommentWrapper>(this);
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return GetEnumerator();
      }

      #endregion
   }
}
