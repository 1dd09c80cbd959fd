/*
 * Splits a 2-D array into rectangles of equal, non-null values. SegmentArray is an iterator, so
 * the copy is made when enumeration starts and the caller's array is left unchanged. Each step
 * finds the first non-null cell, with the first index in the outer loop. It grows a block along
 * the second index while the values compare equal, then along the first index while every cell in
 * the next column matches. It then yields the block and nulls its cells.
 */
using System.Collections;

namespace FENDALIO.Utilities
{
	public class Segment<T> where T : class, System.IComparable
	{
		private Segment( T[, ] arr )
		{
			_arr = new T[arr.GetLength(0), arr.GetLength(1)];
			System.Array.Copy(arr, _arr, arr.Length);
		}
		public static IEnumerable SegmentArray( T[, ] arr )
		{
			Segment<T> s = new Segment<T>( arr );
			Rectangle<T> r;
			while( s.generateNextSegment( out r ) )
			{
				yield return r;
			}
		}

		// public for unit test
		public bool generateNextSegment( out Rectangle<T> r )
		{
			for( int i = 0; i < _arr.GetLength( 0 ); ++i )
			{
				for( int j = 0; j < _arr.GetLength( 1 ); j++ )
				{
					if( _arr[i, j] != null )
					{
						r = getHomogenousRectangle( _arr, i, j );
						// Nulling the yielded cells is what ends the loop: each call clears at
						// least one cell, so the scan eventually finds none.
						setRectangleToValue( _arr, r, default(T) );
						return true;
					}
				}
			}
			r = null;
			return false;
		}

		private Rectangle<T> getHomogenousRectangle( T[, ] arr, int X, int Y )
		{
			Rectangle<T> r = new Rectangle<T>();
			r.X = X;
			r.Y = Y;
			r.value = arr[X, Y];

			// extend height
			r.height = 1;
			while( r.Y + r.height < arr.GetLength( 1 ) )
			{
				var candidateValue = arr[r.X, r.Y + r.height];
				if( candidateValue == null )
					break;
				if( candidateValue.CompareTo( r.value ) != 0 )
					break;
				r.height++;
			}

			// now we have complete column of values; try extending it width-wise
			r.width = 1;
			while( r.X + r.width < arr.GetLength( 0 ) )
			{
				for( int j = r.Y; j < r.Y + r.height; j++ )
				{
					var candidateValue = arr[r.X + r.width, j];
					if( candidateValue == null )
						return r;
					if( candidateValue.CompareTo( r.value ) != 0 )
						return r;
				}
				r.width++;
			}
			return r;
		}

		private void setRectangleToValue( T[, ] arr, Rectangle<T> r, T value )
		{
			int endX = r.X + r.width;
			int endY = r.Y + r.height;

			for( int i = r.X; i < endX; i++ )
			{
				for( int j = r.Y; j < endY; j++ )
				{
					arr[i, j] = value;
				}
			}
		}
		private T[, ] _arr;
	}
}
